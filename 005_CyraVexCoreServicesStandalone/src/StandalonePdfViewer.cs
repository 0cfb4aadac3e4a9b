using CyraVex.Contracts.Core.Services;
using System.Diagnostics;

namespace CyraVex.Core.Services.Standalone
{
    public class StandalonePdfViewer : IPdfViewer
    {
        /// <summary>
        /// Process.Start with a bare filename relies on shell association, so the system's default
        /// PDF viewer opens it.
        /// </summary>
        public void OpenPdf(string filename) => Process.Start(filename);
    }
}
