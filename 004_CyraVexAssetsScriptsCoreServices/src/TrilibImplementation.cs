/*
 * Loads a 3D model file into a Unity parent GameObject through TriLib, in one of two ways. Start
 * is a coroutine that runs the load on a worker thread and polls each frame until the completion,
 * marshalled to the main thread by the Dispatcher, has run. Load does the same load synchronously
 * on the calling thread. Init must set the file name and parent before either call. Both read a
 * UnitScaleFactor from the file's metadata, and both end in Finish, which scales the parent,
 * whitens black textured materials and reports the file name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CyraVex.Contracts.Core.Services;
using CyraVex.Contracts.Core.Services.Importer3D;
using CyraVex.Contracts.Core.Services.Importer3D.FileType;
using TriLib;
using UnityEngine;

namespace CyraVex.Assets.Scripts.Core.Services
{
    public class TrilibImplementation : IGameObjectImporter
    {
        /// <summary>
        /// Worker-thread loader used by Start, while _syncLoader serves Load; both paths share
        /// _options.
        /// </summary>
        private readonly MyLoader _loader;
        private readonly AssetLoader _syncLoader;
        private readonly AssetLoaderOptions _options;
        private readonly ILoggerExt _logger;
        /// <summary>
        /// Set by Init and read by Start, Load and Finish, which dereferences _parent, so Init must
        /// come first.
        /// </summary>
        private string _filename;
        private GameObject _parent;
        /// <summary>
        /// Set to true and not reassigned in this class, so Start's material corrections run on
        /// every asynchronous load.
        /// </summary>
        private bool _applyMaterialCorrections = true;

        public TrilibImplementation(ITrilibImplementationFileTypes fileTypes, ILoggerExt logger)
        {
            SupportedFileTypes = fileTypes.SupportedTypes;
            _logger = logger;
            _loader = new MyLoader();
            _syncLoader = new AssetLoader();
            _options = AssetLoaderOptions.CreateInstance();
            _options.ScanForAlphaMaterials = false;
            _options.ApplyColorAlpha = true;
            _options.ApplyDiffuseColor = true;
            _options.ApplyDiffuseTexture = true;
            _options.ApplyDisplacementTexture = true;
            _options.ApplyGlossiness = true;
            _options.ApplyNormalTexture = true;
            // Keeps the transform values stored in the file; only the parent is rescaled later by
            // Finish.
            _options.UseOriginalPositionRotationAndScale = true;
        }

        public IEnumerable<IFileType3D> SupportedFileTypes { get; private set; }

        public void Init(string filename, GameObject parent)
        {
            _filename = filename;
            _parent = parent;
        }


        /// <summary>
        /// Scale starts at 100, so without metadata Finish sets the parent's scale to 1; a
        /// UnitScaleFactor of 2.54 gives 0.0254.
        /// </summary>
        public IEnumerator Start(InternalFinishLoad callback, Action<Exception> OnException)
        {
            float scale = 100;

            // The handler writes the captured local scale, which the completion callback later
            // reads when it calls Finish.
            _loader.OnMetadataProcessed += (metadataType, metadataIndex, metadataKey, metadataValue) =>
            {
                _logger.DebugFormat("OnMetadataProcessed({0}, {1},{2} ,{3})", metadataType, metadataIndex, metadataKey, metadataValue);
                if (metadataKey == "UnitScaleFactor")
                {
                    scale = Convert.ToSingle(metadataValue);
                }
            };

            _loader.OnTextureLoaded += (path, material, property, texture) =>
            {
                _logger.DebugFormat("OnTextureLoaded({0}, {1},{2} ,{3})", path, material, property, texture);
            };

            _loader.OnMaterialCreated += (materialIndex, isOverriden, material) =>
            {
                _logger.DebugFormat("OnMaterialCreated({0}, {1}, {2}, color: {3})", materialIndex, isOverriden, material, material.color);
            };

            _loader.OnMeshCreated += (meshIndex, mesh) =>
            {
                _logger.DebugFormat("OnMeshCreated({0}, {1})", meshIndex, mesh);
            };

            _loader.OnObjectLoaded += (loadedGameObject) =>
            {
                _logger.DebugFormat("OnObjectLoaded({0})", loadedGameObject);
            };

            // Captured flag set by the completion callback; the polling loop below reads it.
            bool finished = false;
            var thread = _loader.MyLoadFromFileWithTextures(_filename, _options,
                 _parent,
                 (go) =>
                 {
                     // Set before the corrections run, so an exception inside them still ends the
                     // polling without the failure exception below.
                     finished = true;
                     if (_applyMaterialCorrections)
                     {
                         foreach (var r in go.GetComponentsInChildren<MeshRenderer>())
                         {
                             // Converting to Color32 maps 0–1 channels to 0–255, so 204 is a grey
                             // of 0.8; a textured material in that grey becomes white.
                             var c0 = (Color32)r.material.color;
                             if (r.material.mainTexture != null && c0.r == 204 && c0.g == 204 && c0.b == 204)
                             {
                                  r.material.color = Color.white;
                             }
                             // The material name carries the values as percentages: the metallic
                             // value sits between "{" and "<", and the gloss value sits between
                             // "<" and "(". For example "{80<40(" sets _Metallic 0.8 and
                             // _Glossiness 0.4. A name without these markers in that order is left
                             // as it is.
                             if (r.material.name.Contains("metallic"))
                             {
                                string materialName = r.material.name;
                                // IndexOf returns -1 for a missing marker, so a missing "<" or "("
                                // fails an ordering test; continue moves on to the next renderer.
                                if (materialName.IndexOf("{") < 0 || materialName.IndexOf("<") < materialName.IndexOf("{") || materialName.IndexOf("(") < materialName.IndexOf("<"))
                                    continue;
                                string metallicStart = materialName.Substring(materialName.IndexOf("{") + 1, materialName.IndexOf("<") - materialName.IndexOf("{")-1);
                                string roughnessStart = materialName.Substring(materialName.IndexOf("<") + 1, materialName.IndexOf("(") - materialName.IndexOf("<")-1);
                                // float.TryParse uses the current culture; if a value does not
                                // parse, the defaults apply, so _Metallic becomes 1/100 = 0.01 and
                                // _Glossiness 0.5/100 = 0.005.
                                float metallicRatio = float.TryParse(metallicStart, out var metallic) ? metallic : 1;
                                float roughnessRatio = float.TryParse(roughnessStart, out var roughness) ? roughness : 0.5f;
                                r.material.SetFloat("_Metallic", metallicRatio / 100);
                                r.material.SetFloat("_Glossiness", roughnessRatio / 100);
                            }
                         }
                     }
                     // Runs after the per-renderer corrections, so Finish's black-colour fix sees
                     // the colours they set.
                     Finish(callback, scale);
                 }, OnException);

            // Yields one frame before the first check of the thread state.
            yield return null;

            // The loop ends when the worker has stopped or the completion has run. A stopped
            // worker may have queued its completion without it having run yet.
            while (thread.ThreadState != ThreadState.Stopped && !finished)
            {
                yield return null;
            }

            // An ended worker has already queued its completion or its error, which the dispatcher
            // runs in the next frame's Update, before this coroutine resumes.
            if (!finished)
                yield return null;

            // Reaching here means the completion never ran, for example because the worker caught
            // an error and queued OnException instead.
            if (!finished)
            {
                throw new Exception("fppp");
            }
        }

        /// <summary>
        /// Blocks the calling thread for the whole load. Failures in loading or in Finish go to
        /// OnError, and the callback given to Finish does nothing.
        /// </summary>
        public void Load(Action<Exception> OnError)
        {
            float scale = 100;
            _syncLoader.OnMetadataProcessed += (metadataType, metadataIndex, metadataKey, metadataValue) =>
            {
                if (metadataKey == "UnitScaleFactor")
                {
                    // Updates the scale that Finish reads right after the load returns, as in
                    // Start.
                    scale = Convert.ToSingle(metadataValue);
                }
            };

            _syncLoader.OnTextureLoaded += (path, material, property, texture) =>
            {
                _logger.WarnFormat("OnTextureLoaded({0}, {1},{2} ,{3})", path, material, property, texture);
            };
            try
            {
                _syncLoader.LoadFromFileWithTextures(_filename, _options, _parent);
                Finish((x) => { }, scale);
            }
            catch (Exception e)
            {
                OnError(e);
            }
        }

        /// <summary>
        /// Whitens materials that have a main texture but a pure black colour, so the texture is
        /// not multiplied to black. Reading Renderer.material gives each renderer its own material
        /// instance.
        /// </summary>
        private static void FixColorTexturesAreBlack(Renderer[] renderers)
        {
            var renderersWithTextures = from r in renderers.Where(r => r.material != null && r.material.mainTexture != null && r.material.color.r == 0 && r.material.color.g == 0 && r.material.color.b == 0) select r;
            foreach (var r in renderersWithTextures)
            {
                r.material.color = Color.white;
            }
        }

        /// <summary>
        /// Divides by 100, so the default 100 leaves a unit scale. It whitens black textured
        /// materials under the whole parent, then passes the file name to the callback.
        /// </summary>
        private void Finish(InternalFinishLoad callback, float scale)
        {
            _parent.transform.localScale = Vector3.one * (scale / 100);
            FixColorTexturesAreBlack(_parent.GetComponentsInChildren<Renderer>());
            callback(_filename);
        }

        /// <summary>
        /// Wraps the asynchronous loader so that the Thread it starts is returned to Start for
        /// polling.
        /// </summary>
        private class MyLoader : AssetLoaderAsync
        {
            public Thread MyLoadFromFileWithTextures(string filename, AssetLoaderOptions options = null, GameObject wrapperGameObject = null, ObjectLoadedHandle onAssetLoaded = null, Action<Exception> OnException = null, string basePath = null, AssimpInterop.ProgressCallback progressCallback = null)
            {
                var fileExtension = FileUtils.GetFileExtension(filename);
                if (basePath == null)
                {
                    // Without an explicit base path, the directory of the file itself is passed on
                    // to the import.
                    basePath = FileUtils.GetFileDirectory(filename);
                }
                bool usesWrapperGameObject = wrapperGameObject != null;
                return RunThread(() =>
                    {
                        // Reading and parsing run on the worker thread; building GameObjects
                        // happens in the completion, which the Dispatcher runs on the main thread.
                        var data = FileUtils.LoadFileData(filename);
                        InternalLoadFromMemoryAndZip(data, fileExtension, basePath, options, usesWrapperGameObject,
                            progressCallback: progressCallback);
                    },
                    () =>
                    {
                        var loadedGameObject =
                        BuildGameObject(options, fileExtension, wrapperGameObject);
                        try
                        {
                            if (onAssetLoaded != null)
                            {
                                onAssetLoaded(loadedGameObject);
                            }
                        }
                        finally
                        {
                            // Releases the import data only after the object is built and the
                            // callback has returned or thrown.
                            ReleaseImport();
                        }
                    },
                    OnException);
            }

            /// <summary>
            /// Runs the action on a new thread. After success it queues onComplete through the
            /// Dispatcher; after an exception it queues OnException with that exception. Only one
            /// of the two is queued.
            /// </summary>
            private Thread RunThread(Action action, Action onComplete, Action<Exception> OnException)
            {
                // Runs on the calling thread, before the worker is created.
                Dispatcher.CheckInstance();
                var thread = new Thread(() =>
                {
                    try
                    {
                        action();
                        Dispatcher.InvokeAsync(onComplete);
                    }
                    catch (Exception ex)
                    {
                        Dispatcher.InvokeAsync(() => OnException(ex));
                    }
                });
                thread.Start();
                // Returned already started so the caller can watch its ThreadState.
                return thread;
            }
        }
    }

    /// <summary>
    /// Supplies the list that TrilibImplementation exposes as SupportedFileTypes.
    /// </summary>
    public interface ITrilibImplementationFileTypes
    {
        IEnumerable<IFileType3D> SupportedTypes { get; }
    }
}
