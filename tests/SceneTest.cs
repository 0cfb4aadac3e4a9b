using System;
using System.Threading;
using CyraVex.Contracts.Core.DI;
using CyraVex.Core.Services.Standalone;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyraVex.Tests
{
    /// <summary>
    /// Plays frames as the engine would, and clears the scene after each test.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        /// <summary>
        /// As the first scene does: the start on a GameObject, whose Awake builds the container.
        /// </summary>
        protected static IContainer StartContainer() => new GameObject("Start").AddComponent<StandaloneStart>().Container;

        protected static void PlayFrames(int count)
        {
            for (var i = 0; i < count; i++)
                PlayFrame();
        }

        protected static void PlayUntil(Func<bool> done)
        {
            for (var frames = 0; !done(); frames++)
            {
                Assert.True(frames < 20000, "gave up waiting");
                PlayFrame();
            }
        }

        private static void PlayFrame()
        {
            Thread.Sleep(2);
            StandInPlayer.Frame();
        }

        public virtual void Dispose()
        {
            foreach (var gameObject in UnityEngine.Object.FindObjectsOfType<GameObject>())
                UnityEngine.Object.Destroy(gameObject);
            StandInPlayer.Frame();
        }
    }
}
