/*
 * Takes a PDF as a Stream and hands the resulting bytes to a callback.
 */
using System;
using System.IO;

namespace CyraVex.Contracts.Core.Services.Loader
{
    public interface IPDFImageLoader
    {
        void Load(Stream pdf, Action<byte[]> onLoaded);
    }
}
