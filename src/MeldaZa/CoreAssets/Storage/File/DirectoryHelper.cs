namespace MeldaZa.CoreAssets.Storage.File
{
    /// <summary>
    /// Folder helpers of the file storage.
    /// </summary>
    public static class DirectoryHelper
    {
        /// <summary>Creates the folder and its missing parents; an existing folder is left as it is.</summary>
        public static void CreateDirectory(string path)
        {
            Alphaleonis.Win32.Filesystem.Directory.CreateDirectory(path);
        }
    }
}
