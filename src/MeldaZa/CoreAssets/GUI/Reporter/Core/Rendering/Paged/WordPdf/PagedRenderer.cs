/*
 * Writes report content into a Word document through the one DocumentBuilder held by the shared
 * context. The builder's font and paragraph formatting carry over from call to call, so headings
 * clear formatting before and after they write. Headings get a bold size derived from the content
 * font size and an optional bookmark, which is recorded in the context's map. Text is inserted as
 * HTML. The table of contents is a field that stays empty until the document's fields are updated.
 * Static helpers size, pad and border table cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using Reports.TableWriting;
using ReporterState;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf
{
    /// <summary>Marks the renderers of paged (Word/PDF) reports.</summary>
    public interface PagedReportWriter
    {
    }

    /// <summary>What a Word/PDF report is built in: the document builder, print options and bookmark map.</summary>
    public class WordDocumentContext
    {
        public DocumentBuilder Builder { get; set; } = new DocumentBuilder();

        /// <summary>
        /// Follows the builder, so assigning another builder also changes the document.
        /// </summary>
        public Document Document => Builder.Document;

        public PrintOptions PrintOptions { get; set; } = new PrintOptions();

        public BookmarkMap Map { get; } = new BookmarkMap();

        public bool IncludeCover { get; set; }

        public bool IncludeTableOfContents { get; set; }

        public bool SplitLongTables { get; set; }

        public string TableOfContentsBookmarkName { get; set; }
    }

    /// <summary>Writes report content into a Word document through the document builder.</summary>
    public abstract class PagedRenderer : ContentRenderer, PagedReportWriter
    {
        protected PagedRenderer(WordDocumentContext context)
        {
            ContextCore = context ?? throw new ArgumentNullException(nameof(context));
        }

        public WordDocumentContext ContextCore { get; }

        public DocumentBuilder Builder => ContextCore.Builder;

        /// <summary>Fields whose results are filled when the document's fields are updated.</summary>
        public List<Field> Fields { get; } = new List<Field>();

        /// <summary>
        /// Tables go to an AsposeTableWriter bound to this renderer.
        /// </summary>
        public override ITableWriter Create(int headerRowsCount, params double[] columnWidths) => new AsposeTableWriter(this, headerRowsCount, columnWidths);

        /// <summary>
        /// For example, with a content size of 10 the sizes are 14, 13, 12 and 11 for Heading1 to
        /// Heading4 and 10 for other styles.
        /// </summary>
        private double FontSize(StyleIdentifier style)
        {
            var f = ContextCore.PrintOptions.FontInfo;
            switch (style)
            {
                case StyleIdentifier.Heading1: return f.ContentFontSize + 4;
                case StyleIdentifier.Heading2: return f.ContentFontSize + 3;
                case StyleIdentifier.Heading3: return f.ContentFontSize + 2;
                case StyleIdentifier.Heading4: return f.ContentFontSize + 1;
                default: return f.ContentFontSize;
            }
        }

        public override void WriteHeading(string title, StyleIdentifier style, string displayTitle, string bookmarkName)
        {
            // Clearing first keeps the alignment or style of earlier text from carrying into the
            // heading.
            Builder.ParagraphFormat.ClearFormatting();
            Builder.ParagraphFormat.StyleIdentifier = style;
            // Keeps the heading on the same page as the paragraph after it.
            Builder.ParagraphFormat.KeepWithNext = true;
            Builder.ParagraphFormat.SpaceBefore = 6;
            Builder.Font.Size = FontSize(style);
            Builder.Font.Bold = true;
            if (!string.IsNullOrWhiteSpace(bookmarkName))
            {
                // The bookmark spans only the heading text, and the map records it for the outline
                // and the table of contents.
                Builder.StartBookmark(bookmarkName);
                ContextCore.Map.Add(bookmarkName, title ?? string.Empty, style, displayTitle);
            }

            // True makes the HTML take the builder's current font and paragraph formatting, so the
            // heading size and bold set above apply.
            Builder.InsertHtml(displayTitle ?? title ?? string.Empty, true);
            if (!string.IsNullOrWhiteSpace(bookmarkName))
            {
                Builder.EndBookmark(bookmarkName);
            }

            // Ends the heading paragraph before the bold and size are restored, so the following
            // text uses the content font size.
            Builder.Writeln();
            Builder.Font.Bold = false;
            Builder.Font.Size = ContextCore.PrintOptions.FontInfo.ContentFontSize;
            Builder.ParagraphFormat.ClearFormatting();
        }

        /// <summary>
        /// Does not end the paragraph, so consecutive Write calls continue the same paragraph.
        /// </summary>
        public override void Write(string text, StyleIdentifier style, ParagraphAlignment alignment)
        {
            Builder.ParagraphFormat.StyleIdentifier = style;
            Builder.ParagraphFormat.Alignment = alignment;
            Builder.InsertHtml(text ?? string.Empty, true);
        }

        public override void WriteLine(string text, StyleIdentifier style, ParagraphAlignment alignment)
        {
            Write(text, style, alignment);
            Builder.Writeln();
        }

        public override void InsertPageBreak() => Builder.InsertBreak(BreakType.PageBreak);

        /// <summary>A TOC field followed by the headings listed so far is not possible ahead of them; the field is filled when fields are updated.</summary>
        public override void WriteTableOfContents(bool updateFields)
        {
            // The heading uses the localised contents title and the configured bookmark name.
            var name = ContextCore.TableOfContentsBookmarkName;
            WriteHeading(MeldaZa.CoreAssets.GUI.Reporter.Core.Resources.Localization.StringContents, StyleIdentifier.Heading1, null, name);
            // The TOC field lists heading levels 1 to 3 as hyperlinks. It stays empty until
            // UpdateFields runs, and it is kept in Fields.
            Fields.Add(Builder.InsertField("TOC \\o \"1-3\" \\h", string.Empty));
            Builder.Writeln();
        }

        public override void RenumberPage(int pageNumber)
        {
            // Starts a new section so the numbering restart applies only from here on. For
            // example, RenumberPage(1) after a cover makes the next page number 1.
            Builder.InsertBreak(BreakType.SectionBreakNewPage);
            Builder.CurrentSection.PageSetup.RestartPageNumbering = true;
            Builder.CurrentSection.PageSetup.PageStartingNumber = pageNumber;
        }

        public override void UpdateFields() => Builder.Document.UpdateFields();

        /// <summary>Writes <paramref name="count"/> empty paragraphs.</summary>
        protected void AppendEmptyLines(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Builder.Writeln();
            }
        }

        /// <summary>Places a bookmark holding <paramref name="text"/> at the cursor.</summary>
        protected void DrawCover(string bookmarkName, string text)
        {
            // A blank bookmark name skips the text as well as the bookmark.
            if (string.IsNullOrWhiteSpace(bookmarkName))
            {
                return;
            }

            Builder.StartBookmark(bookmarkName);
            Builder.Write(text);
            Builder.EndBookmark(bookmarkName);
        }

        protected void ApplyFontColor(Color color) => Builder.Font.Color = color;

        /// <summary>Writes a paragraph of text in the style, with an alignment when given.</summary>
        protected void AppendText(string text, StyleIdentifier style, ParagraphAlignment? alignment, double? fontSize, Color? color)
        {
            // The style is always set. Alignment, size and colour change only when given, and they
            // stay on the builder for later text.
            Builder.ParagraphFormat.StyleIdentifier = style;
            if (alignment.HasValue)
            {
                Builder.ParagraphFormat.Alignment = alignment.Value;
            }

            if (fontSize.HasValue)
            {
                Builder.Font.Size = fontSize.Value;
            }

            if (color.HasValue)
            {
                Builder.Font.Color = color.Value;
            }

            Builder.InsertHtml(text ?? string.Empty, true);
            Builder.Writeln();
        }
    }

    /// <summary>The paged renderer with the report's own cover page.</summary>
    public abstract class WordContentRenderer : PagedRenderer
    {
        protected WordContentRenderer(WordDocumentContext context)
            : base(context)
        {
        }

        /// <summary>
        /// The cover-page step renders the whole document through RenderDocument, which by default
        /// renders the body.
        /// </summary>
        public override void WriteCoverPage() => RenderDocument();

        public virtual void RenderDocument() => RenderBody();

        protected abstract void RenderBody();
    }

    /// <summary>Cell formatting helpers of the Word tables.</summary>
    public static class CellStyler
    {
        /// <summary>Inserts a cell of <paramref name="widthPercent"/> percent holding the text.</summary>
        public static Cell InsertCell(DocumentBuilder builder, string text, double widthPercent, bool bold, bool wrap, ParagraphAlignment alignment)
        {
            // The cell width is a percentage of the table width. Alignment and bold are set on the
            // builder, so they carry over to later cells until changed.
            var cell = builder.InsertCell();
            cell.CellFormat.PreferredWidth = PreferredWidth.FromPercent(widthPercent);
            cell.CellFormat.WrapText = wrap;
            builder.ParagraphFormat.Alignment = alignment;
            builder.Font.Bold = bold;
            builder.Write(text ?? string.Empty);
            return cell;
        }

        public static void SetPaddings(Cell cell, double left, double top, double right, double bottom) => cell.CellFormat.SetPaddings(left, top, right, bottom);

        public static void SetCellPaddings(Cell cell, double all) => SetPaddings(cell, all, all, all, all);

        public static void SetCellPaddings(Cell cell, double left, double top, double right, double bottom) => SetPaddings(cell, left, top, right, bottom);

        /// <summary>Sets the four border widths; a width of zero hides that side.</summary>
        public static void SetBorders(Cell cell, double left, double top, double right, double bottom)
        {
            var b = cell.CellFormat.Borders;
            // The sides are handled in the order left, top, right, bottom.
            var sides = new[] { Tuple.Create(b.Left, left), Tuple.Create(b.Top, top), Tuple.Create(b.Right, right), Tuple.Create(b.Bottom, bottom) };
            foreach (var side in sides)
            {
                Reports.TableWriting.BorderExtensions.SetBorderWidth(side.Item1, side.Item2);
                // A side with zero width keeps its earlier line style; only positive widths set it
                // to single.
                if (side.Item2 > 0)
                {
                    side.Item1.LineStyle = LineStyle.Single;
                }
            }
        }

        public static void SetCellBorders(Cell cell, double left, double top, double right, double bottom) => SetBorders(cell, left, top, right, bottom);
    }
}
