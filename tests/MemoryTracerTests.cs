using System.Linq;
using System.Reflection;
using MemoryTracer.Impl.Scripts;
using MemoryTracer.Impl.Scripts.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CyraVex.Tests
{
    public class MemoryTracerTests : SceneTest
    {
        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        private static Material Textured(string name)
        {
            var material = new Material { name = "varnish", mainTexture = new Texture2D(1, 1) { name = "wood" } };
            new GameObject(name).AddComponent<MeshRenderer>().sharedMaterial = material;
            return material;
        }

        [Fact]
        public void DestroyedObjectsWhoseTexturesAndMaterialsStayAreListed()
        {
            var root = new GameObject("Tracer");
            Child(root, "Injector").AddComponent<SceneInjector>();
            var view = Child(root, "View").AddComponent<LeakViewBehaviour>();
            var group = Child(view.gameObject, "Group");
            typeof(LeakViewBehaviour).GetField("GroupView", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, group);
            root.AddComponent<Builder>();
            var kept = Textured("kept");
            var released = Textured("released");
            Textured("standing");
            new GameObject("meshOnly").AddComponent<MeshFilter>().sharedMesh = new Mesh();
            PlayFrames(1);

            foreach (var name in new[] { "kept", "released", "meshOnly" })
                Object.Destroy(GameObject.Find(name));
            Object.Destroy(released.mainTexture);
            PlayFrames(3);

            Assert.Equal(new[]
            {
                $"kept:Texture2D:wood:{kept.mainTexture.GetInstanceID()}",
                $"kept:Material:varnish:{kept.GetInstanceID()}",
                $"released:Material:varnish:{released.GetInstanceID()}",
            }.Order(), group.GetComponentsInChildren<Text>().Select(text => text.text).Order());
        }
    }
}
