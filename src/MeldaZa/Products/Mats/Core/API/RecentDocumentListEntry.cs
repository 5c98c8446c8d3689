using System.IO;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// One project in the recent projects list.
    /// </summary>
    internal sealed class RecentDocumentListEntry
    {
        private RecentDocumentListEntry(string fullPath)
        {
            this.FullPath = fullPath;
            this.DirectoryPath = Path.GetDirectoryName(fullPath);
        }

        public string FullPath { get; }

        public string DirectoryPath { get; }

        /// <summary>
        /// Returns null for a path whose file no longer exists, so stale entries drop out of the list.
        /// </summary>
        public static RecentDocumentListEntry Create(string fullPath)
        {
            return string.IsNullOrWhiteSpace(fullPath) || !File.Exists(fullPath) ? null : new RecentDocumentListEntry(fullPath);
        }
    }
}
