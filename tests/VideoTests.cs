/*
 * Checks the video loader against a running scene. One test loads a temporary file through the
 * full container and binds the resulting texture to control playback, then loads the deleted path
 * again. The other test uses only the Texture2D registry and checks that the warning image arrives
 * with exactly one error.
 */
using System.Collections.Generic;
using System.IO;
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services;
using CyraVex.Core.Models.Video.Contracts.Data;
using CyraVex.Core.Models.Video.Contracts.Loader;
using CyraVex.Core.Models.Video.Texture2D.DI;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

namespace CyraVex.Tests
{
    public class VideoTests : SceneTest
    {
        [Fact]
        public void AVideoPlayerTexturePlaysWhileBoundAndAMissingFileGivesErrors()
        {
            var loader = StartContainer().GetInstance<IVideoLoader>();
            // The temporary file is deleted after the first load, so the second load of this path
            // must report errors.
            var file = Path.GetTempFileName();
            IVideoTexture texture = null;
            IList<string> errors = null;
            loader.StartLoad(file, (t, e) => (texture, errors) = (t, e));
            PlayUntil(() => texture != null);
            File.Delete(file);

            Assert.Empty(errors);
            var player = GameObject.Find("VideoPlayer").GetComponentInChildren<VideoPlayer>();
            Assert.Same(player.targetTexture, texture.Texture);
            // Two binds followed by one unbind leave the player running, so playback stops only
            // when every bind has been undone.
            texture.Bind(() => { });
            texture.Bind(() => { });
            texture.Unbind();
            Assert.True(player.isPlaying);
            texture.Unbind();
            Assert.False(player.isPlaying);
            texture.Dispose();
            // The null checks are made only after a frame has played after Dispose.
            PlayFrames(1);
            Assert.True(texture.Texture == null && player == null);

            IList<string> missing = null;
            loader.StartLoad(file, (t, e) => missing = e);
            PlayUntil(() => missing != null);
            Assert.NotEmpty(missing);
        }

        [Fact]
        public void WithoutTheVideoPlayerTheWarningImageComesAFrameLater()
        {
            var container = new Container();
            // The coroutine starter is borrowed from a started container so that this smaller
            // container's loader can run its coroutine.
            container.For<ICoroutineStarter>().Use(StartContainer().GetInstance<ICoroutineStarter>());
            container.Load(new Registry[] { new Texture2DRegistry() });
            IVideoTexture texture = null;
            IList<string> errors = null;

            container.GetInstance<IVideoLoader>().StartLoad("film.mp4", (t, e) => (texture, errors) = (t, e));
            // The callback has not run yet, because loading needs frames to advance.
            Assert.Null(errors);
            PlayFrames(2);

            Assert.True(texture.Texture != null);
            Assert.Single(errors);
        }
    }
}
