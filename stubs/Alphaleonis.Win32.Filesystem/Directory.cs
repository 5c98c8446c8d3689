// Stand-in for Alphaleonis.Win32.Filesystem.Directory (AlphaFS): hands each call on to System.IO.Directory.
using System.IO;

namespace Alphaleonis.Win32.Filesystem
{
    /// <summary>
    /// Paths reach System.IO unchanged, without AlphaFS's long-path support.
    /// </summary>
    public static class Directory
    {
        public static bool Exists(string path) => System.IO.Directory.Exists(path);

        public static string GetCurrentDirectory() => System.IO.Directory.GetCurrentDirectory();

        public static DirectoryInfo CreateDirectory(string path) => System.IO.Directory.CreateDirectory(path);

        public static string[] GetFiles(string path) => System.IO.Directory.GetFiles(path);

        public static string[] GetDirectories(string path) => System.IO.Directory.GetDirectories(path);

        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption) => System.IO.Directory.GetFiles(path, searchPattern, searchOption);
    }
}
