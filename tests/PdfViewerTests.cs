using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using CyraVex.Contracts.Core.Services;
using Xunit;

namespace CyraVex.Tests
{
    /// <summary>
    /// Makes the stand-in in stubs/PdfViewer the desktop's default PDF viewer for this test's run.
    /// </summary>
    public class PdfViewerTests : SceneTest
    {
        private readonly string _home = Directory.CreateTempSubdirectory().FullName;
        private readonly Dictionary<string, string> _saved = new Dictionary<string, string>();

        private void Set(string name, string value)
        {
            // The old value is kept for Dispose. A variable that was unset is saved as null, and
            // setting null later removes it.
            _saved[name] = Environment.GetEnvironmentVariable(name);
            Environment.SetEnvironmentVariable(name, value);
        }

        private static string StandIn([CallerFilePath] string test = null) =>
            Path.Combine(Path.GetDirectoryName(test), "..", "stubs", "PdfViewer");

        public override void Dispose()
        {
            base.Dispose();
            foreach (var variable in _saved)
                Environment.SetEnvironmentVariable(variable.Key, variable.Value);
            Directory.Delete(_home, true);
        }

        [Fact]
        public void OpenPdfHandsTheFileToTheDefaultViewer()
        {
            Directory.CreateDirectory(Path.Combine(_home, "applications"));
            File.Copy(Path.Combine(StandIn(), "cyravex-pdf-viewer.desktop"), Path.Combine(_home, "applications", "cyravex-pdf-viewer.desktop"));
            File.WriteAllText(Path.Combine(_home, "mimeapps.list"), "[Default Applications]\napplication/pdf=cyravex-pdf-viewer.desktop\n");
            var pdf = Path.Combine(_home, "manual.pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n%%EOF\n");
            var record = Path.Combine(_home, "opened");
            Set("XDG_DATA_HOME", _home);
            Set("XDG_CONFIG_HOME", _home);
            Set("DISPLAY", ":0");
            Set("PATH", StandIn() + ":" + Environment.GetEnvironmentVariable("PATH"));
            Set("CYRAVEX_PDF_VIEWER_RECORD", record);

            StartContainer().GetInstance<IPdfViewer>().OpenPdf(pdf);

            // Waits up to 600 tries of 100 ms, about a minute, until the record exists and ends
            // with a newline, so a half-written line is never compared.
            for (var tries = 0; !File.Exists(record) || !File.ReadAllText(record).EndsWith('\n'); tries++)
            {
                Assert.True(tries < 600, "the viewer was not started");
                Thread.Sleep(100);
            }
            Assert.Equal(pdf + "\n", File.ReadAllText(record));
        }
    }
}
