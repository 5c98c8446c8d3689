/*
 * Gathers file reads and writes, existence checks, directory and file listings, the open, save and
 * folder dialogs, and lookups of the default browser and associated applications in one interface.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    /// <summary>
    /// Files, folders and the file dialogs.
    /// </summary>
    public interface IFileSystemService
    {
        string CleanFileName(string fileName, string replacement = "");

        string GetValidPath(string path, string fallbackValue);

        string[] ExecuteOpenMultipleFilesDialog(OpenFileDialogOptions openFileDialogOptions);

        string ExecuteOpenFileDialog(OpenFileDialogOptions openFileDialogOptions);

        Stream OpenWrite(string path);

        Stream OpenRead(string path);

        bool FileExists(string path);

        /// <summary>
        /// Unlike File.Delete, which returns nothing, this returns a bool.
        /// </summary>
        bool FileDelete(string path);

        bool DirectoryExists(string path);

        /// <summary>
        /// The folder dialog starts at My Computer unless another special folder is given, and
        /// initialPath may be null.
        /// </summary>
        string BrowseDirectoryDialog(Environment.SpecialFolder rootFolder = Environment.SpecialFolder.MyComputer, string initialPath = null);

        /// <summary>
        /// This overload also returns, through its out parameter, the filter the user chose; the
        /// other overload returns only the path.
        /// </summary>
        string ExecuteFileSaveDialog(SaveFileDialogOptions saveFileDialogOptions, out FileExtensionFilter selectedFilter);

        void WriteAllLines(string path, IEnumerable<string> lines, System.Text.Encoding encoding);

        void OpenInBrowser(string url);

        string ExecuteFileSaveDialog(SaveFileDialogOptions saveFileDialogOptions);

        string GetDefaultWebBrowserExePath();

        string GetDefaultAssociatedApplicationPath(string extension);

        string ResolveApplicationRelativePath(string relative);

        string[] GetFiles(string path, string searchPattern, SearchOption searchOption);

        void WriteAllBytes(string path, byte[] data);

        string[] GetDirectories(string path);

        string ReadAllText(string path);

        byte[] ReadAllBytes(string path);
    }
}
