using System.Collections.Generic;

namespace CyraVex.Contracts.Core.Services.Importer3D.FileType
{
    /// <summary>
    /// Define supported 3D file types.
    /// </summary>
    public interface IFileType3D
    {
        /// <summary>
        /// Extensions matched by this type.
        /// </summary>
        IEnumerable<string> ValidExtensions { get; }

        /// <summary>
        /// Accepts either a full path or a bare extension.
        /// </summary>
        bool IsFileType(string filePathOrExtension);
    }
}
