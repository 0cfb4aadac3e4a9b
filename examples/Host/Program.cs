using System;
using System.Threading;
using CyraVex.Core.Services.Standalone;
using CyraVex.FpsViewer.View;
using UnityEngine;

namespace CyraVex.Examples.Host
{
    /// <summary>
    /// Plays the engine's part: builds the scene in code and plays frames.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            new GameObject("Start").AddComponent<StandaloneStart>();
            var fps = new GameObject("FpsViewer").AddComponent<FpsViewerBehaviour>();
            fps.OnFpsChanged.AddListener(text => Console.WriteLine(text));

            for (var frame = 0; frame < 10; frame++)
            {
                Thread.Sleep(16);
                StandInPlayer.Frame();
            }
        }
    }
}
