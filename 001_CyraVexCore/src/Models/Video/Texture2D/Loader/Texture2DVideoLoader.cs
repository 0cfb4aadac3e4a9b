/*
 * Answers every video load request with a fixed warning image instead of a video, and ignores the
 * filename. StartLoad hands a coroutine to the injected ICoroutineStarter. After one yield, that
 * coroutine passes the callback a Texture2DVideoTexture wrapping the constructor-loaded texture,
 * along with a single error message.
 */
using CyraVex.Contracts.Core.Services;
using CyraVex.Core.Models.Video.Contracts.Loader;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CyraVex.Core.Models.Video.Texture2D.Loader
{
    public class Texture2DVideoLoader : IVideoLoader
    {
        private readonly ICoroutineStarter _starter;
        private readonly UnityEngine.Texture2D _texture;

        public Texture2DVideoLoader(ICoroutineStarter starter)
        {
            _starter = starter;
            // Loaded once per loader and shared by every texture it hands out. Resources.Load
            // returns null if the asset is missing.
            _texture = Resources.Load<UnityEngine.Texture2D>("Textures/WarningVideo");
        }

        public void Dispose()
        {

        }

        public void StartLoad(string filename, FinishLoadingIVideoTextureCallback callback)
        {
            _starter.StartIterative(LoadVideo(filename, callback));
        }

        private IEnumerator LoadVideo(string filename, FinishLoadingIVideoTextureCallback callback)
        {
            var errors = new List<string>();
            errors.Add("Video Textures are not supported in your architecture!");
            yield return null;
            callback(new Data.Texture2DVideoTexture(_texture), errors);
        }
    }
}
