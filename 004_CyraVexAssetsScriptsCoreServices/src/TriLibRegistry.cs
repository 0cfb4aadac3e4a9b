/*
 * Maps the file-type list and the 3D importer interfaces to their TriLib-backed classes in the
 * dependency registry.
 */
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services.Importer3D;

namespace CyraVex.Assets.Scripts.Core.Services
{
    public class TriLibRegistry : Registry
    {
        public TriLibRegistry()
        {
            For<ITrilibImplementationFileTypes>().Use<TrilibImplementationFileTypes>();
            For<IGameObjectImporter>().Use<TrilibImplementation>();
        }
    }
}
