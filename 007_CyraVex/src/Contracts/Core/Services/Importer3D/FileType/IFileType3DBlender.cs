/*
 * Adds no members; it lets the Blender type resolve separately.
 */
namespace CyraVex.Contracts.Core.Services.Importer3D.FileType
{
    public interface IFileType3DBlender : IFileType3D
    {
    }
}
