/*
 * Drives the container's 3D importer against files written to a temporary folder: an OBJ of three
 * parts with its material library, an empty texture and an empty FBX. Init names the file and the
 * parent. Start then runs as a coroutine that reports the loaded path or an error, while Load
 * builds the model at once. The tests check what is built under the parent, completion after the
 * worker ends, and the error paths.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services;
using CyraVex.Contracts.Core.Services.Importer3D;
using CyraVex.Contracts.Core.Services.Importer3D.FileType;
using UnityEngine;
using Xunit;

namespace CyraVex.Tests
{
    public class ImporterTests : SceneTest
    {
        private readonly string _dir = Directory.CreateTempSubdirectory().FullName;
        private readonly IContainer _container = StartContainer();
        private readonly IGameObjectImporter _importer;
        private readonly GameObject _parent = new GameObject("Parent");

        public ImporterTests()
        {
            _importer = _container.GetInstance<IGameObjectImporter>();
            // Four vertices are shared by three parts. grey is a quad; shiny is a triangle given
            // by negative, relative indices (-4 -3 -2 are vertices 1, 2, 3); black, started with g
            // rather than o, is a triangle with vertex and normal indices.
            File.WriteAllText(Path.Combine(_dir, "model.obj"), string.Join("\n", "mtllib model.mtl",
                "v 0 0 0", "v 1 0 0", "v 1 1 0", "v 0 1 0",
                "o grey", "usemtl grey", "f 1/1/1 2/2/1 3/3/1 4/4/1",
                "o shiny", "usemtl metallic{80<40", "f -4 -3 -2",
                "g black", "usemtl black", "f 1//1 3//1 4//1"));
            // grey and black have a diffuse texture and shiny has none. The name metallic{80<40 is
            // expected below to give _Metallic 0.8 and _Glossiness 0.4.
            File.WriteAllText(Path.Combine(_dir, "model.mtl"), string.Join("\n",
                "newmtl grey", "Kd 0.8 0.8 0.8", "map_Kd wood.png",
                "newmtl metallic{80<40", "Kd 0.5 0.5 0.5",
                "newmtl black", "Kd 0 0 0", "map_Kd wood.png"));
            File.WriteAllText(Path.Combine(_dir, "wood.png"), "");
            File.WriteAllText(Path.Combine(_dir, "model.fbx"), "");
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(_dir, true);
        }

        private Material MaterialOf(string child) =>
            _parent.GetComponentsInChildren<MeshRenderer>().Single(r => r.gameObject.name == child).material;

        [Fact]
        public void StartBuildsTheModelUnderTheParentAndAppliesTheMaterialRules()
        {
            var file = Path.Combine(_dir, "model.obj");
            string loaded = null;
            _importer.Init(file, _parent);
            _container.GetInstance<ICoroutineStarter>().StartCoroutine(_importer.Start(name => loaded = name, e => throw e));
            PlayUntil(() => loaded != null);

            Assert.Equal(file, loaded);
            Assert.Equal(1f, _parent.transform.localScale.x);
            var meshes = _parent.GetComponentsInChildren<MeshFilter>().Select(f => f.sharedMesh).ToArray();
            // Meshes come in file order. The grey quad splits into two triangles, 6 indices over 4
            // vertices, and each triangle part has 3 indices over 3 vertices.
            Assert.Equal(new[] { 6, 3, 3 }, meshes.Select(m => m.triangles.Length));
            Assert.Equal(new[] { 4, 3, 3 }, meshes.Select(m => m.vertices.Length));
            // A material with a diffuse texture is expected to be white whatever its Kd, as grey
            // (0.8) and black (0) show. shiny, which has no texture, keeps Kd 0.5.
            Assert.Equal(Color.white, MaterialOf("grey").color);
            Assert.Equal(0.8f, MaterialOf("shiny").GetFloat("_Metallic"), 3);
            Assert.Equal(0.4f, MaterialOf("shiny").GetFloat("_Glossiness"), 3);
            Assert.Equal(0.5f, MaterialOf("shiny").color.r);
            Assert.Equal(Color.white, MaterialOf("black").color);
        }

        [Fact]
        public void StartFinishesAfterTheWorkerHasEndedAndLeavesAMetallicNameWithoutMarkers()
        {
            var file = Path.Combine(_dir, "plain.obj");
            File.WriteAllText(file, string.Join("\n", "v 0 0 0", "v 1 0 0", "v 1 1 0", "usemtl metallic", "f 1 2 3"));
            string loaded = null;
            _importer.Init(file, _parent);
            var load = _importer.Start(name => loaded = name, e => throw e);
            // The first step starts the load. After that the enumerator is driven by hand, not by
            // a coroutine starter.
            Assert.True(load.MoveNext());
            // No frame is played meanwhile, so the worker ends with its completion still queued.
            Thread.Sleep(500);
            // Each check steps the enumerator once, between played frames, until it ends, and the
            // success callback must have run by then.
            PlayUntil(() => !load.MoveNext());

            Assert.Equal(file, loaded);
        }

        [Fact]
        public void LoadBuildsTheModelAtOnce()
        {
            _importer.Init(Path.Combine(_dir, "model.obj"), _parent);
            _importer.Load(e => throw e);

            Assert.Equal(3, _parent.GetComponentsInChildren<MeshFilter>().Length);
            Assert.Equal(Color.white, MaterialOf("black").color);
            Assert.Equal("wood", MaterialOf("black").mainTexture.name);
        }

        [Fact]
        public void OtherFormatsAndMissingFilesReachTheErrorHandlers()
        {
            Assert.Collection(_importer.SupportedFileTypes, t => Assert.IsAssignableFrom<IFileType3DFBX>(t),
                t => Assert.IsAssignableFrom<IFileType3DOBJ>(t), t => Assert.IsAssignableFrom<IFileType3DCollada>(t));
            Exception unsupported = null;
            var called = false;
            _importer.Init(Path.Combine(_dir, "model.fbx"), _parent);
            _container.GetInstance<ICoroutineStarter>().StartCoroutine(_importer.Start(name => called = true, e => unsupported = e));
            // FBX is listed as supported, yet loading this file ends in the error handler with a
            // message that names the extension.
            PlayUntil(() => unsupported != null);
            Assert.Contains(".fbx", unsupported.Message);

            Exception missing = null;
            _importer.Init(Path.Combine(_dir, "none.obj"), _parent);
            // Load hands the FileNotFoundException to the handler rather than throwing it.
            _importer.Load(e => missing = e);
            Assert.IsType<FileNotFoundException>(missing);
            Assert.False(called);
            Assert.Empty(_parent.GetComponentsInChildren<MeshFilter>());
        }
    }
}
