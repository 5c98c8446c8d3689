using System;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// A project is to be opened: a file to load, or a folder to open the file dialog in.
    /// </summary>
    internal sealed class LoadProjectRequestedEventArgs : EventArgs
    {
        public LoadProjectRequestedEventArgs(bool isFilePath, string path)
        {
            this.IsFilePath = isFilePath;
            this.Path = path;
        }

        public bool IsFilePath { get; }

        public string Path { get; }
    }
}
