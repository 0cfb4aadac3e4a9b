/*
 * Registers NoLoader as the IPDFImageLoader implementation through UseIfNone when the registry is
 * constructed.
 */
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services.Loader;

namespace CyraVex.Core.Services.Loader.Pdf.NoLoader
{
    public class NoLoaderRegistry : Registry
    {
        public NoLoaderRegistry()
        {
            For<IPDFImageLoader>().UseIfNone<NoLoader>();
        }
    }
}
