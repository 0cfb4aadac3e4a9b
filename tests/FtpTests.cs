/*
 * Runs the FTP client against a real local server, which the constructor starts on the served
 * temporary folder and Dispose stops. Client calls answer through callbacks, and Await turns them
 * into blocking calls by playing frames. The tests check uploaded content, the thread and range of
 * progress reports, repeated folder creation, a failing upload and a refused login.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using CyraVex.Assets.Scripts.Core.Services;
using CyraVex.Assets.Scripts.Core.Services.FTP;
using Xunit;

namespace CyraVex.Tests
{
    /// <summary>
    /// Each test starts a pyftpdlib server on 127.0.0.1:21 serving a temporary folder.
    /// </summary>
    public class FtpTests : SceneTest
    {
        private readonly string _served = Directory.CreateTempSubdirectory().FullName;
        private readonly string _local = Directory.CreateTempSubdirectory().FullName;
        private readonly Process _server;
        private readonly IFtpClient _client = StartContainer().GetInstance<IFtpClient>();
        private readonly FTPConnectionData _data = new FTPConnectionData { Url = "ftp://127.0.0.1/", DataDir = "data", Name = "user", PassWord = "secret" };

        public FtpTests()
        {
            _server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                new[] { "-m", "pyftpdlib", "-i", "127.0.0.1", "-p", "21", "-w", "-u", "user", "-P", "secret", "-d", _served }) { RedirectStandardError = true });
            // Standard error is redirected and read asynchronously with no handler attached, so
            // its lines are dropped rather than filling the pipe and stalling the server.
            _server.BeginErrorReadLine();
            // Polls the port every 100 ms. Once tries reaches 300, the exception filter stops
            // catching, so after about 30 seconds the SocketException escapes and the test fails
            // in its constructor.
            for (var tries = 0; ; tries++)
            {
                try
                {
                    using var probe = new TcpClient("127.0.0.1", 21);
                    return;
                }
                catch (SocketException) when (tries < 300)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            _server.Kill();
            _server.WaitForExit();
            Directory.Delete(_served, true);
            Directory.Delete(_local, true);
        }

        private string LocalFile(string name)
        {
            var path = Path.Combine(_local, name);
            File.WriteAllText(path, "content of " + name);
            return path;
        }

        /// <summary>
        /// Hands call a callback that stores the result and sets done, then plays frames until done
        /// is true. For example, Await&lt;bool&gt;(done =&gt; _client.Connect(_data, done)) returns
        /// what Connect reported. PlayUntil gives up after 20000 frames.
        /// </summary>
        private static T Await<T>(Action<Action<T>> call)
        {
            var done = false;
            T result = default;
            call(r => (result, done) = (r, true));
            PlayUntil(() => done);
            return result;
        }

        [Fact]
        public void UploadsLandInDataDirWithProgressOnTheFrameThread()
        {
            Directory.CreateDirectory(Path.Combine(_served, "data"));
            var progress = new List<(float Value, int Thread)>();

            Assert.True(Await<bool>(done => _client.Connect(_data, done)));
            Assert.True(Await<bool>(done => _client.UploadFileAsync(_data, LocalFile("one.txt"),
                p => progress.Add((p, Environment.CurrentManagedThreadId)), done)));
            Assert.True(Await<bool>(done => _client.UploadFilesAsync(_data, new[] { LocalFile("two.txt"), LocalFile("three.txt") }, p => { }, done)));
            Assert.True(Await<bool>(_client.Disconnect));

            foreach (var name in new[] { "one.txt", "two.txt", "three.txt" })
                Assert.Equal("content of " + name, File.ReadAllText(Path.Combine(_served, "data", name)));
            Assert.NotEmpty(progress);
            // Every progress report must arrive on the thread running the test, which is the
            // thread that plays the frames.
            Assert.All(progress, p => Assert.Equal(Environment.CurrentManagedThreadId, p.Thread));
            Assert.All(progress, p => Assert.InRange(p.Value, 0f, 1f));
        }

        [Fact]
        public void FoldersAreMadeOnceAndFailuresReportFalse()
        {
            Assert.True(Await<bool>(done => _client.MakeFTPDir(_data, "made", done, p => { })));
            Assert.True(Directory.Exists(Path.Combine(_served, "made")));
            Assert.True(Await<bool>(done => _client.MakeFTPDir(_data, "made", done, p => { })));

            // No data folder was created on the server in this test, and this upload is expected
            // to report false.
            Assert.False(Await<bool>(done => _client.UploadFilesAsync(_data, new[] { LocalFile("lost.txt") }, p => { }, done)));

            _data.PassWord = "wrong";
            // xUnit builds a new test class instance for each test, so the changed password
            // affects only this test. A client from a fresh container then tries the login.
            var other = StartContainer().GetInstance<IFtpClient>();
            Assert.False(Await<bool>(done => other.Connect(_data, done)));
        }
    }
}
