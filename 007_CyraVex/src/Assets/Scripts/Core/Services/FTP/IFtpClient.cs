/*
 * Declares a callback-based contract for sending files to a server described by
 * IFTPConnectionData, where every member returns void and reports its outcome through
 * Action<bool>.
 */
namespace CyraVex.Assets.Scripts.Core.Services.FTP
{
    using System;
    using System.Collections.Generic;

    public interface IFtpClient
    {
        void UploadFileAsync(IFTPConnectionData data, string file, Action<float> progressChanged, Action<bool> uploadComplete);

        void UploadFilesAsync(
            IFTPConnectionData data,
            IList<string> file,
            Action<float> progressChanged,
            Action<bool> uploadComplete);

        /// <summary>
        /// The callback order here differs from the upload methods: the completion callback comes
        /// before the progress callback.
        /// </summary>
        void MakeFTPDir(IFTPConnectionData data, string pathToCreate, Action<bool> fileCreationComplete, Action<float> progressChanged);

        void Disconnect(Action<bool> onDisconnected);

        void Connect(IFTPConnectionData data, Action<bool> done);
    }
}
