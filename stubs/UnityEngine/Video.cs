// Engine stand-in: not Unity. A device stand-in for the video player: it decodes nothing. After
// Play it becomes prepared and playing a frame later when the file at url exists, else it raises
// errorReceived.
using System.IO;

namespace UnityEngine.Video
{
    public enum VideoRenderMode
    {
        RenderTexture
    }

    public sealed class VideoPlayer : Behaviour
    {
        private bool _playRequested;

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event ErrorEventHandler errorReceived;

        public string url { get; set; }

        public bool isLooping { get; set; }

        public bool playOnAwake { get; set; }

        public VideoRenderMode renderMode { get; set; }

        public RenderTexture targetTexture { get; set; }

        public bool isPrepared { get; private set; }

        public bool isPlaying { get; private set; }

        public uint width { get; private set; }

        public uint height { get; private set; }

        public void Play()
        {
            if (isPrepared)
                isPlaying = true;
            else
                _playRequested = true;
        }

        public void Pause() => isPlaying = false;

        private void Update()
        {
            if (!_playRequested)
                return;
            _playRequested = false;
            if (!File.Exists(url))
            {
                errorReceived?.Invoke(this, $"Cannot read the file {url}");
                return;
            }
            width = height = 64;
            isPrepared = isPlaying = true;
        }
    }
}
