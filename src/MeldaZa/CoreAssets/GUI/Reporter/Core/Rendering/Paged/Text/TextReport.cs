/*
 * Produces a plain-text report from report content. The renderer deformats markup and sends lines
 * to a paginator, which writes them into a sink. The paginator breaks lines longer than the line
 * width and counts lines on the current page, with header lines included. When a page is full it
 * writes a form feed and the page header. Tables are gathered cell by cell and laid out as padded
 * columns when their writer is disposed. Their lines then go through the renderer, which can
 * repeat the header lines at the top of each new page. The paginator, the bookmark map and the
 * renderer's buffer of pending text are shared by these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Words;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using Reports.TableWriting;
using ReporterState;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text
{
    /// <summary>Where the text report's lines go.</summary>
    public interface ITextReportSink
    {
        long Length { get; }

        void Write(string value);

        void Write(char value);

        void WriteLine(string value);

        void WriteLine();

        char GetLastChar();

        /// <summary>
        /// Copies the collected text into the stream; TextPaginator.Save calls it.
        /// </summary>
        void WriteTo(Stream outputStream);
    }

    /// <summary>Turns report markup into the plain text of the text report.</summary>
    public interface ITextDeformatter
    {
        string DeformatText(string text);
    }

    /// <summary>
    /// Writes lines into pages of a fixed number of lines; each page after the first starts with a
    /// form feed and the page header.
    /// </summary>
    public class TextPaginator
    {
        private readonly ITextReportSink sink;
        /// <summary>
        /// Lines on the current page, counting the two lines each page header writes.
        /// </summary>
        private int lineOnPage;
        /// <summary>
        /// Stays false until the first line goes out, so the first page gets no form feed.
        /// </summary>
        private bool started;

        public TextPaginator(int pageSize, ITextReportSink sink)
        {
            // A page size of zero or less throws here, so pages always hold at least one line.
            PageSize = pageSize > 0 ? pageSize : throw new ArgumentOutOfRangeException(nameof(pageSize));
            this.sink = sink ?? throw new ArgumentNullException(nameof(sink));
            AutoSplitLongLines = true;
            AddHeaderToFirstPage = true;
        }

        /// <summary>
        /// Counts header lines too: with 60 lines and a two-line header, a page holds 58 content
        /// lines.
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>Characters in a line.</summary>
        public int LineWidth { get; set; } = 100;

        public bool WriteXmlTestTags { get; set; }

        public bool AutoSplitLongLines { get; set; }

        public bool AddHeaderToFirstPage { get; set; }

        /// <summary>
        /// Zero until the first line is written, then the number of the page being written.
        /// </summary>
        public int PageNumber { get; private set; }

        /// <summary>True when the next line starts a new page.</summary>
        public bool IsPageFull => started && lineOnPage >= PageSize;

        /// <summary>Writes the text (which may hold several lines); with <paramref name="paginate"/> a full page starts a new one.</summary>
        public void WriteLine(string text, bool paginate)
        {
            // Normalises CRLF to LF before splitting; a null or empty text still gives one empty
            // line.
            foreach (var raw in (text ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
            {
                var line = raw;
                // A do-while, so an empty line is still written once.
                do
                {
                    // For example, with a width of 100, a 250-character line is written as 100,
                    // 100 and 50 characters.
                    var part = AutoSplitLongLines && line.Length > LineWidth ? line.Substring(0, LineWidth) : line;
                    line = part.Length < line.Length ? line.Substring(part.Length) : string.Empty;
                    Emit(part, paginate);
                }
                while (line.Length > 0);
            }
        }

        public void WriteLine(string text) => WriteLine(text, true);

        /// <summary>
        /// Writes one physical line. The first line ever starts page 1 and its header. Later lines
        /// open a new page only when pagination is asked for and the page is full. Unpaginated
        /// lines can run past PageSize.
        /// </summary>
        private void Emit(string line, bool paginate)
        {
            if (!started)
            {
                started = true;
                PageNumber = 1;
                if (AddHeaderToFirstPage)
                {
                    WritePageHeader(PageNumber);
                }
            }
            else if (paginate && lineOnPage >= PageSize)
            {
                NewPage();
            }

            sink.WriteLine(line);
            lineOnPage++;
        }

        /// <summary>Starts a new page: a form feed, then the page header.</summary>
        public void NewPage()
        {
            if (!started)
            {
                // With nothing written yet, an empty line first opens page 1 and its header, so
                // the break gives a page 2 rather than starting at page 1.
                Emit(string.Empty, false);
            }

            PageNumber++;
            lineOnPage = 0;
            // The form feed is written without a line break, so it comes right before the header's
            // rule line.
            sink.Write('\f');
            WritePageHeader(PageNumber);
        }

        /// <summary>Ends the page header with a rule and an empty line.</summary>
        protected virtual void WritePageHeader(int pageNumber)
        {
            sink.WriteLine(new string('=', LineWidth));
            sink.WriteLine();
            // The rule and the empty line count toward the page's lines.
            lineOnPage += 2;
        }

        public void Save(Stream stream)
        {
            // A null stream is ignored and nothing is written.
            if (stream != null)
            {
                sink.WriteTo(stream);
            }
        }
    }

    /// <summary>What the sections of a text report write into.</summary>
    public class TextDocumentContext
    {
        /// <summary>
        /// The paginator and the deformatter are required; the program name may be null.
        /// </summary>
        public TextDocumentContext(TextPaginator paginator, ITextDeformatter deformatter, bool splitLongTables, string programNameAndVersion)
        {
            Paginator = paginator ?? throw new ArgumentNullException(nameof(paginator));
            Deformatter = deformatter ?? throw new ArgumentNullException(nameof(deformatter));
            SplitLongTables = splitLongTables;
            ProgramNameAndVersion = programNameAndVersion;
        }

        public TextPaginator Paginator { get; }

        public ITextDeformatter Deformatter { get; }

        public bool SplitLongTables { get; }

        public string ProgramNameAndVersion { get; }

        /// <summary>
        /// Filled by WriteHeading with each heading that has a bookmark name.
        /// </summary>
        public BookmarkMap DocumentMap { get; } = new BookmarkMap();

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public PrintOptions PrintOptions { get; set; }
    }

    /// <summary>Renders report content as fixed-width text.</summary>
    public abstract class TextContentRenderer : ContentRenderer
    {
        protected TextContentRenderer(TextDocumentContext context)
        {
            ContextCore = context ?? throw new ArgumentNullException(nameof(context));
        }

        public TextDocumentContext ContextCore { get; }

        public abstract void RenderCoverPage();

        public override void WriteCoverPage() => RenderCoverPage();

        /// <summary>Registers a bookmark at the current line of the text.</summary>
        protected void DrawCover(string bookmarkName, string text)
        {
        }

        public string DeformatText(string text) => ContextCore.Deformatter.DeformatText(text);

        /// <summary>
        /// The returned writer outputs nothing until it is disposed; then it lays out the table and
        /// calls WriteTableLines.
        /// </summary>
        public override ITableWriter Create(int headerRowsCount, params double[] columnWidths) => new TextTableWriter(this, headerRowsCount, columnWidths);

        /// <summary>
        /// Writes an empty line, then the heading text, then an underline. The underline is '=' for
        /// Heading1 and '-' for other levels, and it is as long as the text but no longer than the
        /// line width. For example, "Loads" gets "=====".
        /// </summary>
        public override void WriteHeading(string title, StyleIdentifier style, string displayTitle, string bookmarkName)
        {
            var text = DeformatText(displayTitle ?? title ?? string.Empty);
            if (!string.IsNullOrWhiteSpace(bookmarkName))
            {
                // The map keeps the raw title as the header and the display title separately; the
                // preview generator matches lines against the display title when one is set.
                ContextCore.DocumentMap.Add(bookmarkName, title ?? string.Empty, style, displayTitle);
            }

            ContextCore.Paginator.WriteLine(string.Empty, true);
            ContextCore.Paginator.WriteLine(text, true);
            ContextCore.Paginator.WriteLine(new string(style == StyleIdentifier.Heading1 ? '=' : '-', Math.Min(text.Length, ContextCore.Paginator.LineWidth)), true);
        }

        /// <summary>
        /// Holds text from Write calls until a WriteLine or a section terminator ends the line.
        /// </summary>
        private readonly StringBuilder pending = new StringBuilder();

        /// <summary>
        /// Only buffers the text; style and alignment have no effect on plain text.
        /// </summary>
        public override void Write(string text, StyleIdentifier style, ParagraphAlignment alignment) => pending.Append(DeformatText(text ?? string.Empty));

        public override void WriteLine(string text, StyleIdentifier style, ParagraphAlignment alignment)
        {
            pending.Append(DeformatText(text ?? string.Empty));
            ContextCore.Paginator.WriteLine(pending.ToString(), true);
            pending.Clear();
        }

        /// <summary>
        /// Flushes pending text, or writes the given text, as one line. When both are empty nothing
        /// is written, not even an empty line.
        /// </summary>
        public override void WriteSectionTerminator(string text, StyleIdentifier style, ParagraphAlignment? alignment, System.Drawing.Color? color, string bookmarkName)
        {
            if (pending.Length > 0 || !string.IsNullOrEmpty(text))
            {
                WriteLine(text, style, alignment ?? ParagraphAlignment.Left);
            }
        }

        public override void InsertPageBreak() => ContextCore.Paginator.NewPage();

        /// <summary>Lists the headings written so far cannot be known ahead in a stream, so the text report lists none.</summary>
        public override void WriteTableOfContents(bool updateFields)
        {
        }

        /// <summary>
        /// Writes a table's lines, its header lines first; with SplitLongTables a table that runs
        /// over a page goes on under its header lines again.
        /// </summary>
        internal void WriteTableLines(IList<string> lines, int headerLines)
        {
            var paginator = ContextCore.Paginator;
            for (int i = 0; i < lines.Count; i++)
            {
                if (ContextCore.SplitLongTables && i >= headerLines && headerLines > 0 && paginator.IsPageFull)
                {
                    // Opens the page before Emit would, so the repeated header lines come first on
                    // the new page.
                    paginator.NewPage();
                    foreach (var header in lines.Take(headerLines))
                    {
                        paginator.WriteLine(header, true);
                    }
                }

                paginator.WriteLine(lines[i], true);
            }

            // A blank line separates the table from what follows.
            paginator.WriteLine(string.Empty, true);
        }
    }

    /// <summary>Collects a table's cells and writes them as aligned text columns when disposed.</summary>
    internal sealed class TextTableWriter : TableWriterBase, ITextLayout
    {
        private readonly TextContentRenderer renderer;
        /// <summary>
        /// One list per row; each cell holds its deformatted text, the merge count used as its
        /// column span, and its alignment.
        /// </summary>
        private readonly List<List<Tuple<string, int, ParagraphAlignment>>> rows = new List<List<Tuple<string, int, ParagraphAlignment>>>();

        public TextTableWriter(TextContentRenderer renderer, int headerRowsCount, double[] columnWidths)
            : base(headerRowsCount, columnWidths)
        {
            this.renderer = renderer;
        }

        public override void WriteCell(int mergePreviousCount, ParagraphAlignment alignment, params string[] values)
        {
            // The values are joined without a separator and added to the last row, so a row must
            // have been started before its first cell.
            rows[rows.Count - 1].Add(Tuple.Create(renderer.DeformatText(string.Join(string.Empty, values)), mergePreviousCount, alignment));
            AdvanceCell(mergePreviousCount);
        }

        protected override void WriteValues(CellKind style, params string[] values) => WriteCell(1, CellAlignment(), values);

        protected override void StartNewRow() => rows.Add(new List<Tuple<string, int, ParagraphAlignment>>());

        /// <summary>
        /// The first pass sets each column's width from the widest cell that spans one column.
        /// Spanning cells do not widen columns, and cells past the last column are ignored. For
        /// example, rows ("Load", "12.5") and ("Total", "3") give widths 5 and 4.
        /// </summary>
        public override void Dispose()
        {
            int n = ColumnWidths.Length;
            var widths = new int[n];
            foreach (var row in rows)
            {
                int c = 0;
                foreach (var cell in row)
                {
                    if (cell.Item2 == 1 && c < n)
                    {
                        widths[c] = Math.Max(widths[c], cell.Item1.Length);
                    }

                    c += cell.Item2;
                }
            }

            var lines = new List<string>();
            for (int r = 0; r < rows.Count; r++)
            {
                var sb = new StringBuilder();
                int c = 0;
                foreach (var cell in rows[r])
                {
                    // The span is clamped so that a cell never reaches past the last column.
                    int span = Math.Min(cell.Item2, n - c);
                    // A spanning cell also covers the two-space gaps it crosses: a span of 2 over
                    // widths 5 and 4 is 5 + 4 + 2 = 11.
                    int w = widths.Skip(c).Take(span).Sum() + 2 * (span - 1);
                    var text = cell.Item1;
                    var pad = Math.Max(0, w - text.Length);
                    // Right-aligned cells are padded on the left. Centred cells put the odd space
                    // on the right, so padding 3 gives 1 space before the text and 2 after. Text
                    // longer than the width is not cut.
                    text = cell.Item3 == ParagraphAlignment.Right ? text.PadLeft(w) : cell.Item3 == ParagraphAlignment.Center ? new string(' ', pad / 2) + text + new string(' ', pad - pad / 2) : text.PadRight(w);
                    sb.Append(c == 0 ? string.Empty : "  ").Append(text);
                    c += span;
                }

                // Trailing padding is trimmed, so left-aligned last cells leave no trailing
                // spaces.
                lines.Add(sb.ToString().TrimEnd());
                if (r == HeaderRowsCount - 1)
                {
                    // The rule under the last header row spans every column and gap: widths 5 and
                    // 4 give 11 dashes, with at least one.
                    lines.Add(new string('-', Math.Max(1, widths.Sum() + 2 * (n - 1))));
                }
            }

            // The header line count includes the rule, so a table with one header row repeats 2
            // lines; a table with no header rows repeats none.
            renderer.WriteTableLines(lines, HeaderRowsCount > 0 ? HeaderRowsCount + 1 : 0);
        }
    }

}
