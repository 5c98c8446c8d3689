/*
 * Reopens a PDF report held in a stream and matches its outline entries by title against a
 * bookmark map. ConfigureDocument rewrites the stream in place with renamed entries and the
 * outline pane shown. GetOutlines reads each entry's page index and vertical position. Both rewind
 * the stream before and after, so they can be called in either order on the same stream, which
 * must be seekable and, for ConfigureDocument, writable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ReporterState;
using ReportOutline;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Generation
{
    /// <summary>
    /// Works on a saved PDF report with the bookmark map of its document: shows the outline with
    /// the display headers the map gives, and lists the outline entries for navigation.
    /// </summary>
    public sealed class PdfPostProcessor
    {
        private readonly Stream pdf;
        private readonly BookmarkMap map;

        public PdfPostProcessor(Stream pdf, BookmarkMap map)
        {
            this.pdf = pdf ?? throw new ArgumentNullException(nameof(pdf));
            // A null map is replaced by a new BookmarkMap, so the lookups below need no null
            // check.
            this.map = map ?? new BookmarkMap();
        }

        /// <summary>Renames outline entries to their display headers and opens the outline pane; rewrites the stream.</summary>
        public void ConfigureDocument()
        {
            pdf.Position = 0;
            using (var document = PdfReader.Open(pdf, PdfDocumentOpenMode.Modify))
            {
                foreach (var outline in Flatten(document.Outlines))
                {
                    // Takes the first map entry whose Header equals the title and that has a
                    // display header. Titles without such an entry stay unchanged.
                    var entry = map.Map.FirstOrDefault(e => e.DisplayHeader != null && e.Header == outline.Title);
                    if (entry != null)
                    {
                        outline.Title = entry.DisplayHeader;
                    }
                }

                document.PageMode = PdfPageMode.UseOutlines;
                // The document is saved to a buffer first because it was read from this same
                // stream. The stream is then truncated and refilled, so no old bytes remain
                // whether the result is longer or shorter.
                var buffer = new MemoryStream();
                document.Save(buffer, false);
                pdf.SetLength(0);
                buffer.Position = 0;
                buffer.CopyTo(pdf);
            }

            pdf.Position = 0;
        }

        /// <summary>The outline entries in document order, with their page and position.</summary>
        public IEnumerable<OutlineItem> GetOutlines()
        {
            pdf.Position = 0;
            var items = new List<OutlineItem>();
            using (var document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
            {
                var pages = document.Pages.Cast<PdfPage>().ToList();
                foreach (var outline in Flatten(document.Outlines))
                {
                    var page = outline.DestinationPage;
                    // Matches the page by its PDF reference or by identity. A missing destination
                    // page gives -1, which the item turns into 0.
                    int index = page == null ? -1 : pages.FindIndex(p => ReferenceEquals(p.Reference, page.Reference) || ReferenceEquals(p, page));
                    // Looks up by either header, because ConfigureDocument may already have
                    // replaced the title with the display header.
                    var entry = map.Map.FirstOrDefault(e => e.Header == outline.Title || e.DisplayHeader == outline.Title);
                    // Top turns the outline's position, measured from the page bottom as in PDF
                    // coordinates, into a distance from the page top. On an 842-point page, an
                    // entry at 742 gets 100.
                    items.Add(new OutlineItem
                    {
                        Title = outline.Title,
                        BookmarkName = entry?.Bookmark,
                        PageIndex = Math.Max(0, index),
                        Top = page == null ? (double?)null : page.Height.Point - outline.Top,
                        PageSize = page?.Height.Point
                    });
                }
            }

            pdf.Position = 0;
            return items;
        }

        /// <summary>
        /// Depth-first with each parent before its children, which walks the outline tree in
        /// document order.
        /// </summary>
        private static IEnumerable<PdfOutline> Flatten(PdfOutlineCollection outlines)
        {
            foreach (var o in outlines)
            {
                yield return o;
                foreach (var child in Flatten(o.Outlines))
                {
                    yield return child;
                }
            }
        }
    }
}
