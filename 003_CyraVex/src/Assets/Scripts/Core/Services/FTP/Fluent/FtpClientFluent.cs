/*
 * Turns connection data into FTP paths and runs each operation through the shared engine. If the
 * engine is not connected, the operation first connects using the URL host and credentials, then
 * continues in the connect callback. All outcomes return through the caller's callbacks.
 */
using CyraVex.Assets.Scripts.Core.Services;
using CyraVex.Assets.Scripts.Core.Services.FTP;
using System;
using System.Collections.Generic;
using System.IO;

namespace CyraVex.Assets.Scripts.Core.Services.FTP.Fluent
{
	public class FtpClientFluent : IFtpClient
	{
		private readonly IFluentThreadSaveEngine _engine;
		private readonly IThreadDispatcher _dispatcher;

		public FtpClientFluent(IFluentThreadSaveEngine engine, IThreadDispatcher dispatcher)
		{
			_engine = engine;
			_dispatcher = dispatcher;
		}

		public void UploadFileAsync(IFTPConnectionData data, string file, Action<float> progressChanged, Action<bool> uploadComplete)
		{            
			var fileName = Path.GetFileName(file);
			// The remote directory is the URL's path plus DataDir; a URL path of /base with
			// DataDir data gives /base/data.
			var dir = $"{new Uri(data.Url).LocalPath}/{data.DataDir}";
			
			Action<bool> WhenConnected = b => _engine.UploadFileAsync(file, $"{dir}/{fileName}", uploadComplete, progressChanged);

			if (!_engine.IsConnected)
				Connect(data, WhenConnected);
			else
				WhenConnected(true);
		}

		public void UploadFilesAsync(IFTPConnectionData data, IList<string> files, Action<float> progressChanged, Action<bool> uploadComplete)
		{
			Action<bool> WhenConnected = (b) =>
			 {
				 var dir = $"{new Uri(data.Url).LocalPath}/{data.DataDir}";
				 _engine.UploadFilesAsync(files, dir, uploadComplete, progressChanged);
			 };

			if (!_engine.IsConnected)
				Connect(data, WhenConnected);
			else
				WhenConnected(true);
		}

		public void MakeFTPDir(IFTPConnectionData data, string pathToCreate, Action<bool> dirCreationComplete, Action<float> progressChanged)
		{
			Action<bool> WhenConnected = b =>
			{
				var directoryPath = $"{new Uri(data.Url).LocalPath}/{pathToCreate}";

				// The existence flag is false both when the directory is missing and when the
				// check itself failed, so either case leads to a create attempt. An existing
				// directory reports true without creating anything.
				_engine.DirectoryExistsAsync(directoryPath, (s, re) => 
				{
					if (!re)
					{
						_engine.CreateDirectoryAsync(directoryPath, (rr) =>
						{
							dirCreationComplete.Invoke(rr);
						});
					}
					else
						dirCreationComplete.Invoke(true);
				});
			};

			if (!_engine.IsConnected)
				Connect(data, WhenConnected);
			else
				WhenConnected(true);
		}

		public void Connect(IFTPConnectionData data, Action<bool> done)
		{			
			// Host and Credentials are set on the engine before ConnectAsync, because the
			// connection uses whatever values the engine holds at that point.
			var url = new Uri(data.Url);
			_engine.Host = url.Host;
			_engine.Credentials = new System.Net.NetworkCredential(data.Name, data.PassWord);
			_engine.ConnectAsync(result => done(result));
		}

		public void Disconnect(Action<bool> onDisconnected)
		{
			_engine.DisconnectAsync(result => onDisconnected(result));
		}
	}
}
