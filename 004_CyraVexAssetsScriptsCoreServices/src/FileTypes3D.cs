/*
 * Describes each 3D model format the importer accepts by a list of file extensions. The subclasses
 * differ only in the one extension each passes to the base constructor. IsFileType matches a path
 * or a bare extension against that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyraVex.Contracts.Core.Services.Importer3D.FileType;

namespace CyraVex.Assets.Scripts.Core.Services
{
    public abstract class FileType3D : IFileType3D
    {
        protected FileType3D(params string[] validExtensions)
        {
            ValidExtensions = validExtensions;
        }

        public IEnumerable<string> ValidExtensions { get; }

        /// <summary>
        /// Takes a full path or a bare extension, with or without its dot, in any case.
        /// </summary>
        public bool IsFileType(string filePathOrExtension)
        {
            var extension = Path.GetExtension(filePathOrExtension);
            // For "model.FBX", GetExtension gives ".FBX". For a bare "obj" it gives an empty
            // string, so the whole input is used instead. TrimStart then drops any leading dots
            // and exactly one is put back, so "obj", ".obj" and "..obj" all become ".obj", which
            // matches ignoring case.
            if (extension.Length == 0)
                extension = filePathOrExtension;
            return ValidExtensions.Contains("." + extension.TrimStart('.'), StringComparer.OrdinalIgnoreCase);
        }
    }

    public class FileType3DFBX : FileType3D, IFileType3DFBX
    {
        public FileType3DFBX() : base(".fbx")
        {
        }
    }

    public class FileType3DCollada : FileType3D, IFileType3DCollada
    {
        public FileType3DCollada() : base(".dae")
        {
        }
    }

    public class FileType3DBlender : FileType3D, IFileType3DBlender
    {
        public FileType3DBlender() : base(".blend")
        {
        }
    }

    public class FileType3DOBJ : FileType3D, IFileType3DOBJ
    {
        public FileType3DOBJ() : base(".obj")
        {
        }
    }
}
