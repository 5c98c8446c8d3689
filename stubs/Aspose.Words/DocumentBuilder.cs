// Stands in for Aspose.Words' DocumentBuilder: a cursor that writes text, tables, pictures,
// fields and bookmarks into the document model.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    public class DocumentBuilder
    {
        private readonly Stack<Font> fontStack = new Stack<Font>();
        private readonly Stack<Table> tables = new Stack<Table>();
        private readonly Dictionary<Table, Row> openRows = new Dictionary<Table, Row>();
        private readonly Dictionary<Table, Paragraph> after = new Dictionary<Table, Paragraph>();
        private Paragraph paragraph;

        public DocumentBuilder() : this(new Document()) { }

        public DocumentBuilder(Document document)
        {
            Document = document ?? throw new ArgumentNullException(nameof(document));
            MoveToDocumentEnd();
        }

        public Document Document { get; }

        public Font Font { get; } = new Font();

        /// <summary>Format of the paragraph at the cursor; a new paragraph takes a copy of it.</summary>
        public ParagraphFormat ParagraphFormat => paragraph.ParagraphFormat;

        /// <summary>Format that the next inserted cell takes.</summary>
        public CellFormat CellFormat { get; } = new CellFormat();

        /// <summary>Format that a row takes when it is ended.</summary>
        public RowFormat RowFormat { get; } = new RowFormat();

        public Paragraph CurrentParagraph => paragraph;

        public Story CurrentStory => paragraph.GetAncestor<Story>();

        public Section CurrentSection => paragraph.GetAncestor<Section>();

        public PageSetup PageSetup => CurrentSection.PageSetup;

        public void PushFont() => fontStack.Push(Font.Clone());

        public void PopFont() { if (fontStack.Count > 0) Font.CopyFrom(fontStack.Pop()); }

        public void Write(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            var parts = text.Replace("\r\n", "\r").Replace('\n', '\r').Split('\r');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0) InsertParagraph();
                if (parts[i].Length > 0) paragraph.AppendChild(new Run(Document, parts[i]) { Font = Font.Clone() });
            }
        }

        public void Writeln(string text) { Write(text); InsertParagraph(); }

        public void Writeln() => InsertParagraph();

        public Paragraph InsertParagraph()
        {
            paragraph.ParagraphBreakFont = Font.Clone();
            var p = new Paragraph(Document) { ParagraphFormat = paragraph.ParagraphFormat.Clone() };
            paragraph.ParentNode.InsertAfter(p, paragraph);
            var done = paragraph;
            paragraph = p;
            return done;
        }

        public void InsertBreak(BreakType breakType)
        {
            switch (breakType)
            {
                case BreakType.ParagraphBreak: InsertParagraph(); break;
                case BreakType.LineBreak: paragraph.AppendChild(new Run(Document, "\v") { Font = Font.Clone() }); break;
                case BreakType.PageBreak:
                // A column break is handled here as a page break, whereas Aspose.Words inserts a
                // column break character and no page break.
                case BreakType.ColumnBreak:
                    paragraph.PageBreakAfter = true;
                    InsertParagraph();
                    break;
                default:
                    var section = CurrentSection;
                    var next = new Section(Document);
                    // Every section break other than a continuous one starts a new page here,
                    // whereas Aspose.Words gives a new-column, even-page or odd-page section break
                    // its own SectionStart.
                    next.PageSetup.SectionStart = breakType == BreakType.SectionBreakContinuous ? SectionStart.Continuous : SectionStart.NewPage;
                    next.PageSetup.RestartPageNumbering = false;
                    Document.InsertAfter(next, section);
                    var p = new Paragraph(Document) { ParagraphFormat = paragraph.ParagraphFormat.Clone() };
                    next.Body.AppendChild(p);
                    paragraph = p;
                    break;
            }
        }

        public Table StartTable()
        {
            // The table goes before the paragraph at the cursor; written text stays above it.
            if (paragraph.HasChildNodes) InsertParagraph();
            var table = new Table(Document);
            paragraph.ParentNode.InsertAfter(table, paragraph.PreviousSibling);
            after[table] = paragraph;
            tables.Push(table);
            return table;
        }

        public Cell InsertCell()
        {
            if (tables.Count == 0) StartTable();
            var table = tables.Peek();
            if (!openRows.TryGetValue(table, out var row) || row == null)
            {
                row = new Row(Document);
                table.AppendChild(row);
                openRows[table] = row;
            }
            var cell = new Cell(Document) { CellFormat = CellFormat.Clone() };
            row.AppendChild(cell);
            var p = new Paragraph(Document) { ParagraphFormat = paragraph.ParagraphFormat.Clone() };
            cell.AppendChild(p);
            paragraph = p;
            return cell;
        }

        public Row EndRow()
        {
            var table = tables.Peek();
            openRows.TryGetValue(table, out var row);
            if (row == null) throw new InvalidOperationException("Cannot end a row when no cell is open.");
            row.RowFormat = RowFormat.Clone();
            openRows[table] = null;
            return row;
        }

        public Table EndTable()
        {
            var table = tables.Pop();
            openRows.Remove(table);
            paragraph = after[table];
            after.Remove(table);
            return table;
        }

        public Shape InsertImage(System.Drawing.Image image, double width, double height)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return InsertImage(ms.ToArray(), width, height);
            }
        }

        public Shape InsertImage(System.Drawing.Image image) => InsertImage(image, ConvertUtil.PixelToPoint(image.Width), ConvertUtil.PixelToPoint(image.Height));

        public Shape InsertImage(Stream stream, double width, double height)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return InsertImage(ms.ToArray(), width, height);
        }

        /// <summary>Inserts raster bytes, or SVG markup that is drawn to a picture of the given size.</summary>
        public Shape InsertImage(byte[] imageBytes, double width, double height)
        {
            var shape = new Shape(Document, ShapeType.Image) { Width = width, Height = height };
            shape.ImageData.ImageBytes = Rendering.ImageConverter.ToPng(imageBytes, width, height, out var svg);
            shape.ImageData.SvgText = svg;
            paragraph.AppendChild(shape);
            return shape;
        }

        public Shape InsertImage(byte[] imageBytes)
        {
            using (var img = System.Drawing.Image.FromStream(new MemoryStream(imageBytes)))
                return InsertImage(imageBytes, ConvertUtil.PixelToPoint(img.Width), ConvertUtil.PixelToPoint(img.Height));
        }

        public Field InsertField(string fieldCode) => InsertField(fieldCode, null);

        public Field InsertField(string fieldCode, string fieldValue)
        {
            // Only a FieldStart node is added, and the field is not updated. Aspose.Words also
            // writes the field code, separator, result and field end, and updates the field.
            var field = new Field(fieldCode, fieldValue);
            var start = new FieldStart(Document, field) { Font = Font.Clone() };
            field.Start = start;
            paragraph.AppendChild(start);
            return field;
        }

        public BookmarkStart StartBookmark(string bookmarkName)
        {
            var b = new BookmarkStart(Document, bookmarkName);
            paragraph.AppendChild(b);
            return b;
        }

        public BookmarkEnd EndBookmark(string bookmarkName)
        {
            var b = new BookmarkEnd(Document, bookmarkName);
            paragraph.AppendChild(b);
            return b;
        }

        public void InsertHtml(string html) => InsertHtml(html, false);

        /// <summary>Writes simple HTML: b/strong, i/em, sup, sub, br and p; other tags are dropped and entities decoded.</summary>
        public void InsertHtml(string html, bool useBuilderFormatting)
        {
            if (string.IsNullOrEmpty(html)) return;
            // The useBuilderFormatting argument is not read here, so written text always takes the
            // builder's Font. Aspose.Words applies the builder's formatting only when that
            // argument is true.
            PushFont();
            foreach (Match m in Regex.Matches(html, @"<(/?)(\w+)[^>]*?(/?)>|[^<]+"))
            {
                if (!m.Value.StartsWith("<", StringComparison.Ordinal))
                {
                    Write(System.Net.WebUtility.HtmlDecode(m.Value));
                    continue;
                }
                bool close = m.Groups[1].Value == "/";
                switch (m.Groups[2].Value.ToLowerInvariant())
                {
                    case "b": case "strong": Font.Bold = !close; break;
                    case "i": case "em": Font.Italic = !close; break;
                    case "sup": Font.Superscript = !close; break;
                    case "sub": Font.Subscript = !close; break;
                    case "br": InsertBreak(BreakType.LineBreak); break;
                    case "p": if (close) InsertParagraph(); break;
                }
            }
            PopFont();
        }

        public void MoveToDocumentEnd() => MoveToStoryEnd(Document.LastSection.Body);

        public void MoveToDocumentStart() => MoveToStoryStart(Document.FirstSection.Body);

        public void MoveToSection(int sectionIndex) => MoveToStoryStart(Document.Sections[sectionIndex].Body);

        public void MoveToHeaderFooter(HeaderFooterType headerFooterType)
        {
            var section = CurrentSection;
            var hf = section.HeadersFooters[headerFooterType];
            if (hf == null)
            {
                hf = new HeaderFooter(Document, headerFooterType);
                section.HeadersFooters.Add(hf);
            }
            MoveToStoryEnd(hf);
        }

        public void MoveToParagraph(Paragraph p) => paragraph = p;

        private void MoveToStoryEnd(Story story)
        {
            var p = story.LastChild as Paragraph;
            if (p == null) { p = new Paragraph(Document); story.AppendChild(p); }
            paragraph = p;
        }

        private void MoveToStoryStart(Story story)
        {
            var p = story.FirstChild as Paragraph;
            if (p == null) { p = new Paragraph(Document); story.InsertAfter(p, null); }
            paragraph = p;
        }
    }
}
