using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    /// <summary>
    /// What a save file dialog offers: the filters (and the one chosen first), the default
    /// extension, the folder and the file name it starts with.
    /// </summary>
    public class SaveFileDialogOptions
    {
        public SaveFileDialogOptions(IList<FileExtensionFilter> fileExtensionFilters, string defaultExtension, string initialDirectory)
        {
            FileExtensionFilters = fileExtensionFilters;
            DefaultExtension = defaultExtension;
            InitialDirectory = initialDirectory;
        }

        public IList<FileExtensionFilter> FileExtensionFilters { get; }

        public string DefaultExtension { get; }

        public string InitialDirectory { get; set; }

        public string InitialFileName { get; set; }

        /// <summary>
        /// Index of the filter chosen first, from 0.
        /// </summary>
        public int FilterIndex { get; set; }

        /// <summary>
        /// The window the dialog belongs to; the active window when not set.
        /// </summary>
        public object Owner { get; set; }
    }
}
