using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    /// <summary>
    /// What an open file dialog offers: the filters, the default extension and the folder it starts in.
    /// </summary>
    public class OpenFileDialogOptions
    {
        public OpenFileDialogOptions(IList<FileExtensionFilter> fileExtensionFilters, string defaultExtension, string initialPath)
        {
            FileExtensionFilters = fileExtensionFilters;
            DefaultExtension = defaultExtension;
            InitialPath = initialPath;
        }

        public IList<FileExtensionFilter> FileExtensionFilters { get; }

        public string DefaultExtension { get; }

        public string InitialPath { get; set; }

        /// <summary>
        /// The window the dialog belongs to; the active window when not set.
        /// </summary>
        public object Owner { get; set; }
    }
}
