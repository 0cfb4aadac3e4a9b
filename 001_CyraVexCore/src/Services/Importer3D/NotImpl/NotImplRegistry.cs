/*
 * Registers NotImplementedImporter as the IGameObjectImporter implementation through UseIfNone
 * when the registry is constructed.
 */
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services.Importer3D;

namespace CyraVex.Core.Services.Importer3D.NotImpl
{
    public class NotImplRegistry : Registry
    {
        public NotImplRegistry()
        {
            For<IGameObjectImporter>().UseIfNone<NotImplementedImporter>();
        }
    }
}
