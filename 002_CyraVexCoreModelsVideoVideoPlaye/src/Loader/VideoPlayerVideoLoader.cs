/*
 * Loads a video from a path or URL in a coroutine run by the injected starter. It parents a new
 * looping VideoPlayer under a shared "VideoPlayer" root object and starts it. Once the player is
 * prepared, playing or has reported an error, the coroutine passes a VideoPlayerVideoTexture and
 * the collected error messages to the callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CyraVex.Contracts.Core.Services;
using CyraVex.Core.Models.Video.Contracts.Data;
using CyraVex.Core.Models.Video.Contracts.Loader;
using CyraVex.Core.Models.Video.VideoPlayer.Data;
using UnityEngine;
using UnityEngine.Video;

namespace CyraVex.Core.Models.Video.VideoPlayer.Loader
{
    public class VideoPlayerVideoLoader : IVideoLoader
    {
        private ICoroutineStarter _starter;

        public VideoPlayerVideoLoader(ICoroutineStarter starter)
        {
            _starter = starter;
        }

        public void Dispose()
        {
        }

        public void StartLoad(string filename, FinishLoadingIVideoTextureCallback callback)
        {
            _starter.StartCoroutine(CreateCoroutine(filename, callback));
        }

        private IEnumerator CreateCoroutine(string filename, FinishLoadingIVideoTextureCallback callback)
        {
            string playerObject = "VideoPlayer";
            // An existing root is found by name and reused, so every loaded player shares one
            // parent. The root is created on the first load.
            GameObject root = GameObject.Find(playerObject);
            if (root == null)
            {
                root = new GameObject(playerObject);
            }
            GameObject videoObject = new GameObject(string.Format("VideoPlayerOf{0}", Path.GetFileName(filename)));
            videoObject.transform.SetParent(root.transform, false);
            UnityEngine.Video.VideoPlayer player = videoObject.AddComponent<UnityEngine.Video.VideoPlayer>();
            List<string> errors = new List<string>();
            bool hasError = false;
            // The handler appends to the same list passed to the callback, so errors raised after
            // loading still show up in it.
            player.errorReceived += (w, e) =>
            {
                errors.Add(e);
                Debug.LogErrorFormat("Error in Player {0}", e);
                hasError = true;
            };
            player.playOnAwake = false;
            player.renderMode = VideoRenderMode.RenderTexture;
            player.url = filename;
            player.isLooping = true;
            player.Play();

            // The loop yields one frame per pass. An error also ends the wait, so the callback
            // gets the wrapper together with a non-empty error list.
            while (!player.isPrepared && !player.isPlaying && !hasError)
                yield return null;

            callback(new VideoPlayerVideoTexture(player), errors);
        }
    }
}
