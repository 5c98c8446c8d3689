// Stand-in for Alphaleonis.Win32.Filesystem.File (AlphaFS): hands each call on to System.IO.File.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Alphaleonis.Win32.Filesystem
{
    /// <summary>
    /// Every call goes to System.IO as is, so AlphaFS's long-path handling is absent here.
    /// </summary>
    public static class File
    {
        public static bool Exists(string path) => System.IO.File.Exists(path);

        public static void Delete(string path) => System.IO.File.Delete(path);

        /// <summary>Deletes the file; with <paramref name="ignoreReadOnly"/> a read-only file is deleted too.</summary>
        public static void Delete(string path, bool ignoreReadOnly)
        {
            if (ignoreReadOnly && System.IO.File.Exists(path))
            {
                System.IO.File.SetAttributes(path, FileAttributes.Normal);
            }

            System.IO.File.Delete(path);
        }

        public static void WriteAllText(string path, string contents) => System.IO.File.WriteAllText(path, contents);

        public static FileStream Open(string path, FileMode mode, FileAccess access, FileShare share) => System.IO.File.Open(path, mode, access, share);

        public static FileStream Open(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize) => new FileStream(path, mode, access, share, bufferSize);

        public static FileStream OpenRead(string path) => System.IO.File.OpenRead(path);

        public static byte[] ReadAllBytes(string path) => System.IO.File.ReadAllBytes(path);

        public static string ReadAllText(string path) => System.IO.File.ReadAllText(path);

        public static void WriteAllBytes(string path, byte[] bytes) => System.IO.File.WriteAllBytes(path, bytes);

        public static void WriteAllLines(string path, IEnumerable<string> contents, Encoding encoding) => System.IO.File.WriteAllLines(path, contents, encoding);
    }
}
