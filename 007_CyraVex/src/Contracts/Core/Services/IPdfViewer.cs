/*
 * Exposes one method that takes a filename to open as a PDF.
 */
namespace CyraVex.Contracts.Core.Services
{
    public interface IPdfViewer
    {
        void OpenPdf(string filename);
    }
}
