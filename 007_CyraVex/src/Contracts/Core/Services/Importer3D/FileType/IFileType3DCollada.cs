/*
 * Adds no members; it lets the Collada type resolve separately.
 */
namespace CyraVex.Contracts.Core.Services.Importer3D.FileType
{
    public interface IFileType3DCollada : IFileType3D
    {
    }
}
