// Engine stand-in: not Unity. Assets and the components that hold them; nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    /// <summary>
    /// Holds no pixels, so the size is not kept.
    /// </summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            _floats = new Dictionary<string, float>(source._floats);
        }

        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out var value) ? value : 0f;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }

        public int[] triangles { get; set; }
    }

    public class Renderer : Component
    {
        private Material _instance;

        public Material sharedMaterial { get; set; }

        /// <summary>
        /// As in Unity, the first use gives this renderer its own copy of the shared material, named
        /// "name (Instance)", which then is the shared material too.
        /// </summary>
        public Material material
        {
            get
            {
                if (sharedMaterial != null && !ReferenceEquals(sharedMaterial, _instance))
                    sharedMaterial = _instance = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Canvas : Behaviour
    {
    }

    public class Font : Object
    {
    }

    public static class Resources
    {
        /// <summary>
        /// Looks in the Resources folder beside the program; a file found there is taken as a
        /// texture, which is not decoded. Null when missing.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var found = Directory.Exists(folder) && Directory.EnumerateFiles(folder, Path.GetFileName(path) + ".*").Any();
            return found ? new Texture2D(1, 1) { name = Path.GetFileName(path) } as T : null;
        }
    }
}
