// Stand-in for Alphaleonis.Win32.Filesystem.Path (AlphaFS): hands each call on to System.IO.Path.
namespace Alphaleonis.Win32.Filesystem
{
    public static class Path
    {
        public static string ChangeExtension(string path, string extension) => System.IO.Path.ChangeExtension(path, extension);

        public static string Combine(params string[] paths) => System.IO.Path.Combine(paths);

        public static string GetDirectoryName(string path) => System.IO.Path.GetDirectoryName(path);

        public static string GetExtension(string path) => System.IO.Path.GetExtension(path);

        public static string GetFileName(string path) => System.IO.Path.GetFileName(path);

        public static string GetFileNameWithoutExtension(string path) => System.IO.Path.GetFileNameWithoutExtension(path);

        public static string GetFullPath(string path) => System.IO.Path.GetFullPath(path);

        public static string GetTempFileName() => System.IO.Path.GetTempFileName();

        public static char[] GetInvalidFileNameChars() => System.IO.Path.GetInvalidFileNameChars();
    }
}
