namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    /// <summary>
    /// Structure that holds file extension info
    /// </summary>
    public class FileExtensionFilter
    {
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the extension.
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the index of the filter.
        /// </summary>
        public int FilterIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileExtensionFilter"/> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="extension">The extension.</param>
        public FileExtensionFilter(string label, string extension)
        {
            // Label and Extension are stored as given, without checks. FilterIndex is not set here
            // and stays 0 until assigned.
            this.Label = label;
            this.Extension = extension;
        }
    }
}
