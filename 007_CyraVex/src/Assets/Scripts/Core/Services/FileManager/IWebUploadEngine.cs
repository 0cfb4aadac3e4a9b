namespace CyraVex.Assets.Scripts.Core.Services.FileManager
{
    using System;

    /// <summary>
    /// Uploads files to a web server and opens addresses.
    /// </summary>
    public interface IWebUploadEngine
    {
        /// <summary>
        /// Callback return name of file in server if exist.
        /// </summary>
        void UploadFile(string fileName, Action<string> callbackWithServerFileName);

        /// <summary>
        /// Callback return name of file in server if exist.
        /// </summary>
        void UploadFilePath(string fileName, string path, Action<string> callbackWithServerFileName);

        /// <summary>
        /// Opens the given address outside the app.
        /// </summary>
        void OpenUrl(string url);
    }
}
