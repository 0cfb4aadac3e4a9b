/*
 * Adds no members; it lets the OBJ type resolve separately.
 */
namespace CyraVex.Contracts.Core.Services.Importer3D.FileType
{
    public interface IFileType3DOBJ : IFileType3D
    {
    }
}
