/*
 * Implements IPDFImageLoader by throwing NotImplementedException from Load, so onLoaded is never
 * invoked.
 */
using CyraVex.Contracts.Core.Services.Loader;
using System;
using System.IO;

namespace CyraVex.Core.Services.Loader.Pdf.NoLoader
{
    public class NoLoader : IPDFImageLoader
    {
        public void Load(Stream pdf, Action<byte[]> onLoaded)
        {
            throw new NotImplementedException();
        }
    }
}
