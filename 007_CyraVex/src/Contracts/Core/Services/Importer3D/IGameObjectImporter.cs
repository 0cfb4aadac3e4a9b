using System;
using System.Collections;
using System.Collections.Generic;
using CyraVex.Contracts.Core.Services.Importer3D.FileType;
using UnityEngine;

namespace CyraVex.Contracts.Core.Services.Importer3D
{
    /// <summary>
    /// Called with the loaded file's name once reading finishes.
    /// </summary>
    public delegate void InternalFinishLoad(string filename);

    /// <summary>
    /// Order of use: Init, then run Start as a coroutine, then Load after the callback fires.
    /// </summary>
    public interface IGameObjectImporter
    {
        /// <summary>
        /// Provided file types for loader.
        /// </summary>
        IEnumerable<IFileType3D> SupportedFileTypes { get; }

        /// <summary>
        /// Call first! Provide filename for loader and GameObject parent.
        /// </summary>
        void Init(string filename, GameObject parent);

        /// <summary>
        /// Read file or download and call InternalFinishLoad.
        /// </summary>
        IEnumerator Start(InternalFinishLoad callback, Action<Exception> OnExeption);

        /// <summary>
        /// Call load. Create 3D scenes and nesting to parent GameObject.
        /// </summary>
        void Load(Action<Exception> OnError);
    }
}
