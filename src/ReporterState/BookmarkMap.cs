using System;
using System.Collections.Generic;
using Aspose.Words;

namespace ReporterState
{
    /// <summary>
    /// Entries keep insertion order and duplicates are allowed. Map returns the live list, so
    /// readers see later additions.
    /// </summary>
    public sealed class BookmarkMap
    {
        private readonly List<BookmarkEntry> entries = new List<BookmarkEntry>();

        /// <summary>
        /// Gets map entries.
        /// </summary>
        public IReadOnlyList<BookmarkEntry> Map
        {
            get { return entries; }
        }

        /// <summary>
        /// Adds new entry to map.
        /// </summary>
        /// <param name="bookmark">Bookmark string.</param>
        /// <param name="header">Header string.</param>
        /// <param name="displayHeader">
        /// Text that is replaced instead of the original header.
        /// </param>
        /// <param name="style">Style identifier</param>
        public void Add(string bookmark, string header, StyleIdentifier style, string displayHeader = null)
        {
            // A null bookmark or header is rejected by the BookmarkEntry constructor.
            entries.Add(new BookmarkEntry(bookmark, header, displayHeader, style));
        }

        public void Add(BookmarkEntry item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            entries.Add(item);
        }
    }
}
