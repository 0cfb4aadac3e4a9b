/*
 * Adds the FPS view to a new GameObject, plays two frames and expects one text per frame, each a
 * number followed by " FPS".
 */
using System.Collections.Generic;
using CyraVex.FpsViewer.View;
using UnityEngine;
using Xunit;

namespace CyraVex.Tests
{
    public class FpsViewerTests : SceneTest
    {
        [Fact]
        public void EachFrameSendsTheFpsToTheListeners()
        {
            var texts = new List<string>();
            new GameObject("Fps").AddComponent<FpsViewerBehaviour>().OnFpsChanged.AddListener(texts.Add);

            PlayFrames(2);

            Assert.Equal(2, texts.Count);
            Assert.All(texts, text => Assert.Matches(@"^\d+ FPS$", text));
        }
    }
}
