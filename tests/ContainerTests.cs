/*
 * Checks the dependency container from outside. The first test loads the two registries in both
 * orders and expects the video-player loader either way, while the texture registry on its own
 * yields its own loader. The second test fills one container with every kind of mapping: a
 * singleton, a per-request type, a given instance, a factory, a mapping set twice, added lists and
 * a type never mapped. It then checks each result by identity or by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services;
using CyraVex.Core.Models.Video.Contracts.Loader;
using CyraVex.Core.Models.Video.Texture2D.DI;
using CyraVex.Core.Models.Video.Texture2D.Loader;
using CyraVex.Core.Models.Video.VideoPlayer.DI;
using CyraVex.Core.Models.Video.VideoPlayer.Loader;
using CyraVex.Core.Services.Standalone;
using UnityEngine;
using Xunit;

namespace CyraVex.Tests
{
    public class ContainerTests : SceneTest
    {
        public interface IThing
        {
        }

        public class Thing : IThing
        {
        }

        public class OtherThing : IThing
        {
        }

        private static Container WithStarter()
        {
            var container = new Container();
            // Each container gets its own coroutine starter on a new GameObject, and
            // SceneTest.Dispose clears that object after the test.
            container.For<ICoroutineStarter>().Use(new GameObject("Starter").AddComponent<CoroutineStarter>());
            return container;
        }

        [Fact]
        public void UseWinsOverUseIfNoneInEitherOrderAndUseIfNoneAppliesAlone()
        {
            var fallbackFirst = WithStarter();
            fallbackFirst.Load(new Registry[] { new Texture2DRegistry(), new VideoPlayerRegistry() });
            var fallbackLast = WithStarter();
            fallbackLast.Load(new Registry[] { new VideoPlayerRegistry(), new Texture2DRegistry() });
            var fallbackOnly = WithStarter();
            fallbackOnly.Load(new Registry[] { new Texture2DRegistry() });

            Assert.IsType<VideoPlayerVideoLoader>(fallbackFirst.GetInstance<IVideoLoader>());
            Assert.IsType<VideoPlayerVideoLoader>(fallbackLast.GetInstance<IVideoLoader>());
            Assert.IsType<Texture2DVideoLoader>(fallbackOnly.Get<IVideoLoader>());
        }

        [Fact]
        public void LiveCyclesInstancesFunctionsAddAndUnmapped()
        {
            var container = new Container();
            // Singleton makes every request for IThing return one shared Thing, and the first
            // assertion checks this by identity.
            container.For<IThing>().Singleton().Use<Thing>();
            container.For<Thing>().Use<Thing>();
            var given = new OtherThing();
            container.For<OtherThing>().Use(given);
            // The factory is handed the container itself, so resolving object returns the
            // container.
            container.For<object>().Use(c => c);
            // IComparable is mapped twice, and the assertion below expects the later mapping, the
            // string "last", to win.
            container.Set<IComparable, Version>();
            container.Set<IComparable, string>("last");
            // Add builds a separate list that the IEnumerable<IThing> request returns in order,
            // Thing first and then OtherThing, apart from the singleton Use mapping.
            container.For<IThing>().Add<Thing>();
            container.For<IThing>().Add<OtherThing>();

            Assert.Same(container.GetInstance<IThing>(), container.GetInstance<IThing>());
            // Use<Thing> without Singleton gives a new instance on each request.
            Assert.NotSame(container.GetInstance<Thing>(), container.GetInstance<Thing>());
            Assert.Same(given, container.GetInstance<OtherThing>());
            Assert.Same(container, container.GetInstance<object>());
            Assert.Equal("last", container.GetInstance<IComparable>());
            var added = container.GetInstance<IEnumerable<IThing>>().ToArray();
            Assert.Collection(added, a => Assert.IsType<Thing>(a), a => Assert.IsType<OtherThing>(a));
            var missing = Assert.Throws<InvalidOperationException>(() => container.GetInstance<IDisposable>());
            Assert.Contains(nameof(IDisposable), missing.Message);
        }
    }
}
