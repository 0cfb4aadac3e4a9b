/*
 * Wraps a FluentFTP client so callers get plain callbacks instead of tasks. Each public operation
 * starts the client's task, then runs a coroutine through the coroutine starter that checks the
 * task once per frame. When the task ends, or after a 60-second limit, the coroutine reports a
 * single success flag. Some operations add their own result checks on top of that flag. Upload
 * progress goes through a nested IProgress adapter, which passes it to the thread dispatcher.
 */
using FluentFTP;
using CyraVex.Assets.Scripts.Core.Services;
using CyraVex.Contracts.Core.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace CyraVex.Assets.Scripts.Core.Services.FTP.Fluent
{
	public class FluentThreadSaveEngine : IFluentThreadSaveEngine
	{
		private readonly IThreadDispatcher _dispatcher;
		private readonly FluentFTP.IFtpClient _fluent;
		private readonly ICoroutineStarter _starter;

		public FluentThreadSaveEngine(FluentFTP.IFtpClient implementation, ICoroutineStarter starter, IThreadDispatcher dispatcher)
		{
			_dispatcher = dispatcher;

			_fluent = implementation;
			_starter = starter;
		}

		public string Host { get => _fluent.Host; set => _fluent.Host = value; }
		public NetworkCredential Credentials { get => _fluent.Credentials; set => _fluent.Credentials = value; }
		public bool IsConnected => _fluent.IsConnected;

		/// <summary>
		/// Success needs the task completed with no exception and within the time limit. A faulted
		/// task counts as completed, so the Exception check is what turns a fault into false.
		/// </summary>
		private IEnumerator WaitCoroutine(Task task, Action<bool> OnFinsh)
		{
			var timeOut = 60;
			var start = Time.fixedTime;
			var timeoutReached = false;
			// Checked before the loop so a task that has already finished reports without waiting
			// a frame.
			var finished = task.IsCanceled || task.IsCompleted || task.IsFaulted;

			while (!finished && !timeoutReached)
			{
				finished = task.IsCanceled || task.IsCompleted || task.IsFaulted;
				yield return null;
				// Time is measured in Time.fixedTime seconds: starting at 10.0, the flag sets once
				// fixedTime passes 70.0, and the callback gets false.
				if (Time.fixedTime - start > timeOut)
				{
					timeoutReached = true;
				}
			}

			OnFinsh(task.IsCompleted && task.Exception == null && !timeoutReached);
		}

		public void DisconnectAsync(Action<bool> callback)
		{
			var result = _fluent.DisconnectAsync();
			_starter.StartCoroutine(WaitCoroutine(result, callback));
		}

		public void ConnectAsync(Action<bool> callback)
		{
			var result = _fluent.ConnectAsync();
			_starter.StartCoroutine(WaitCoroutine(result, callback));
		}

		public void CreateDirectoryAsync(string path, Action<bool> callback)
		{
			var result = _fluent.CreateDirectoryAsync(path, false);
			_starter.StartCoroutine(WaitCoroutine(result, callback));
		}

		public void DirectoryExistsAsync(string path, OnDirExistsReturns callback)
		{
			var result = _fluent.DirectoryExistsAsync(path);
			// The && short-circuits, so Result is read only when the task ended cleanly; a failed
			// call reports (false, false).
			_starter.StartCoroutine(WaitCoroutine(result, (b) => callback(b, b && result.Result)));
		}

		public void UploadFileAsync(string localPath, string remoteDir, Action<bool> successA, Action<float> progress)
		{
			// FtpRemoteExists.Skip leaves an existing remote file alone, and the Skipped status
			// that comes back reports false.
			var result = _fluent.UploadFileAsync(localPath, remoteDir, FtpRemoteExists.Skip, false, FtpVerify.None, new FtpProgress(progress, _dispatcher));
			_starter.StartCoroutine(WaitCoroutine(result, (success) => { successA(success && result.Result == FtpStatus.Success); }));
		}

		public void UploadFilesAsync(IEnumerable<string> localPath, string remoteDir, Action<bool> successA, Action<float> progress)
		{
			var result = _fluent.UploadFilesAsync(localPath, remoteDir, FtpRemoteExists.Skip, false, FtpVerify.None, FtpError.None, CancellationToken.None, new FtpProgress(progress, _dispatcher));
			// The returned count must equal the number of paths given: 3 paths with 2 counted
			// reports false.
			_starter.StartCoroutine(WaitCoroutine(result, (success) => { successA(success && result.Result == localPath.Count()); }));
		}

		private class FtpProgress : IProgress<FluentFTP.FtpProgress>
		{
			private readonly IThreadDispatcher _dispatcher;
			private readonly Action<float> _callback;

			public FtpProgress(Action<float> callback, IThreadDispatcher dispatcher)
			{
				_dispatcher = dispatcher;
				_callback = callback;
			}

			/// <summary>
			/// Progress arrives as a percentage and is scaled to 0–1 (45 becomes 0.45). The
			/// callback goes through the dispatcher rather than running on the reporting thread.
			/// </summary>
			public void Report(FluentFTP.FtpProgress value)
			{				
				_dispatcher.InMainThread(() => _callback(Convert.ToSingle(value.Progress / 100.0f)));
			}
		}
	}
}
