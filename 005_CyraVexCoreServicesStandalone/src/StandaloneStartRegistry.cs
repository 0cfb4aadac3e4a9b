/*
 * Maps the logger and the four 3D file type contracts to their desktop classes. StandaloneStart
 * loads this registry last, so under the container's last-wins rule its Use mappings take
 * precedence over earlier ones for these contracts.
 */
using CyraVex.Assets.Scripts.Core.Services;
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services;
using CyraVex.Contracts.Core.Services.Importer3D.FileType;

namespace CyraVex.Core.Services.Standalone
{
    public class StandaloneStartRegistry : Registry
    {
        public StandaloneStartRegistry()
        {
            For<ILoggerExt>().Use<DebugLogger>();
            For<IFileType3DFBX>().Use<FileType3DFBX>();
            For<IFileType3DCollada>().Use<FileType3DCollada>();
            For<IFileType3DBlender>().Use<FileType3DBlender>();
            For<IFileType3DOBJ>().Use<FileType3DOBJ>();
        }
    }
}
