/*
 * Registers Texture2DVideoLoader as the IVideoLoader implementation through UseIfNone when the
 * registry is constructed.
 */
using CyraVex.Contracts.Core.DI;
using CyraVex.Core.Models.Video.Contracts.Loader;
using CyraVex.Core.Models.Video.Texture2D.Loader;

namespace CyraVex.Core.Models.Video.Texture2D.DI
{
    public class Texture2DRegistry : Registry
    {
        public Texture2DRegistry()
        {
            For<IVideoLoader>().UseIfNone<Texture2DVideoLoader>();
        }
    }
}
