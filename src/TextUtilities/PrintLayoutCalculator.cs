using System;
using System.IO;
using ReportSections;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using ReporterState;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text;

namespace TextUtilities
{
    /// <summary>
    /// Builds the text report from a report definition into the paginator's sink; the generator of
    /// the text format.
    /// </summary>
    public abstract class PrintLayoutCalculator
    {
        public const int DefaultNumberOfLines = 60;

        private ReportDefinitionBase definition;
        private bool generated;

        protected PrintLayoutCalculator(bool renderXmlTestTags)
        {
            RenderXmlTestTags = renderXmlTestTags;
        }

        public bool RenderXmlTestTags { get; }

        public TextDocumentContext DocumentContext { get; private set; }

        public BookmarkMap DocumentMap => DocumentContext.DocumentMap;

        public int NumberOfPages => DocumentContext.Paginator.PageNumber;

        /// <summary>
        /// The printable area of the page in points and the text width in characters (the CSV line
        /// buffer) that the print options give.
        /// </summary>
        public static void Calculate(PrintOptions printOptions, out int csvBufferSize, out double documentWidth, out double documentHeight)
        {
            printOptions = printOptions ?? new PrintOptions();
            double width = printOptions.UsLetter ? 612 : 595.3, height = printOptions.UsLetter ? 792 : 841.9;
            if (printOptions.Orientation == PaperOrientation.Landscape)
            {
                var w = width;
                width = height;
                height = w;
            }

            var m = printOptions.Margins;
            documentWidth = width - 72 * (m.Left + m.Right);
            documentHeight = height - 72 * (m.Top + m.Bottom);
            csvBufferSize = (int)Math.Max(1, documentWidth / (0.6 * printOptions.FontInfo.ContentFontSize));
        }

        protected void Initialize(TextDocumentContext context, ReportDefinitionBase reportDefinition)
        {
            DocumentContext = context ?? throw new ArgumentNullException(nameof(context));
            definition = reportDefinition ?? throw new ArgumentNullException(nameof(reportDefinition));
        }

        /// <summary>Takes the page length (lines per page) from the print options.</summary>
        public void ApplyPrintOptions(PrintOptions printOptions)
        {
            DocumentContext.PrintOptions = printOptions;
            if (printOptions != null && printOptions.NumberOfLinesPerPage > 0)
            {
                DocumentContext.Paginator.PageSize = printOptions.NumberOfLinesPerPage;
            }
        }

        public void ConfigureTransferOptions(PrintOptions printOptions) => ApplyPrintOptions(printOptions);

        public void GenerateReport()
        {
            if (generated)
            {
                return;
            }

            generated = true;
            foreach (var section in definition.Pages)
            {
                section.Render();
            }
        }

        /// <summary>Generates, then saves into the stream; a null stream only generates.</summary>
        public void GenerateReport(Stream stream)
        {
            GenerateReport();
            if (stream != null)
            {
                Save(stream);
            }
        }

        public void GenerateReport(Func<Stream> sink)
        {
            GenerateReport();
            using (var stream = sink())
            {
                Save(stream);
            }
        }

        protected abstract void Save(Stream stream);
    }
}
