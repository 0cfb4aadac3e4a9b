/*
 * Reports the desktop and home folder paths by asking the operating system for its special
 * folders.
 */
using CyraVex.Contracts.Core.Services;
using System;

namespace CyraVex.Core.Services.Standalone
{
    public class StandaloneDefaultFileManageFolderService : IDefaultFileManageFolderService
    {
        public string DesktopFolder => Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        /// <summary>
        /// On Windows, Personal resolves to the user's Documents folder rather than the profile
        /// root.
        /// </summary>
        public string HomeFolder => Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    }
}
