// Part of the Aspose.Words stand-in: lays the document model out on pages (text wrapping, tables
// split by rows with repeated heading rows, pictures, headers and footers, page numbers). The PDF
// and picture writers draw the result; LayoutCollector reads node positions from it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace Aspose.Words.Layout
{
    internal abstract class Item
    {
        public double X, Y;

        public abstract Item Moved(double dx, double dy);
    }

    internal sealed class TextItem : Item
    {
        public string Text;
        public Font Font;
        public bool Bold;
        public double Size;

        public override Item Moved(double dx, double dy) { var t = (TextItem)MemberwiseClone(); t.X += dx; t.Y += dy; return t; }
    }

    internal sealed class LineItem : Item
    {
        public double X2, Y2, Width;
        public Color Color;

        public override Item Moved(double dx, double dy) { var t = (LineItem)MemberwiseClone(); t.X += dx; t.Y += dy; t.X2 += dx; t.Y2 += dy; return t; }
    }

    internal sealed class BoxItem : Item
    {
        public double W, H;
        public Color Fill;
        public byte[] Image;

        public override Item Moved(double dx, double dy) { var t = (BoxItem)MemberwiseClone(); t.X += dx; t.Y += dy; return t; }
    }

    /// <summary>A horizontal strip of content (a text line or a table row) placed on a page as a whole.</summary>
    internal sealed class Slice
    {
        public double Height;
        public readonly List<Item> Items = new List<Item>();
        public readonly List<KeyValuePair<Node, RectangleF>> Nodes = new List<KeyValuePair<Node, RectangleF>>();
        public bool BreakAfter;
        public List<Slice> RepeatHeader;
        public bool IsHeaderRow;
        public Table Table;
    }

    internal sealed class LaidOutPage
    {
        public PageSetup Setup;
        public int Number;
        public Section Section;
        public bool FirstOfSection;
        public readonly List<Item> Items = new List<Item>();
    }

    internal sealed class DocumentLayout
    {
        public readonly List<LaidOutPage> Pages = new List<LaidOutPage>();
        public readonly Dictionary<Node, KeyValuePair<int, RectangleF>> NodePositions = new Dictionary<Node, KeyValuePair<int, RectangleF>>();

        private static XGraphics measure;

        private DocumentLayout() { }

        public static DocumentLayout Build(Document doc)
        {
            FontSetup.Ensure();
            var layout = new DocumentLayout();
            layout.Run(doc);
            return layout;
        }

        internal static XFont ToXFont(Font f, bool bold, double size)
        {
            var style = (bold || f.Bold ? XFontStyleEx.Bold : 0) | (f.Italic ? XFontStyleEx.Italic : 0);
            // Every run is measured and drawn in the one FontSetup family, with only bold, italic
            // and size taken from the run, so Font.Name has no effect here; Aspose.Words renders
            // each run in its named font or in a substitute chosen for it.
            return new XFont(FontSetup.Family, size <= 0 ? 10 : size, style);
        }

        private static double Width(string s, XFont font)
        {
            if (measure == null) measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
            return measure.MeasureString(s, font).Width;
        }

        private void Run(Document doc)
        {
            LaidOutPage page = null;
            double y = 0;
            int number = 0;
            foreach (var section in doc.Sections)
            {
                var ps = section.PageSetup;
                bool newPage = page == null || ps.SectionStart != SectionStart.Continuous;
                if (ps.RestartPageNumbering) number = ps.PageStartingNumber - 1;
                double top = 0, bottom = 0;
                bool first = true;
                void NewPage()
                {
                    page = new LaidOutPage { Setup = ps, Number = ++number, Section = section, FirstOfSection = first };
                    first = false;
                    Pages.Add(page);
                    var header = HeaderFooterOf(section, page.FirstOfSection, true);
                    var footer = HeaderFooterOf(section, page.FirstOfSection, false);
                    top = Math.Max(ps.TopMargin, header == null ? 0 : ps.HeaderDistance + Measure(header, ps.PageWidth - ps.LeftMargin - ps.RightMargin).Sum(s => s.Height));
                    bottom = ps.PageHeight - Math.Max(ps.BottomMargin, footer == null ? 0 : ps.FooterDistance + Measure(footer, ps.PageWidth - ps.LeftMargin - ps.RightMargin).Sum(s => s.Height));
                    y = top;
                }
                if (newPage) NewPage();
                else
                {
                    first = false;
                    top = ps.TopMargin;
                    bottom = ps.PageHeight - ps.BottomMargin;
                }
                var width = ps.PageWidth - ps.LeftMargin - ps.RightMargin;
                Slice lastHeaderOwner = null;
                foreach (var slice in Measure(section.Body, width))
                {
                    // A row or line taller than the space between top and bottom is still placed
                    // whole on the new page, so table rows are never split across pages here;
                    // Aspose.Words splits a row over pages when RowFormat.AllowBreakAcrossPages is
                    // true.
                    if (y + slice.Height > bottom && y > top)
                    {
                        NewPage();
                        if (slice.RepeatHeader != null && !slice.IsHeaderRow)
                            foreach (var h in slice.RepeatHeader) { Place(h, page, ps.LeftMargin, y, false); y += h.Height; }
                    }
                    Place(slice, page, ps.LeftMargin, y, true);
                    y += slice.Height;
                    lastHeaderOwner = slice;
                    if (slice.BreakAfter) NewPage();
                }
            }

            // Headers and footers are laid out last, when the page count is known.
            foreach (var p in Pages)
            {
                var ps = p.Setup;
                var width = ps.PageWidth - ps.LeftMargin - ps.RightMargin;
                var header = HeaderFooterOf(p.Section, p.FirstOfSection, true);
                var footer = HeaderFooterOf(p.Section, p.FirstOfSection, false);
                if (header != null)
                {
                    double hy = ps.HeaderDistance;
                    foreach (var s in Measure(header, width, p.Number, Pages.Count)) { Place(s, p, ps.LeftMargin, hy, false); hy += s.Height; }
                }
                if (footer != null)
                {
                    var slices = Measure(footer, width, p.Number, Pages.Count);
                    double fy = ps.PageHeight - ps.FooterDistance - slices.Sum(s => s.Height);
                    foreach (var s in slices) { Place(s, p, ps.LeftMargin, fy, false); fy += s.Height; }
                }
            }
        }

        private static HeaderFooter HeaderFooterOf(Section section, bool firstPage, bool header)
        {
            // A section without its own header or footer shows the one of the section before it.
            var type = firstPage && section.PageSetup.DifferentFirstPageHeaderFooter
                ? (header ? HeaderFooterType.HeaderFirst : HeaderFooterType.FooterFirst)
                : (header ? HeaderFooterType.HeaderPrimary : HeaderFooterType.FooterPrimary);
            for (Node n = section; n != null; n = n.PreviousSibling)
            {
                var hf = ((Section)n).HeadersFooters[type];
                if (hf != null) return hf.HasChildNodes && hf.GetText().Trim().Length + hf.GetChildNodes(NodeType.Shape, true).Count > 0 ? hf : null;
            }
            return null;
        }

        private void Place(Slice s, LaidOutPage page, double x, double y, bool record)
        {
            foreach (var item in s.Items) page.Items.Add(item.Moved(x, y));
            if (!record) return;
            foreach (var n in s.Nodes)
                if (!NodePositions.ContainsKey(n.Key))
                    NodePositions[n.Key] = new KeyValuePair<int, RectangleF>(Pages.Count, new RectangleF((float)(n.Value.X + x), (float)(n.Value.Y + y), n.Value.Width, n.Value.Height));
        }

        private int pageNumber, pageCount;

        private List<Slice> Measure(CompositeNode container, double width, int pageNo = 1, int pages = 1)
        {
            pageNumber = pageNo;
            pageCount = pages;
            var list = new List<Slice>();
            foreach (var child in container.ChildNodes)
            {
                if (child is Paragraph p) list.AddRange(MeasureParagraph(p, width));
                else if (child is Table t) list.AddRange(MeasureTable(t, width));
            }
            return list;
        }

        private static double StyleSize(Paragraph p, double size)
        {
            switch (p.ParagraphFormat.StyleIdentifier)
            {
                case StyleIdentifier.Heading1: return Math.Max(size, 14);
                case StyleIdentifier.Heading2: return Math.Max(size, 13);
                case StyleIdentifier.Heading3: return Math.Max(size, 12);
                default: return size;
            }
        }

        private IEnumerable<Slice> MeasureParagraph(Paragraph p, double width)
        {
            var fmt = p.ParagraphFormat;
            bool heading = fmt.IsHeading;
            width -= fmt.LeftIndent;
            var lines = new List<Slice>();
            var line = new Slice();
            double x = 0, lineH = 0;
            var pending = new List<Node>();
            double defaultH = StyleSize(p, p.ParagraphBreakFont.Size) * 1.2;

            void EndLine()
            {
                if (lineH <= 0) lineH = defaultH;
                // ParagraphAlignment.Justify gets no shift and no extra spacing, so justified
                // lines come out left-aligned; Aspose.Words stretches each justified line except
                // the last to the full width.
                double shift = fmt.Alignment == ParagraphAlignment.Center ? (width - x) / 2 : fmt.Alignment == ParagraphAlignment.Right ? width - x : 0;
                shift = Math.Max(0, shift) + fmt.LeftIndent;
                var moved = line.Items.Select(i => i.Moved(shift, 0)).ToList();
                line.Items.Clear();
                foreach (var i in moved)
                {
                    if (i is TextItem t) t.Y += lineH - t.Size * 1.2;
                    else if (i is BoxItem b) b.Y += lineH - b.H;
                    line.Items.Add(i);
                }
                line.Height = lineH;
                // Under LineSpacingRule.Multiple the LineSpacing value is ignored and the line
                // keeps its own height; Aspose.Words scales the line by LineSpacing / 12, so 24
                // gives double spacing.
                if (fmt.LineSpacingRule == LineSpacingRule.Exactly) line.Height = fmt.LineSpacing;
                else if (fmt.LineSpacingRule == LineSpacingRule.AtLeast) line.Height = Math.Max(lineH, fmt.LineSpacing);
                lines.Add(line);
                line = new Slice();
                x = 0;
                lineH = 0;
            }

            foreach (var node in p.ChildNodes)
            {
                if (node is BookmarkStart || node == p.FirstChild) line.Nodes.Add(new KeyValuePair<Node, RectangleF>(node, new RectangleF((float)x, 0, (float)width, (float)defaultH)));
                // Every shape is put inline in the line flow at its own size, whatever its wrap
                // type or anchor; Aspose.Words places floating shapes at their set position and
                // wraps text around them.
                if (node is Shape shape)
                {
                    if (x > 0 && x + shape.Width > width) EndLine();
                    line.Items.Add(new BoxItem { X = x, Y = 0, W = shape.Width, H = shape.Height, Image = shape.ImageData.ImageBytes });
                    x += shape.Width;
                    lineH = Math.Max(lineH, shape.Height);
                    continue;
                }
                if (!(node is Run run)) continue;
                var text = run is FieldStart fs ? FieldText(fs.Field) : run.Text;
                var size = StyleSize(p, run.Font.Superscript || run.Font.Subscript ? run.Font.Size * 0.65 : run.Font.Size);
                var font = ToXFont(run.Font, heading, size);
                var segments = text.Split('\v');
                for (int si = 0; si < segments.Length; si++)
                {
                    if (si > 0) EndLine();
                    foreach (var word in SplitWords(segments[si]))
                    {
                        var w = Width(word, font);
                        if (x > 0 && x + w > width && word.Trim().Length > 0) EndLine();
                        if (x == 0 && word.Trim().Length == 0 && lines.Count > 0) continue;
                        line.Items.Add(new TextItem { X = x, Y = 0, Text = word, Font = run.Font, Bold = heading, Size = size });
                        x += w;
                        lineH = Math.Max(lineH, size * 1.2);
                    }
                }
            }
            EndLine();
            lines[0].Height += fmt.SpaceBefore;
            foreach (var i in lines[0].Items) i.Y += fmt.SpaceBefore;
            lines[lines.Count - 1].Height += fmt.SpaceAfter + (heading ? 4 : 0);
            lines[lines.Count - 1].BreakAfter = p.PageBreakAfter;
            return lines;
        }

        private string FieldText(Field f)
        {
            switch (f.Type)
            {
                case FieldType.FieldPage: return pageNumber.ToString();
                case FieldType.FieldNumPages: return pageCount.ToString();
                default: return f.Result ?? string.Empty;
            }
        }

        private static IEnumerable<string> SplitWords(string text)
        {
            int start = 0;
            for (int i = 0; i < text.Length; i++)
                if (text[i] == ' ')
                {
                    yield return text.Substring(start, i - start + 1);
                    start = i + 1;
                }
            if (start < text.Length) yield return text.Substring(start);
        }

        /// <summary>Column widths of a table: preferred cell widths where given, the rest shared out, all fitted into the table width.</summary>
        internal static double[] ColumnWidths(Table table, double available, out double tableWidth)
        {
            var rows = table.Rows.ToList();
            int cols = rows.Count == 0 ? 0 : rows.Max(r => r.Cells.Count());
            tableWidth = table.PreferredWidth.Resolve(available) ?? available;
            var widths = new double?[cols];
            foreach (var r in rows)
            {
                int i = 0;
                foreach (var c in r.Cells)
                {
                    if (widths[i] == null) widths[i] = c.CellFormat.PreferredWidth.Resolve(tableWidth);
                    i++;
                }
            }
            double known = widths.Where(w => w.HasValue).Sum(w => w.Value);
            int unknown = widths.Count(w => !w.HasValue);
            if (table.PreferredWidth.Type == PreferredWidthType.Auto && unknown == 0) tableWidth = Math.Min(known, available);
            double rest = unknown == 0 ? 0 : Math.Max(tableWidth - known, unknown * 20) / unknown;
            var result = widths.Select(w => w ?? rest).ToArray();
            double sum = result.Sum();
            if (sum > available || table.PreferredWidth.Type != PreferredWidthType.Auto && sum > 0 && Math.Abs(sum - tableWidth) > 0.5)
            {
                double target = Math.Min(available, table.PreferredWidth.Type == PreferredWidthType.Auto ? sum : tableWidth);
                for (int i = 0; i < result.Length; i++) result[i] *= target / sum;
            }
            tableWidth = result.Sum();
            return result;
        }

        private IEnumerable<Slice> MeasureTable(Table table, double available)
        {
            var widths = ColumnWidths(table, available - table.LeftIndent, out var tableWidth);
            double offset = table.LeftIndent + (table.Alignment == TableAlignment.Center ? (available - tableWidth) / 2 : table.Alignment == TableAlignment.Right ? available - tableWidth : 0);
            var header = new List<Slice>();
            var result = new List<Slice>();
            foreach (var row in table.Rows)
            {
                var slice = new Slice { Table = table, IsHeaderRow = row.RowFormat.HeadingFormat && result.Count == header.Count };
                var cells = row.Cells.ToList();
                var spans = new List<KeyValuePair<Cell, double>>();
                for (int i = 0; i < cells.Count; i++)
                {
                    var w = i < widths.Length ? widths[i] : 0;
                    if (cells[i].CellFormat.HorizontalMerge == CellMerge.Previous && spans.Count > 0)
                        spans[spans.Count - 1] = new KeyValuePair<Cell, double>(spans[spans.Count - 1].Key, spans[spans.Count - 1].Value + w);
                    else spans.Add(new KeyValuePair<Cell, double>(cells[i], w));
                }
                var contents = spans.Select(s =>
                {
                    var cf = s.Key.CellFormat;
                    return cf.VerticalMerge == CellMerge.Previous ? new List<Slice>() : Measure(s.Key, Math.Max(1, s.Value - cf.LeftPadding - cf.RightPadding), pageNumber, pageCount);
                }).ToList();
                double h = spans.Select((s, i) => contents[i].Sum(c => c.Height) + s.Key.CellFormat.TopPadding + s.Key.CellFormat.BottomPadding).DefaultIfEmpty(0).Max();
                if (row.RowFormat.HeightRule == HeightRule.Exactly && row.RowFormat.Height > 0) h = row.RowFormat.Height;
                else if (row.RowFormat.HeightRule == HeightRule.AtLeast) h = Math.Max(h, row.RowFormat.Height);
                slice.Height = h;
                double x = offset;
                for (int i = 0; i < spans.Count; i++)
                {
                    var cell = spans[i].Key;
                    var cf = cell.CellFormat;
                    double w = spans[i].Value;
                    var fill = cf.Shading.BackgroundPatternColor;
                    if (!fill.IsEmpty && fill.ToArgb() != Color.White.ToArgb()) slice.Items.Add(new BoxItem { X = x, Y = 0, W = w, H = h, Fill = fill });
                    double contentH = contents[i].Sum(c => c.Height);
                    double cy = cf.TopPadding + (cf.VerticalAlignment == CellVerticalAlignment.Center ? (h - contentH - cf.TopPadding - cf.BottomPadding) / 2 : cf.VerticalAlignment == CellVerticalAlignment.Bottom ? h - contentH - cf.TopPadding - cf.BottomPadding : 0);
                    foreach (var c in contents[i])
                    {
                        foreach (var item in c.Items) slice.Items.Add(item.Moved(x + cf.LeftPadding, cy));
                        foreach (var n in c.Nodes) slice.Nodes.Add(new KeyValuePair<Node, RectangleF>(n.Key, new RectangleF((float)(n.Value.X + x + cf.LeftPadding), (float)(n.Value.Y + cy), n.Value.Width, n.Value.Height)));
                        cy += c.Height;
                    }
                    var b = cf.Borders;
                    if (b.Top.IsVisible) slice.Items.Add(new LineItem { X = x, Y = 0, X2 = x + w, Y2 = 0, Width = b.Top.LineWidth, Color = b.Top.Color });
                    if (b.Bottom.IsVisible) slice.Items.Add(new LineItem { X = x, Y = h, X2 = x + w, Y2 = h, Width = b.Bottom.LineWidth, Color = b.Bottom.Color });
                    if (b.Left.IsVisible) slice.Items.Add(new LineItem { X = x, Y = 0, X2 = x, Y2 = h, Width = b.Left.LineWidth, Color = b.Left.Color });
                    if (b.Right.IsVisible) slice.Items.Add(new LineItem { X = x + w, Y = 0, X2 = x + w, Y2 = h, Width = b.Right.LineWidth, Color = b.Right.Color });
                    x += w;
                }
                slice.Nodes.Insert(0, new KeyValuePair<Node, RectangleF>(row, new RectangleF((float)offset, 0, (float)tableWidth, (float)h)));
                if (slice.IsHeaderRow) header.Add(slice);
                slice.RepeatHeader = header;
                result.Add(slice);
            }
            if (result.Count > 0) result[0].Nodes.Insert(0, new KeyValuePair<Node, RectangleF>(table, new RectangleF((float)offset, 0, (float)tableWidth, (float)result[0].Height)));
            return result;
        }
    }

    /// <summary>Finds a TrueType font on this machine for the PDF writer (Arial, Liberation Sans or DejaVu Sans).</summary>
    internal sealed class FontSetup : IFontResolver
    {
        public const string Family = "ReportSans";
        private static readonly object Sync = new object();
        private static bool done;
        private readonly Dictionary<string, string> files = new Dictionary<string, string>();

        public static void Ensure()
        {
            lock (Sync)
            {
                if (done) return;
                done = true;
                if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new FontSetup();
            }
        }

        private FontSetup()
        {
            var dirs = new[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts", "/usr/local/share/fonts", "/Library/Fonts" };
            var all = dirs.Where(d => !string.IsNullOrEmpty(d) && Directory.Exists(d))
                          .SelectMany(d => Directory.EnumerateFiles(d, "*.ttf", SearchOption.AllDirectories)).ToList();
            string Find(params string[] names) => names.Select(n => all.FirstOrDefault(f => string.Equals(Path.GetFileName(f), n, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(f => f != null);
            files["R"] = Find("arial.ttf", "LiberationSans-Regular.ttf", "DejaVuSans.ttf") ?? all.FirstOrDefault();
            files["B"] = Find("arialbd.ttf", "LiberationSans-Bold.ttf", "DejaVuSans-Bold.ttf") ?? files["R"];
            files["I"] = Find("ariali.ttf", "LiberationSans-Italic.ttf", "DejaVuSans-Oblique.ttf") ?? files["R"];
            files["BI"] = Find("arialbi.ttf", "LiberationSans-BoldItalic.ttf", "DejaVuSans-BoldOblique.ttf") ?? files["B"];
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo((bold ? "B" : string.Empty) + (italic ? "I" : string.Empty) is var k && k.Length > 0 ? k : "R");

        public byte[] GetFont(string faceName)
        {
            var path = files.TryGetValue(faceName, out var f) ? f : files["R"];
            if (path == null) throw new InvalidOperationException("No TrueType font found for the PDF report.");
            return File.ReadAllBytes(path);
        }
    }
}
