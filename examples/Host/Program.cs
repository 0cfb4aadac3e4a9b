/*
 * Builds a small scene in code. A start object sets up the desktop container, an FPS viewer writes
 * its text to the console, a memory tracer hierarchy is created, and a textured object is
 * destroyed halfway through. After the last frame, every text under the tracer's group view is
 * printed as a possible leak.
 */
using System;
using System.Reflection;
using System.Threading;
using CyraVex.Core.Services.Standalone;
using CyraVex.FpsViewer.View;
using MemoryTracer.Impl.Scripts;
using MemoryTracer.Impl.Scripts.View;
using UnityEngine;
using UnityEngine.UI;

namespace CyraVex.Examples.Host
{
    /// <summary>
    /// Plays the engine's part: builds the scene in code, as a scene file would hold it, and plays
    /// frames at about 60 a second for three seconds.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            new GameObject("Start").AddComponent<StandaloneStart>();

            var fps = new GameObject("FpsViewer").AddComponent<FpsViewerBehaviour>();
            fps.OnFpsChanged.AddListener(text => Console.WriteLine(text));

            var tracer = new GameObject("MemoryTracer");
            Child(tracer, "SceneInjector").AddComponent<SceneInjector>();
            var leakView = Child(tracer, "LeakView").AddComponent<LeakViewBehaviour>();
            var groupView = Child(leakView.gameObject, "GroupView");
            // GroupView is a non-public instance field, so it is assigned through reflection. If
            // the field is renamed, GetField returns null and SetValue throws.
            typeof(LeakViewBehaviour).GetField("GroupView", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(leakView, groupView);
            // Builder is added last, so when its Awake runs, the child objects and the GroupView
            // field are already in place.
            tracer.AddComponent<Builder>();

            var textured = new GameObject("Textured");
            textured.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Painted", mainTexture = new Texture2D(1, 1) { name = "Checker" } };

            // 180 frames with a 16 ms sleep each take roughly three seconds, plus the time each
            // frame itself takes.
            for (var frame = 0; frame < 180; frame++)
            {
                // Frame 90 is the halfway point. The destroy takes effect at the end of that
                // frame, leaving the tracer the remaining 90 frames to notice the released
                // material and texture.
                if (frame == 90)
                    UnityEngine.Object.Destroy(textured);
                Thread.Sleep(16);
                StandInPlayer.Frame();
            }

            foreach (var text in groupView.GetComponentsInChildren<Text>())
                Console.WriteLine("Possible leak: " + text.text);
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
