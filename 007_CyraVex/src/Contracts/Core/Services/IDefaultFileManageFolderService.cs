/*
 * Exposes two read-only folder path strings, one for the desktop and one for home.
 */
namespace CyraVex.Contracts.Core.Services
{
    public interface IDefaultFileManageFolderService
    {
        string DesktopFolder { get; }

        string HomeFolder { get; }
    }
}
