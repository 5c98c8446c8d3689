/*
 * Holds the state of one Word report being built: the current document builder, the document it
 * writes to, layout helpers over that document, the recorded section bookmarks and the outline
 * items. The layout collector and enumerator are created on first access and dropped whenever the
 * builder is replaced, so they are rebuilt over the current document.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using ReporterState;
using ReportLayout;
using ReportOutline;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation.API;
using System.Collections.Generic;

namespace ReportDocuments
{
    public sealed class ReportDocumentContext : ReportDataBase, LayoutDocument, IReportData, DocumentGenerator, ReportData.IReportHost
    {
        private readonly IList<OutlineItem> outlines = new List<OutlineItem>();

        private LayoutCollector layoutCollector;

        private LayoutEnumerator layoutEnumerator;

        private DocumentBuilder builder;

        public Document Document
        {
            get { return Builder.Document; }
        }

        public LayoutCollector LayoutCollector
        {
            get { return layoutCollector ?? (layoutCollector = new LayoutCollector(Document)); }
        }

        public LayoutEnumerator LayoutEnumerator
        {
            get { return layoutEnumerator ?? (layoutEnumerator = new LayoutEnumerator(Document)); }
        }

        public DocumentBuilder Builder
        {
            get { return builder; }
            set
            {
                // Clearing the cached layout objects before swapping the builder makes the next
                // access rebuild them over the new builder's document.
                layoutEnumerator = null;
                layoutCollector = null;
                builder = value;
            }
        }

        /// <summary>The bookmarks of the report's sections, as the generator recorded them.</summary>
        public BookmarkMap DocumentMap { get; set; }

        public IList<OutlineItem> Outlines
        {
            get { return outlines; }
        }

        /// <summary>
        /// Clears the base state, drops the builder (and with it the layout caches) and empties the
        /// outlines, while DocumentMap is left as it is.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            Builder = null;
            outlines.Clear();
        }
    }
}
