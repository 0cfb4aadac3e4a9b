/*
 * Registers the video player's loader as the implementation of the video loader contract for
 * dependency injection.
 */
using CyraVex.Contracts.Core.DI;
using CyraVex.Core.Models.Video.Contracts.Loader;
using CyraVex.Core.Models.Video.VideoPlayer.Loader;

namespace CyraVex.Core.Models.Video.VideoPlayer.DI;

public class VideoPlayerRegistry: Registry
{
    public VideoPlayerRegistry()
    {
        // Resolving IVideoLoader through this registry yields a VideoPlayerVideoLoader.
        For<IVideoLoader>().Use<VideoPlayerVideoLoader>();
    }
}
