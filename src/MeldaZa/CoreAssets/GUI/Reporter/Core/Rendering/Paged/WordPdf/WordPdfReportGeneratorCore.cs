/*
 * Builds a Word document from a report definition through an Aspose DocumentBuilder held in a
 * shared document context. Initialize supplies the context and definition, and ApplyPrintOptions
 * stores the print options. GenerateReport then sets page layout and body font and hands the
 * definition to the abstract BuildDocument, and its overload saves the result to a stream from a
 * factory. AsposeTableWriter writes one report table with the renderer's builder: the constructor
 * starts the table, WriteCell adds bordered cells with HTML content, EndRow marks heading rows,
 * and Dispose closes the table and sets its width.
 */
using System;
using System.IO;
using System.Linq;
using ReportSections;
using Aspose.Words;
using Aspose.Words.Saving;
using Aspose.Words.Tables;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using Reports.TableWriting;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf
{
    /// <summary>
    /// Builds a Word/PDF report from a report definition into an Aspose document, laid out by the
    /// print options.
    /// </summary>
    public abstract class WordPdfReportGeneratorCore
    {
        /// <summary>
        /// Set by Initialize and passed unchanged to BuildDocument.
        /// </summary>
        private ReportDefinitionBase definition;
        /// <summary>
        /// Set before the build runs, so a build that throws is not run again by a later call.
        /// </summary>
        private bool generated;

        public WordDocumentContext DocumentContext { get; private set; }

        public DocumentBuilder Builder => DocumentContext.Builder;

        public Document Document => DocumentContext.Document;

        protected void Initialize(WordDocumentContext context, ReportDefinitionBase reportDefinition)
        {
            // Builder and Document read through DocumentContext, so Initialize must run before
            // either is used.
            DocumentContext = context ?? throw new ArgumentNullException(nameof(context));
            definition = reportDefinition ?? throw new ArgumentNullException(nameof(reportDefinition));
        }

        public void ApplyPrintOptions(PrintOptions printOptions)
        {
            // GenerateReport reads these options from the context, so they must be set before it
            // runs, or SetupDocumentLayout meets null options.
            DocumentContext.PrintOptions = printOptions ?? throw new ArgumentNullException(nameof(printOptions));
        }

        public void ConfigureTransferOptions(PrintOptions printOptions) => ApplyPrintOptions(printOptions);

        /// <summary>Builds the document once; later calls keep the document built.</summary>
        public void GenerateReport()
        {
            if (generated)
            {
                return;
            }

            generated = true;
            // Layout and font go first so the content BuildDocument writes takes the page setup
            // and font size.
            SetupDocumentLayout(Builder, DocumentContext.PrintOptions);
            BuildDocument(definition);
        }

        /// <summary>Builds the document if needed and saves it as Word into the stream the factory opens.</summary>
        public void GenerateReport(WordDocumentFormat format, Func<Stream> sink)
        {
            GenerateReport();
            // The factory is called on every save, and the stream it returns is disposed once the
            // save ends.
            using (var stream = sink())
            {
                Document.Save(stream, new OoxmlSaveOptions());
            }
        }

        protected abstract void BuildDocument(ReportDefinitionBase definition);

        /// <summary>
        /// The sections after the first start on a new page; page numbers run on unless a section
        /// restarts them.
        /// </summary>
        protected void EnsureContentSectionsTypeAndPageNumberRestart()
        {
            // The first section keeps its own start type; only the sections after it are forced
            // onto a new page.
            foreach (var section in Document.Sections.Skip(1))
            {
                section.PageSetup.SectionStart = SectionStart.NewPage;
            }
        }

        /// <summary>Page setup and body font of a new document.</summary>
        public static void SetupDocumentLayout(DocumentBuilder builder, PrintOptions printOptions)
        {
            SetupPageSetup(builder, printOptions);
            builder.Font.Name = ReportFormatting.BorderKind.DefaultFontName;
            builder.Font.Size = printOptions.FontInfo.ContentFontSize;
        }

        /// <summary>Paper (letter or A4), orientation and margins (in inches) of the current section.</summary>
        public static void SetupPageSetup(DocumentBuilder builder, PrintOptions printOptions)
        {
            var ps = builder.PageSetup;
            ps.Orientation = Orientation.Portrait;
            ps.PaperSize = printOptions.UsLetter ? PaperSize.Letter : PaperSize.A4;
            ps.Orientation = printOptions.Orientation == PaperOrientation.Landscape ? Orientation.Landscape : Orientation.Portrait;
            // Margins are given in inches and stored in points at 72 to the inch, so a margin of 1
            // becomes 72.
            ps.LeftMargin = ConvertUtil.InchToPoint(printOptions.Margins.Left);
            ps.RightMargin = ConvertUtil.InchToPoint(printOptions.Margins.Right);
            ps.TopMargin = ConvertUtil.InchToPoint(printOptions.Margins.Top);
            ps.BottomMargin = ConvertUtil.InchToPoint(printOptions.Margins.Bottom);
            // Header and footer sit halfway into their margins: a top margin of 72 points puts the
            // header 36 points from the edge.
            ps.HeaderDistance = ps.TopMargin / 2;
            ps.FooterDistance = ps.BottomMargin / 2;
        }
    }

    /// <summary>
    /// A report table written as an Aspose table; with SplitLongTables its header rows repeat on
    /// each page it runs over.
    /// </summary>
    internal sealed class AsposeTableWriter : TableWriterBase, IWidthForceable, IReferenceWidth, IPagedLayout
    {
        private readonly PagedRenderer renderer;
        private readonly Table table;
        /// <summary>
        /// Records a row that was started but not ended, so Dispose can close it.
        /// </summary>
        private bool rowOpen;

        internal AsposeTableWriter(PagedRenderer renderer, int headerRowsCount, double[] columnWidths)
            : base(headerRowsCount, columnWidths)
        {
            this.renderer = renderer;
            // Clears paragraph formatting left on the builder so it does not carry into the
            // table's cells.
            Builder.ParagraphFormat.ClearFormatting();
            table = Builder.StartTable();
            // A percentage; Dispose keeps it between 1 and 100.
            PreferredWidth = 100;
        }

        private DocumentBuilder Builder => renderer.Builder;

        public TableWidthMode TableWidthType { get; set; } = TableWidthMode.Pct;

        public bool AllowAutoFit { get; set; } = true;

        public bool FixColumnWidths { get; set; }

        public bool ForcePreferredWidth { get; set; }

        public double ReferenceTableWidth { get; set; }

        public IReferenceWidth Renderer => this;

        public bool IsLandscape => Builder.PageSetup.Orientation == Orientation.Landscape;

        protected override void StartNewRow()
        {
            rowOpen = true;
        }

        protected override void EndRow()
        {
            var row = Builder.EndRow();
            // Heading rows repeat at the top of each page the table runs onto, so they are set
            // only when SplitLongTables is on and the row index is within the header count.
            row.RowFormat.HeadingFormat = CurrentRowIndex <= HeaderRowsCount && renderer.ContextCore.SplitLongTables;
            rowOpen = false;
        }

        public override void WriteCell(int mergePreviousCount, ParagraphAlignment alignment, params string[] values)
        {
            var cell = Builder.InsertCell();
            // The cell's width is the sum of the fractions of the columns it spans, as a percent:
            // widths 0.2, 0.3, 0.5 with the current index 0 and a span of 2 give 50%.
            cell.CellFormat.PreferredWidth = Aspose.Words.Tables.PreferredWidth.FromPercent(100 * ColumnWidths.Skip(CurrentCellIndex).Take(mergePreviousCount).Sum());
            cell.CellFormat.TopPadding = 1;
            cell.CellFormat.BottomPadding = 1;
            var borders = cell.CellFormat.Borders;
            // Every border is cleared first, so only the lines set below are drawn.
            borders.LineStyle = LineStyle.None;
            if (IsHeaderRow && CurrentRowIndex == HeaderRowsCount - 1 || Borders.BottomCellBorders.Contains(CurrentRowIndex))
            {
                borders.Bottom.LineStyle = LineStyle.Single;
                borders.Bottom.LineWidth = ReportFormatting.BorderKind.Thin;
            }

            if (CellBorder != 0)
            {
                borders.Right.LineStyle = LineStyle.Single;
                borders.Right.LineWidth = ReportFormatting.BorderKind.Thin;
            }

            Builder.ParagraphFormat.Alignment = alignment;
            Builder.Font.Bold = IsHeaderRow || CurrentStyle.Bold;
            Builder.Font.Size = renderer.ContextCore.PrintOptions.FontInfo.ContentFontSize;
            // The values are joined into one HTML string, and the builder's formatting set above
            // is applied to it.
            Builder.InsertHtml(string.Join(string.Empty, values), true);
            // Reset so bold does not carry into the next cell.
            Builder.Font.Bold = false;
            // A span of n adds n-1 more cells merged into this one, and this cell is marked as the
            // start of the merge.
            for (int i = 1; i < mergePreviousCount; i++)
            {
                Builder.InsertCell().CellFormat.HorizontalMerge = CellMerge.Previous;
            }

            if (mergePreviousCount > 1)
            {
                cell.CellFormat.HorizontalMerge = CellMerge.First;
            }

            // Moves the cell index past every spanned column.
            AdvanceCell(mergePreviousCount);
        }

        protected override void WriteValues(CellKind style, params string[] values) => WriteCell(1, CellAlignment(), values);

        /// <summary>Closes an unfinished row with empty cells and ends the table.</summary>
        public override void Dispose()
        {
            // A row with cells written but not ended is finished here before the table is closed.
            if (rowOpen && CurrentCellIndex != 0)
            {
                EndSpannedRow();
            }

            Builder.EndTable();
            // A width of zero or less becomes 100, and anything above 100 is capped: 80 stays 80
            // and 150 becomes 100.
            var width = Math.Min(100, PreferredWidth <= 0 ? 100 : PreferredWidth);
            table.PreferredWidth = Aspose.Words.Tables.PreferredWidth.FromPercent(width);
            table.Alignment = TableAlignment;
            table.AllowAutoFit = AllowAutoFit;
            // Clears the table's paragraph formatting so text written after the table starts from
            // the default.
            Builder.ParagraphFormat.ClearFormatting();
        }
    }

    public enum WordDocumentFormat
    {
        Docx,
        Doc
    }
}
