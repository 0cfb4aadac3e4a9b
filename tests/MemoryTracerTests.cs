/*
 * Builds the memory tracer under one root (injector, leak view with its group, and builder), then
 * adds renderers and a mesh holder that use textured materials. It plays one frame so Start runs,
 * destroys some objects and one texture, and plays three more frames. Each destroyed object whose
 * texture, material or mesh still exists is expected once among the group's texts, as
 * object:type:asset name:instance id. Standard error, where the log writes, must stay empty.
 */
using System.IO;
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
        public void DestroyedObjectsWhoseTexturesMaterialsAndMeshesStayAreListedOnce()
        {
            var errors = new StringWriter();
            var stderr = System.Console.Error;
            System.Console.SetError(errors);
            var root = new GameObject("Tracer");
            var injector = Child(root, "Injector").AddComponent<SceneInjector>();
            var view = Child(root, "View").AddComponent<LeakViewBehaviour>();
            var group = Child(view.gameObject, "Group");
            // GroupView is private, so reflection sets it to the group whose child texts are read
            // at the end.
            typeof(LeakViewBehaviour).GetField("GroupView", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, group);
            root.AddComponent<Builder>();
            new GameObject("noMaterial").AddComponent<MeshRenderer>();
            var kept = Textured("kept");
            var released = Textured("released");
            // standing and noMaterial are never destroyed and appear in no expected line.
            Textured("standing");
            var twin = Textured("twin");
            // Two objects are named twin and Find picks one to destroy; the expected lines use the
            // first twin's material and texture.
            Textured("twin");
            var mesh = new Mesh { name = "quad" };
            new GameObject("meshOnly").AddComponent<MeshFilter>().sharedMesh = mesh;
            PlayFrames(1);

            foreach (var name in new[] { "kept", "released", "meshOnly", "twin" })
                Object.Destroy(GameObject.Find(name));
            // With its texture destroyed, released is expected with its material line only.
            Object.Destroy(released.mainTexture);
            PlayFrames(3);
            System.Console.SetError(stderr);

            var expected = new[]
            {
                $"kept:Texture2D:wood:{kept.mainTexture.GetInstanceID()}",
                $"kept:Material:varnish:{kept.GetInstanceID()}",
                $"released:Material:varnish:{released.GetInstanceID()}",
                $"meshOnly:Mesh:quad:{mesh.GetInstanceID()}",
                $"twin:Texture2D:wood:{twin.mainTexture.GetInstanceID()}",
                $"twin:Material:varnish:{twin.GetInstanceID()}",
            };
            Assert.Equal(expected.Order(), group.GetComponentsInChildren<Text>().Select(text => text.text).Order());
            Assert.Equal(expected.Length, injector.sceneContoller.PossibleLeaks.Count);
            Assert.Empty(errors.ToString());
        }
    }
}
