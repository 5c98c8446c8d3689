/*
 * One section bookmark of a report: its bookmark name, header text, optional display header and
 * heading style, all fixed at construction, plus a settable screenshot flag.
 */
using Aspose.Words;
using System;

namespace ReporterState
{
    public sealed class BookmarkEntry
    {
        /// <summary>
        /// Bookmark and header must not be null; the display header may be null, which
        /// BookmarkMap.Add passes by default.
        /// </summary>
        public BookmarkEntry(string bookmark, string header, string displayHeader, StyleIdentifier style)
        {
            if (bookmark == null)
                throw new ArgumentNullException("bookmark");

            if (header == null)
                throw new ArgumentNullException("header");

            Bookmark = bookmark;
            Header = header;
            DisplayHeader = displayHeader;
            Style = style;
        }

        /// <summary>
        /// Gets bookmark.
        /// </summary>
        public string Bookmark { get; private set; }

        /// <summary>
        /// Gets header.
        /// </summary>
        public string Header { get; private set; }

        /// <summary>
        /// Gets display header.
        /// </summary>
        public string DisplayHeader { get; private set; }

        /// <summary>
        /// Gets heading style.
        /// </summary>
        public StyleIdentifier Style { get; private set; }

        /// <summary>
        /// The only member that can change after construction; false until set.
        /// </summary>
        public bool IsScreenshoot { get; set; } = false;
    }
}
