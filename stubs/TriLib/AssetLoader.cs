// TriLib replacement: not the TriLib library. Only the types and members that TrilibImplementation
// calls. It reads Wavefront OBJ files (with their MTL) for real; any other format fails.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace TriLib
{
    public delegate void ObjectLoadedHandle(GameObject loadedGameObject);

    public delegate void MetadataProcessedHandle(string metadataType, uint metadataIndex, string metadataKey, object metadataValue);

    public delegate void TextureLoadHandle(string sourcePath, Material material, string propertyName, Texture2D texture);

    public delegate void MaterialCreatedHandle(uint materialIndex, bool isOverriden, Material material);

    public delegate void MeshCreatedHandle(uint meshIndex, Mesh mesh);

    public class AssetLoaderOptions
    {
        public bool ScanForAlphaMaterials, ApplyColorAlpha, ApplyDiffuseColor, ApplyDiffuseTexture, ApplyDisplacementTexture,
            ApplyGlossiness, ApplyNormalTexture, UseOriginalPositionRotationAndScale;

        public static AssetLoaderOptions CreateInstance() => new AssetLoaderOptions();
    }

    /// <summary>
    /// Reading runs in InternalLoadFromMemoryAndZip and touches no engine object, so it may run on a
    /// worker thread; BuildGameObject makes the objects and must run on the main thread.
    /// </summary>
    public class AssetLoaderBase
    {
        private ObjModel _model;

#pragma warning disable CS0067 // OBJ files carry no metadata, so this is never raised.
        public event MetadataProcessedHandle OnMetadataProcessed;
#pragma warning restore CS0067

        public event TextureLoadHandle OnTextureLoaded;

        public event MaterialCreatedHandle OnMaterialCreated;

        public event MeshCreatedHandle OnMeshCreated;

        public event ObjectLoadedHandle OnObjectLoaded;

        protected void InternalLoadFromMemoryAndZip(byte[] data, string fileExtension, string basePath, AssetLoaderOptions options,
            bool usesWrapperGameObject, AssimpInterop.ProgressCallback progressCallback = null)
        {
            if (fileExtension != ".obj")
                throw new NotSupportedException($"The file type {fileExtension} is not supported; only .obj files are read.");
            _model = ObjModel.Parse(Encoding.UTF8.GetString(data), basePath);
        }

        /// <summary>
        /// One child per object or group with faces, under the wrapper object when one is given.
        /// </summary>
        protected GameObject BuildGameObject(AssetLoaderOptions options, string fileExtension, GameObject wrapperGameObject)
        {
            var root = wrapperGameObject ?? new GameObject("Model");
            var materials = new Dictionary<string, Material>();
            uint meshIndex = 0;
            foreach (var group in _model.Groups.Where(g => g.Triangles.Count > 0))
            {
                if (!materials.TryGetValue(group.MaterialName, out var material))
                    materials[group.MaterialName] = material = CreateMaterial(options, group.MaterialName, (uint)materials.Count);
                var child = new GameObject(group.Name);
                child.transform.SetParent(root.transform, false);
                var mesh = new Mesh { name = group.Name, vertices = group.Vertices.ToArray(), triangles = group.Triangles.ToArray() };
                child.AddComponent<MeshFilter>().sharedMesh = mesh;
                OnMeshCreated?.Invoke(meshIndex++, mesh);
                child.AddComponent<MeshRenderer>().sharedMaterial = material;
            }
            OnObjectLoaded?.Invoke(root);
            return root;
        }

        protected void ReleaseImport() => _model = null;

        private Material CreateMaterial(AssetLoaderOptions options, string name, uint index)
        {
            var material = new Material { name = name };
            if (_model.Materials.TryGetValue(name, out var definition))
            {
                var color = material.color;
                if (options.ApplyDiffuseColor && definition.Diffuse.HasValue)
                    color = definition.Diffuse.Value;
                if (options.ApplyColorAlpha && definition.Alpha.HasValue)
                    color.a = definition.Alpha.Value;
                material.color = color;
                if (options.ApplyDiffuseTexture && definition.DiffuseTexture != null)
                {
                    // Only the file name is used here. The texture is an empty 1 by 1 placeholder
                    // and the image file is never read, whereas TriLib loads the texture's pixels.
                    var texture = new Texture2D(1, 1) { name = System.IO.Path.GetFileNameWithoutExtension(definition.DiffuseTexture) };
                    material.mainTexture = texture;
                    OnTextureLoaded?.Invoke(definition.DiffuseTexture, material, "_MainTex", texture);
                }
            }
            OnMaterialCreated?.Invoke(index, false, material);
            return material;
        }
    }

    public class AssetLoader : AssetLoaderBase
    {
        public GameObject LoadFromFileWithTextures(string filename, AssetLoaderOptions options, GameObject wrapperGameObject)
        {
            var fileExtension = FileUtils.GetFileExtension(filename);
            InternalLoadFromMemoryAndZip(FileUtils.LoadFileData(filename), fileExtension, FileUtils.GetFileDirectory(filename), options,
                wrapperGameObject != null);
            var loadedGameObject = BuildGameObject(options, fileExtension, wrapperGameObject);
            ReleaseImport();
            return loadedGameObject;
        }
    }

    /// <summary>
    /// The caller runs the reading on its own thread and the building through the Dispatcher.
    /// </summary>
    public class AssetLoaderAsync : AssetLoaderBase
    {
    }
}
