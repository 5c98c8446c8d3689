using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    /// <summary>
    /// Loads the native libraries the managed SQL Server types need (SqlServerTypes\x86 or \x64 beside the program).
    /// </summary>
    public static class NativeLibrariesHelper
    {
        /// <summary>
        /// Loads msvcr120.dll and SqlServerSpatial140.dll of the process architecture from
        /// <paramref name="rootApplicationPath"/>\SqlServerTypes; nothing is loaded where they are missing
        /// (as on Linux).
        /// </summary>
        public static void LoadNativeSqlServerTypesAssemblies(string rootApplicationPath)
        {
            var folder = Path.Combine(rootApplicationPath ?? string.Empty, "SqlServerTypes", Environment.Is64BitProcess ? "x64" : "x86");
            LoadNativeAssembly(folder, "msvcr120.dll");
            LoadNativeAssembly(folder, "SqlServerSpatial140.dll");
        }

        private static void LoadNativeAssembly(string folder, string fileName)
        {
            var path = Path.Combine(folder, fileName);
            if (File.Exists(path) && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                LoadLibrary(path);
            }
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string fileName);
    }
}
