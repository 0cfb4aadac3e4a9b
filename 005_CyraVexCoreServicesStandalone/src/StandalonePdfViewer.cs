using CyraVex.Contracts.Core.Services;
using System.Diagnostics;

namespace CyraVex.Core.Services.Standalone
{
    public class StandalonePdfViewer : IPdfViewer
    {
        /// <summary>
        /// Process.Start through the shell relies on its file association, so the system's default
        /// PDF viewer opens it.
        /// </summary>
        public void OpenPdf(string filename) => Process.Start(new ProcessStartInfo(filename) { UseShellExecute = true });
    }
}
