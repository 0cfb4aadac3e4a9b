// TriLib replacement: not the TriLib library. File helpers and the progress callback type.
using System.IO;

namespace TriLib
{
    public static class FileUtils
    {
        /// <summary>
        /// Lower case, with the dot: ".obj".
        /// </summary>
        public static string GetFileExtension(string filename) => Path.GetExtension(filename).ToLowerInvariant();

        public static string GetFileDirectory(string filename) => Path.GetDirectoryName(filename);

        public static byte[] LoadFileData(string filename) => File.ReadAllBytes(filename);
    }

    public static class AssimpInterop
    {
        public delegate void ProgressCallback(float progress);
    }
}
