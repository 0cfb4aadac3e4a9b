/*
 * Implements IGameObjectImporter with members that each throw NotImplementedException, including
 * the SupportedFileTypes getter on every read.
 */
using CyraVex.Contracts.Core.Services.Importer3D;
using CyraVex.Contracts.Core.Services.Importer3D.FileType;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CyraVex.Core.Services.Importer3D.NotImpl
{
    public class NotImplementedImporter : IGameObjectImporter
    {
        public IEnumerable<IFileType3D> SupportedFileTypes =>
            throw new NotImplementedException();

        public void Init(string filename, GameObject parent)
        {
            throw new NotImplementedException();
        }

        public void Load(Action<Exception> OnError)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws as soon as it is called, not on the first iteration, because the method contains
        /// no yield and so is not an iterator.
        /// </summary>
        public IEnumerator Start(InternalFinishLoad callback, Action<Exception> OnExeption)
        {
            throw new NotImplementedException();
        }
    }
}
