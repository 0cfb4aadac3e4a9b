/*
 * Declares a disposable loader that starts loading by filename and reports through one callback
 * carrying both the IVideoTexture and a list of error strings.
 */
using System;
using CyraVex.Core.Models.Video.Contracts.Data;

namespace CyraVex.Core.Models.Video.Contracts.Loader
{
    public delegate void FinishLoadingIVideoTextureCallback(IVideoTexture texture, System.Collections.Generic.IList<string> errors);

    public interface IVideoLoader : IDisposable
    {
        void StartLoad(string filename, FinishLoadingIVideoTextureCallback callback);
    }
}
