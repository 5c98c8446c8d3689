namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Windows;
   using Alphaleonis.Win32.Filesystem;
   using Infrastructure.Extensions;
   using Microsoft.Win32;
   using Ookii.Dialogs.Wpf;
   using Vanara.PInvoke;
   using File = Alphaleonis.Win32.Filesystem.File;
   using Path = Alphaleonis.Win32.Filesystem.Path;
   using SearchOption = System.IO.SearchOption;
   using FileMode = System.IO.FileMode;
   using FileAccess = System.IO.FileAccess;
   using FileShare = System.IO.FileShare;
   using Stream = System.IO.Stream;
   using PathTooLongException = System.IO.PathTooLongException;

   /// <summary>
   /// FileSystemService
   /// </summary>
   public sealed class FileSystemService : IFileSystemService
   {
      /// <summary>
      /// Cleans the name of the file.
      /// </summary>
      /// <param name="fileName">Name of the file.</param>
      /// <param name="replacement"></param>
      /// <returns>System.String.</returns>
      public string CleanFileName(string fileName, string replacement = "")
      {
         // Null, empty and whitespace-only names are returned unchanged.
         if (string.IsNullOrWhiteSpace(fileName))
         {
            return fileName;
         }

         foreach (var c in Path.GetInvalidFileNameChars())
         {
            // Each invalid character is replaced by the replacement string. For example, "a:b"
            // with "_" becomes "a_b". The default empty replacement simply removes the characters.
            fileName = fileName.Replace(c.ToString(), replacement);
         }

         return fileName;
      }

      /// <summary>
      /// Tries to coerce a path string to an actual directory path.
      /// </summary>
      /// <param name="path">Path string, perhaps to a file.</param>
      /// <param name="fallbackValue">Fallback path.</param>
      /// <returns></returns>
      public string GetValidPath(string path, string fallbackValue)
      {
         // Walks up the parent chain until an existing directory is found. For "C:\a\b\file.txt"
         // where only "C:\a" exists, the result is "C:\a". Path.GetDirectoryName returns null at a
         // root, and null also ends the loop.
         while (!string.IsNullOrWhiteSpace(path) && !Directory.Exists(path))
         {
            var tempPath = Path.GetDirectoryName(path);
            // Stops when the parent equals the current path, so the loop cannot spin without
            // progress.
            if (string.Equals(path, tempPath))
            {
               break;
            }

            path = tempPath;
         }

         // Null, whitespace or a chain with no existing directory all yield the fallback value.
         return !string.IsNullOrWhiteSpace(path) && Directory.Exists(path) ? path : fallbackValue;
      }

      /// <summary>
      /// Executes the open multiple files dialog.
      /// </summary>
      /// <param name="openFileDialogOptions"> The open file dialog options. </param>
      /// <returns> System.String. </returns>
      /// <exception cref="ArgumentNullException"><paramref name="openFileDialogOptions" /> is <c>null</c></exception>
      public string[] ExecuteOpenMultipleFilesDialog(OpenFileDialogOptions openFileDialogOptions)
      {
         if (openFileDialogOptions == null)
         {
            throw new ArgumentNullException(nameof(openFileDialogOptions));
         }

         var dlg = PrepareOpenFileDialogFromOptions(openFileDialogOptions, true);
         // An owner that is not a WPF Window is ignored in favour of the active or main window.
         var owner = openFileDialogOptions.Owner as Window ?? GetOwnerWindow();
         if (dlg.ShowDialog(owner) == true)
         {
            // Returns null on cancel, never an empty array.
            return dlg.FileNames;
         }

         return null;
      }

      /// <summary>
      /// Executes the open file dialog.
      /// </summary>
      /// <param name="openFileDialogOptions"> The open file dialog options. </param>
      /// <returns> System.String. </returns>
      /// <exception cref="ArgumentNullException"><paramref name="openFileDialogOptions" /> is <c>null</c></exception>
      public string ExecuteOpenFileDialog(OpenFileDialogOptions openFileDialogOptions)
      {
         if (openFileDialogOptions == null)
         {
            throw new ArgumentNullException(nameof(openFileDialogOptions));
         }

         var dlg = PrepareOpenFileDialogFromOptions(openFileDialogOptions);
         var owner = openFileDialogOptions.Owner as Window ?? GetOwnerWindow();
         if (dlg.ShowDialog(owner) == true)
         {
            return dlg.FileName;
         }

         return null;
      }

      /// <summary>
      /// Opens the stream for writing.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <returns>Stream.</returns>
      public Stream OpenWrite(string path)
      {
         // FileMode.Create truncates an existing file. FileShare.None keeps other handles out
         // until the stream is disposed.
         return File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
      }

      /// <summary>
      /// Opens the stream for reading.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <returns>Stream.</returns>
      public Stream OpenRead(string path)
      {
         // FileShare.Read lets other readers open the file at the same time. The buffer is 65536
         // bytes.
         return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read, 65536);
      }

      /// <summary>
      /// Checks if the file exists.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <returns>True if the file exists.</returns>
      public bool FileExists(string path)
      {
         // Any exception from the check, such as a malformed path, is reported as "does not
         // exist".
         try
         {
            return File.Exists(path);
         }
         catch (Exception)
         {
            return false;
         }
      }

      /// <summary>
      /// Deletes the file if it exists.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <returns>True if the file has been deleted.</returns>
      public bool FileDelete(string path)
      {
         if (FileExists(path))
         {
            // The second argument tells AlphaFS to delete the file even when it is read-only.
            File.Delete(path, true);
            return true;
         }

         return false;
      }

      /// <summary>
      /// Checks if the directory exists.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <returns>True if the directory exists.</returns>
      public bool DirectoryExists(string path)
      {
         // Any exception from the check is reported as "does not exist".
         try
         {
            return Directory.Exists(path);
         }
         catch (Exception)
         {
            return false;
         }
      }

      /// <summary>
      /// Prompts the user to select a folder directory using a nice dialog that looks like it belongs to Windows Vista/7/8.
      /// </summary>
      /// <param name="owner">The owner window for the dialog.</param>
      /// <param name="rootFolder">The root.</param>
      /// <param name="initialPath">Optional directory to start in.</param>
      /// <returns>The selected directory.</returns>
      public string BrowseDirectoryDialogAsFile(Window owner, Environment.SpecialFolder rootFolder = Environment.SpecialFolder.MyComputer, string initialPath = null)
      {
         var dlg = new VistaFolderBrowserDialog
         {
            RootFolder = rootFolder
         };
         // An initial path is applied only if it names an existing directory. Otherwise the dialog
         // starts at its own default.
         if (!string.IsNullOrWhiteSpace(initialPath) && DirectoryExists(initialPath))
         {
            dlg.SelectedPath = initialPath;
         }

         // Cancel returns an empty string here, not null as the file dialogs do.
         return dlg.ShowDialog(owner) == true ? dlg.SelectedPath : string.Empty;
      }

      /// <summary>
      /// Prompts the user to select a folder directory.
      /// </summary>
      /// <param name="rootFolder">The root.</param>
      /// <param name="initialPath">Optional directory to start in.</param>
      /// <returns>The selected directory.</returns>
      public string BrowseDirectoryDialog(Environment.SpecialFolder rootFolder = Environment.SpecialFolder.MyComputer, string initialPath = null)
      {
         var dlg = new System.Windows.Forms.FolderBrowserDialog
         {
            RootFolder = rootFolder
         };

         if (!string.IsNullOrWhiteSpace(initialPath) && DirectoryExists(initialPath))
         {
            dlg.SelectedPath = initialPath;
         }

         // Cancel returns an empty string. This dialog is shown without an owner window.
         return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dlg.SelectedPath : string.Empty;
      }

      /// <summary>
      /// Executes the file save dialog.
      /// </summary>
      /// <param name="saveFileDialogOptions">The save file dialog options.</param>
      /// <param name="selectedFilter">The selected filter.</param>
      /// <returns>System.String.</returns>
      /// <exception cref="System.ArgumentNullException">saveFileDialogOptions</exception>
      public string ExecuteFileSaveDialog(SaveFileDialogOptions saveFileDialogOptions, out FileExtensionFilter selectedFilter)
      {
         if (saveFileDialogOptions == null)
         {
            throw new ArgumentNullException(nameof(saveFileDialogOptions));
         }

         selectedFilter = null;
         var dlg = new SaveFileDialog
         {
            CheckPathExists = true,
            OverwritePrompt = true,
            DefaultExt = "." + saveFileDialogOptions.DefaultExtension,
            Filter = MyCreateFilter(saveFileDialogOptions.FileExtensionFilters),
            AddExtension = true,
            FilterIndex = saveFileDialogOptions.FilterIndex + 1
         };
         // A missing or invalid initial directory is skipped instead of being handed to the
         // dialog.
         if (DirectoryExists(saveFileDialogOptions.InitialDirectory))
         {
            dlg.InitialDirectory = saveFileDialogOptions.InitialDirectory;
         }

         if (!string.IsNullOrWhiteSpace(saveFileDialogOptions.InitialFileName))
         {
            dlg.FileName = saveFileDialogOptions.InitialFileName;
         }

         var owner = saveFileDialogOptions.Owner as Window ?? GetOwnerWindow();
         if (dlg.ShowDialog(owner) == true)
         {
            // ElementAtOrDefault gives null when the dialog reports an index outside the filter
            // list, and no extension is appended then.
            selectedFilter = saveFileDialogOptions.FileExtensionFilters.ElementAtOrDefault(dlg.FilterIndex - 1);
            var ret = dlg.FileName;
            // Appends the chosen filter's extension when the name lacks it. For example, "report"
            // with extension "abc" becomes "report.abc". The check ignores case, so "REPORT.ABC"
            // is left as is.
            if (selectedFilter != null && !string.IsNullOrWhiteSpace(ret) && !ret.EndsWith(selectedFilter.Extension, StringComparison.OrdinalIgnoreCase))
            {
               ret += "." + selectedFilter.Extension;
            }

            // An existing file at the final path is removed before returning, so the caller always
            // writes to a path with no file on it. The user already confirmed the overwrite
            // through OverwritePrompt.
            if (File.Exists(ret))
            {
               File.Delete(ret);
            }

            return ret;
         }

         return null;
      }

      /// <summary>
      /// Writes all lines.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <param name="lines">The lines.</param>
      /// <param name="encoding">The encoding.</param>
      public void WriteAllLines(string path, IEnumerable<string> lines, System.Text.Encoding encoding)
      {
         File.WriteAllLines(path, lines, encoding);
      }

      /// <summary>
      /// Opens the specified URL in the default web browser.
      /// </summary>
      /// <param name="url">The URL.</param>
      public void OpenInBrowser(string url)
      {
         WebBrowserHelper.OpenUrl(url);
      }

      /// <summary>
      /// Prompts the user with a save file dialog to select a file.
      /// </summary>
      /// <param name="saveFileDialogOptions">The save file dialog options.</param>
      /// <returns>System.String.</returns>
      /// <exception cref="System.ArgumentNullException">saveFileDialogOptions</exception>
      public string ExecuteFileSaveDialog(SaveFileDialogOptions saveFileDialogOptions)
      {
         if (saveFileDialogOptions == null)
         {
            throw new ArgumentNullException(nameof(saveFileDialogOptions));
         }

         var dlg = new SaveFileDialog
         {
            CheckPathExists = true,
            OverwritePrompt = true,
            DefaultExt = "." + saveFileDialogOptions.DefaultExtension,
            Filter = MyCreateFilter(saveFileDialogOptions.FileExtensionFilters),
            AddExtension = true,
            FilterIndex = saveFileDialogOptions.FilterIndex
         };
         if (DirectoryExists(saveFileDialogOptions.InitialDirectory))
         {
            dlg.InitialDirectory = saveFileDialogOptions.InitialDirectory;
         }
         if (!string.IsNullOrWhiteSpace(saveFileDialogOptions.InitialFileName))
         {
            dlg.FileName = saveFileDialogOptions.InitialFileName;
         }

         // The dialog is shown at most twice. If the initial directory or file name makes it
         // throw, it is shown once more with both cleared.
         try
         {
            string fileName;
            if (CheckDialog(dlg, out fileName))
            {
               return fileName;
            }
         }
         catch (PathTooLongException)
         {
            //...the SaveDialog fails when the initial path is too long, so let's start without it instead...
            dlg.InitialDirectory = string.Empty;
            dlg.FileName = string.Empty;
            string toFileName;
            CheckDialog(dlg, out toFileName);
            return toFileName;
         }
         catch (ArgumentException)
         {
            //...the SaveDialog fails when the initial path is invalid, so let's start without it instead...
            dlg.InitialDirectory = string.Empty;
            dlg.FileName = string.Empty;
            string toFileName;
            CheckDialog(dlg, out toFileName);
            return toFileName;
         }
         // Reached only when the first dialog was cancelled.
         return null;
      }

      /// <summary>
      /// Gets the default web browser EXE path.
      /// </summary>
      /// <returns>System.String.</returns>
      public string GetDefaultWebBrowserExePath()
      {
         return WebBrowserHelper.GetDefaultWebBrowserExePath();
      }

      /// <summary>
      /// Gets the path to the executable on this computer that handles files of the given extension type.
      /// </summary>
      /// <param name="extension">The extension.</param>
      /// <returns>System.String.</returns>
      public string GetDefaultAssociatedApplicationPath(string extension)
      {
         return NativeMethods.QueryAssociation(Vanara.PInvoke.ShlwApi.ASSOCSTR.ASSOCSTR_EXECUTABLE, extension);
      }

      /// <summary>
      /// Resolves an application relative relative path to an absolute path.
      /// </summary>
      /// <param name="relative">The relative.</param>
      /// <returns>System.String.</returns>
      public string ResolveApplicationRelativePath(string relative)
      {
         var appDir = ApplicationHelper.GetApplicationFileDirectoryPath();
         // Without an application directory, the relative path is returned unchanged.
         return string.IsNullOrWhiteSpace(appDir) ? relative : Path.Combine(appDir, relative);
      }

      /// <summary>
      /// Gets all the files in a directory that matches a given pattern.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <param name="searchPattern">The search pattern.</param>
      /// <param name="searchOption">The search option.</param>
      /// <returns>System.String[].</returns>
      public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
      {
         return Directory.GetFiles(path, searchPattern, searchOption);
      }

      /// <summary>
      /// Writes all bytes to a file.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <param name="data">The data.</param>
      public void WriteAllBytes(string path, byte[] data)
      {
         File.WriteAllBytes(path, data);
      }

      /// <summary>
      /// Returns all the directories in the given directory.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <returns>System.String[].</returns>
      public string[] GetDirectories(string path)
      {
         return Directory.GetDirectories(path);
      }

      /// <summary>
      /// Reads the contents of a file and returns it as a string. It does not add a byte order mark.
      /// </summary>
      /// <param name="path">The path to read from.</param>
      /// <returns>The data that was read.</returns>
      public string ReadAllText(string path)
      {
         return File.ReadAllText(path);
      }

      /// <summary>
      /// Reads the contents of a file and returns it as a byte array.
      /// </summary>
      /// <param name="path">The path to read from.</param>
      /// <returns>The data that was read.</returns>
      public byte[] ReadAllBytes(string path)
      {
         return File.ReadAllBytes(path);
      }

      /// <summary>
      /// Creates the filter.
      /// </summary>
      /// <param name="fileExtensionFilters">File extension filters.</param>
      /// <returns>System.String.</returns>
      private static string MyCreateFilter(IEnumerable<FileExtensionFilter> fileExtensionFilters)
      {
         // Avoids a second enumeration when the caller already passes an array.
         var withArray = fileExtensionFilters as FileExtensionFilter[] ?? fileExtensionFilters.ToArray();
         // No filters gives a null Filter, which lets the dialog show all files. Several filters
         // are joined with "|", which is the separator the dialog expects between entries.
         return !withArray.Any() ? null : string.Join("|", withArray.Select(MyCreateFilterTag));
      }

      /// <summary>
      /// Creates the filter tag.
      /// </summary>
      /// <param name="fileExtensionFilter">The file extension filter.</param>
      /// <returns>System.String.</returns>
      private static string MyCreateFilterTag(FileExtensionFilter fileExtensionFilter)
      {
         // Builds "label (pattern)|pattern". For label "Model" and extension "abc" this gives
         // "Model (*.abc)|*.abc".
         return "{0} ({1})|{1}".FormatText(fileExtensionFilter.Label, MyCreateExtensionTag(fileExtensionFilter.Extension));
      }

      /// <summary>
      /// Creates the extension tag.
      /// </summary>
      /// <param name="extension">File extension.</param>
      /// <returns>System.String.</returns>
      private static string MyCreateExtensionTag(string extension)
      {
         // The extension is expected without a leading dot, since the dot is added here.
         return "*." + extension;
      }

      /// <summary>
      /// Gets the owner window. </summary>
      /// <returns> Window. </returns>
      private Window GetOwnerWindow()
      {
         try
         {
            // Prefers the active window and falls back to the main window. When neither is
            // available, null is passed and the dialog is shown without an owner.
            return Application.Current.Windows.OfType<Window>().FirstOrDefault(item => item.IsActive) ?? Application.Current.MainWindow;
         }
         catch (Exception)
         {
            return null;
         }
      }

      /// <summary>
      /// Prepares the open file dialog from options.
      /// </summary>
      /// <param name="openFileDialogOptions"> The open file dialog options. </param>
      /// <param name="multiselect"> True to enable multi select. </param>
      /// <returns> Microsoft.Win32.OpenFileDialog. </returns>
      private Microsoft.Win32.OpenFileDialog PrepareOpenFileDialogFromOptions(OpenFileDialogOptions openFileDialogOptions, bool multiselect = false)
      {
         var dlg = new Microsoft.Win32.OpenFileDialog
         {
            CheckFileExists = true,
            CheckPathExists = true,
            Multiselect = multiselect
         };
         // The initial directory is set only when it exists.
         if (DirectoryExists(openFileDialogOptions.InitialPath))
         {
            dlg.InitialDirectory = openFileDialogOptions.InitialPath;
         }

         // The default extension is given without a dot in the options, and the dot is added here.
         dlg.DefaultExt = "." + openFileDialogOptions.DefaultExtension;
         dlg.Filter = MyCreateFilter(openFileDialogOptions.FileExtensionFilters);
         return dlg;
      }

      /// <summary>
      /// Checks the dialog.
      /// </summary>
      /// <param name="dialog">The dialog.</param>
      /// <param name="fileName">Name of the file.</param>
      /// <returns>System.String.</returns>
      private bool CheckDialog(FileDialog dialog, out string fileName)
      {
         // The name stays null unless the user confirms the dialog.
         fileName = null;
         var owner = GetOwnerWindow();
         if (dialog.ShowDialog(owner) == true)
         {
            // As in the other save path, an existing file at the chosen name is removed so the
            // caller starts from an empty path.
            if (File.Exists(dialog.FileName))
            {
               File.Delete(dialog.FileName);
            }

            fileName = dialog.FileName;
            return true;
         }

         return false;
      }
   }
}
