/*
 * Defines the callback-based FTP contract that FtpClientFluent depends on. Every operation returns
 * nothing and reports its outcome only through the delegates it is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using CyraVex.Assets.Scripts.Core.Services;

namespace CyraVex.Assets.Scripts.Core.Services.FTP.Fluent
{
	public interface IFluentThreadSaveEngine
	{
		string Host { get; set; }
		NetworkCredential Credentials { get; set; }
		bool IsConnected { get; }
		void ConnectAsync(Action<bool> callbac);
		void DisconnectAsync(Action<bool> callback);
		void CreateDirectoryAsync(string path, Action<bool> callback);
		void DirectoryExistsAsync(string path, OnDirExistsReturns callback);
		void UploadFileAsync(string localPath, string remoteDir, Action<bool> success, Action<float> progress);
		void UploadFilesAsync(IEnumerable<string> localPath, string remoteDir, Action<bool> success, Action<float> progress);
	}

    /// <summary>
    /// Keeps call success separate from the answer, so a failed check can be told apart from a
    /// directory that is missing.
    /// </summary>
    public delegate void OnDirExistsReturns(bool ftpCallSucces, bool exists);

    public delegate void OnWriteStreamReturns(bool ftpCallSucces, Stream stream);
}
