// Part of the Aspose.Words stand-in: writes the document model as a .docx package through
// DocumentFormat.OpenXml (sections with page setup, headers and footers, styles, paragraphs, runs,
// tables, pictures, fields and bookmarks).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace Aspose.Words.Rendering
{
    internal sealed class DocxWriter
    {
        private readonly Dictionary<string, int> bookmarkIds = new Dictionary<string, int>();
        private OpenXmlPart part;
        private uint pictureId;

        public static void Write(Document doc, Stream stream)
        {
            var ms = new MemoryStream();
            using (var package = WordprocessingDocument.Create(ms, WordprocessingDocumentType.Document))
                new DocxWriter().Build(doc, package);
            ms.Position = 0;
            ms.CopyTo(stream);
        }

        private void Build(Document doc, WordprocessingDocument package)
        {
            var main = package.AddMainDocumentPart();
            AddStyles(main);
            package.PackageProperties.Creator = doc.BuiltInDocumentProperties.Author;
            var body = new W.Body();
            var sections = doc.Sections.ToList();
            for (int si = 0; si < sections.Count; si++)
            {
                var section = sections[si];
                part = main;
                var blocks = Blocks(section.Body, section.PageSetup.PageWidth - section.PageSetup.LeftMargin - section.PageSetup.RightMargin).ToList();
                var props = SectionProperties(main, section);
                if (si == sections.Count - 1)
                {
                    body.Append(blocks);
                    body.Append(props);
                }
                else
                {
                    // A section ends with a paragraph that carries its properties.
                    body.Append(blocks);
                    body.Append(new W.Paragraph(new W.ParagraphProperties(props)));
                }
            }
            main.Document = new W.Document(body);
            main.Document.Save();
        }

        private W.SectionProperties SectionProperties(MainDocumentPart main, Section section)
        {
            var ps = section.PageSetup;
            var props = new W.SectionProperties();
            foreach (var hf in section.HeadersFooters)
            {
                var type = hf.HeaderFooterType == HeaderFooterType.HeaderFirst || hf.HeaderFooterType == HeaderFooterType.FooterFirst ? W.HeaderFooterValues.First
                         : hf.HeaderFooterType == HeaderFooterType.HeaderEven || hf.HeaderFooterType == HeaderFooterType.FooterEven ? W.HeaderFooterValues.Even : W.HeaderFooterValues.Default;
                var width = ps.PageWidth - ps.LeftMargin - ps.RightMargin;
                if (hf.IsHeader)
                {
                    var hp = main.AddNewPart<HeaderPart>();
                    part = hp;
                    hp.Header = new W.Header(Blocks(hf, width).DefaultIfEmpty(new W.Paragraph()));
                    props.Append(new W.HeaderReference { Type = type, Id = main.GetIdOfPart(hp) });
                }
                else
                {
                    var fp = main.AddNewPart<FooterPart>();
                    part = fp;
                    fp.Footer = new W.Footer(Blocks(hf, width).DefaultIfEmpty(new W.Paragraph()));
                    props.Append(new W.FooterReference { Type = type, Id = main.GetIdOfPart(fp) });
                }
            }
            part = main;
            props.Append(new W.SectionType { Val = ps.SectionStart == SectionStart.Continuous ? W.SectionMarkValues.Continuous : W.SectionMarkValues.NextPage });
            props.Append(new W.PageSize { Width = Tw(ps.PageWidth), Height = Tw(ps.PageHeight), Orient = ps.Orientation == Orientation.Landscape ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait });
            props.Append(new W.PageMargin { Left = Tw(ps.LeftMargin), Right = Tw(ps.RightMargin), Top = (int)Tw(ps.TopMargin).Value, Bottom = (int)Tw(ps.BottomMargin).Value, Header = Tw(ps.HeaderDistance), Footer = Tw(ps.FooterDistance) });
            if (ps.RestartPageNumbering) props.Append(new W.PageNumberType { Start = ps.PageStartingNumber });
            if (ps.DifferentFirstPageHeaderFooter) props.Append(new W.TitlePage());
            return props;
        }

        private static UInt32Value Tw(double points) => (uint)Math.Max(0, Math.Round(points * 20));

        private IEnumerable<OpenXmlElement> Blocks(CompositeNode container, double width)
        {
            foreach (var child in container.ChildNodes)
            {
                // Only paragraphs, and tables with at least one row, are written, so any other
                // child node of a body, cell, header or footer is dropped; Aspose.Words saves
                // every node of the document.
                if (child is Paragraph p) yield return Paragraph(p);
                else if (child is Table t && t.Rows.Count > 0) yield return Table(t, width);
            }
        }

        private W.Paragraph Paragraph(Paragraph p)
        {
            var f = p.ParagraphFormat;
            var pPr = new W.ParagraphProperties();
            if (f.StyleIdentifier != StyleIdentifier.Normal) pPr.Append(new W.ParagraphStyleId { Val = f.StyleIdentifier == StyleIdentifier.User ? f.StyleName.Replace(" ", string.Empty) : f.StyleIdentifier.ToString() });
            if (f.KeepWithNext) pPr.Append(new W.KeepNext());
            pPr.Append(new W.SpacingBetweenLines
            {
                Before = Tw(f.SpaceBefore).ToString(), After = Tw(f.SpaceAfter).ToString(),
                Line = (f.LineSpacingRule == LineSpacingRule.Multiple ? (int)Math.Round(f.LineSpacing * 20) : (int)Tw(f.LineSpacing).Value).ToString(),
                LineRule = f.LineSpacingRule == LineSpacingRule.Exactly ? W.LineSpacingRuleValues.Exact : f.LineSpacingRule == LineSpacingRule.AtLeast ? W.LineSpacingRuleValues.AtLeast : W.LineSpacingRuleValues.Auto
            });
            if (f.LeftIndent > 0) pPr.Append(new W.Indentation { Left = Tw(f.LeftIndent).ToString() });
            pPr.Append(new W.Justification { Val = f.Alignment == ParagraphAlignment.Center ? W.JustificationValues.Center : f.Alignment == ParagraphAlignment.Right ? W.JustificationValues.Right : f.Alignment == ParagraphAlignment.Justify ? W.JustificationValues.Both : W.JustificationValues.Left });
            var para = new W.Paragraph(pPr);
            foreach (var node in p.ChildNodes)
            {
                switch (node)
                {
                    case FieldStart fs:
                        var result = new W.Run(RunProperties(fs.Font));
                        var lines = (fs.Field.Result ?? string.Empty).Split('\v');
                        for (int i = 0; i < lines.Length; i++)
                        {
                            if (i > 0) result.Append(new W.Break());
                            result.Append(Text(lines[i]));
                        }
                        para.Append(new W.SimpleField(result) { Instruction = " " + fs.Field.Code + " " });
                        break;
                    case Run r:
                        var run = new W.Run(RunProperties(r.Font));
                        var parts = r.Text.Split('\v');
                        for (int i = 0; i < parts.Length; i++)
                        {
                            if (i > 0) run.Append(new W.Break());
                            run.Append(Text(parts[i]));
                        }
                        para.Append(run);
                        break;
                    case BookmarkStart bs:
                        para.Append(new W.BookmarkStart { Name = bs.Name, Id = BookmarkId(bs.Name) });
                        break;
                    case BookmarkEnd be:
                        para.Append(new W.BookmarkEnd { Id = BookmarkId(be.Name) });
                        break;
                    // A shape without image bytes is left out of the output; Aspose.Words also
                    // saves shapes such as text boxes and drawn shapes that hold no picture.
                    case Shape s when s.ImageData.ImageBytes != null:
                        para.Append(new W.Run(Picture(s)));
                        break;
                }
            }
            if (p.PageBreakAfter) para.Append(new W.Run(new W.Break { Type = W.BreakValues.Page }));
            return para;
        }

        private string BookmarkId(string name)
        {
            if (!bookmarkIds.TryGetValue(name, out var id)) bookmarkIds[name] = id = bookmarkIds.Count;
            return id.ToString();
        }

        private static W.Text Text(string s) => new W.Text(s) { Space = SpaceProcessingModeValues.Preserve };

        private static W.RunProperties RunProperties(Font f)
        {
            var rPr = new W.RunProperties(new W.RunFonts { Ascii = f.Name, HighAnsi = f.Name, ComplexScript = f.Name });
            if (f.Bold) rPr.Append(new W.Bold());
            if (f.Italic) rPr.Append(new W.Italic());
            if (!f.Color.IsEmpty) rPr.Append(new W.Color { Val = $"{f.Color.R:X2}{f.Color.G:X2}{f.Color.B:X2}" });
            rPr.Append(new W.FontSize { Val = ((int)Math.Round(f.Size * 2)).ToString() });
            // Every underline kind other than None is written as a single underline; Aspose.Words
            // keeps the kind, such as double or dotted.
            if (f.Underline != Underline.None) rPr.Append(new W.Underline { Val = W.UnderlineValues.Single });
            if (f.Superscript || f.Subscript) rPr.Append(new W.VerticalTextAlignment { Val = f.Superscript ? W.VerticalPositionValues.Superscript : W.VerticalPositionValues.Subscript });
            return rPr;
        }

        private W.Drawing Picture(Shape s)
        {
            var isJpeg = ImageConverter.IsJpeg(s.ImageData.ImageBytes);
            ImagePart image;
            if (part is HeaderPart hp) image = hp.AddImagePart(isJpeg ? ImagePartType.Jpeg : ImagePartType.Png);
            else if (part is FooterPart fp) image = fp.AddImagePart(isJpeg ? ImagePartType.Jpeg : ImagePartType.Png);
            else image = ((MainDocumentPart)part).AddImagePart(isJpeg ? ImagePartType.Jpeg : ImagePartType.Png);
            using (var ms = new MemoryStream(s.ImageData.ImageBytes)) image.FeedData(ms);
            var rel = part.GetIdOfPart(image);
            long cx = (long)(s.Width * 12700), cy = (long)(s.Height * 12700);
            var id = ++pictureId;
            return new W.Drawing(new DW.Inline(
                new DW.Extent { Cx = cx, Cy = cy },
                new DW.DocProperties { Id = id, Name = "Picture " + id },
                new A.Graphic(new A.GraphicData(
                    new PIC.Picture(
                        new PIC.NonVisualPictureProperties(new PIC.NonVisualDrawingProperties { Id = id, Name = "image" + id }, new PIC.NonVisualPictureDrawingProperties()),
                        new PIC.BlipFill(new A.Blip { Embed = rel }, new A.Stretch(new A.FillRectangle())),
                        new PIC.ShapeProperties(new A.Transform2D(new A.Offset { X = 0, Y = 0 }, new A.Extents { Cx = cx, Cy = cy }), new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
                { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
            { DistanceFromTop = 0, DistanceFromBottom = 0, DistanceFromLeft = 0, DistanceFromRight = 0 });
        }

        private W.Table Table(Table t, double width)
        {
            var widths = DocumentLayout.ColumnWidths(t, width - t.LeftIndent, out var tableWidth);
            var table = new W.Table(new W.TableProperties(
                new W.TableWidth { Width = Tw(tableWidth).ToString(), Type = W.TableWidthUnitValues.Dxa },
                new W.TableJustification { Val = t.Alignment == TableAlignment.Center ? W.TableRowAlignmentValues.Center : t.Alignment == TableAlignment.Right ? W.TableRowAlignmentValues.Right : W.TableRowAlignmentValues.Left },
                new W.TableIndentation { Width = (int)Tw(t.LeftIndent).Value, Type = W.TableWidthUnitValues.Dxa },
                new W.TableLayout { Type = W.TableLayoutValues.Fixed }));
            table.Append(new W.TableGrid(widths.Select(w => new W.GridColumn { Width = Tw(w).ToString() })));
            foreach (var row in t.Rows)
            {
                var rf = row.RowFormat;
                var trPr = new W.TableRowProperties();
                if (!rf.AllowBreakAcrossPages) trPr.Append(new W.CantSplit());
                if (rf.HeadingFormat) trPr.Append(new W.TableHeader());
                if (rf.HeightRule != HeightRule.Auto && rf.Height > 0) trPr.Append(new W.TableRowHeight { Val = Tw(rf.Height), HeightType = rf.HeightRule == HeightRule.Exactly ? W.HeightRuleValues.Exact : W.HeightRuleValues.AtLeast });
                var tr = new W.TableRow(trPr);
                var cells = row.Cells.ToList();
                for (int i = 0; i < cells.Count; i++)
                {
                    var cf = cells[i].CellFormat;
                    if (cf.HorizontalMerge == CellMerge.Previous && i > 0) continue;
                    int span = 1;
                    while (i + span < cells.Count && cells[i + span].CellFormat.HorizontalMerge == CellMerge.Previous) span++;
                    double w = widths.Skip(i).Take(span).Sum();
                    var tcPr = new W.TableCellProperties(new W.TableCellWidth { Width = Tw(w).ToString(), Type = W.TableWidthUnitValues.Dxa });
                    if (span > 1) tcPr.Append(new W.GridSpan { Val = span });
                    if (cf.VerticalMerge != CellMerge.None) tcPr.Append(new W.VerticalMerge { Val = cf.VerticalMerge == CellMerge.First ? W.MergedCellValues.Restart : W.MergedCellValues.Continue });
                    tcPr.Append(new W.TableCellBorders(Border<W.TopBorder>(cf.Borders.Top), Border<W.LeftBorder>(cf.Borders.Left), Border<W.BottomBorder>(cf.Borders.Bottom), Border<W.RightBorder>(cf.Borders.Right)));
                    var fill = cf.Shading.BackgroundPatternColor;
                    if (!fill.IsEmpty) tcPr.Append(new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = $"{fill.R:X2}{fill.G:X2}{fill.B:X2}" });
                    tcPr.Append(new W.TableCellMargin(new W.TopMargin { Width = Tw(cf.TopPadding).ToString(), Type = W.TableWidthUnitValues.Dxa }, new W.LeftMargin { Width = Tw(cf.LeftPadding).ToString(), Type = W.TableWidthUnitValues.Dxa },
                                                      new W.BottomMargin { Width = Tw(cf.BottomPadding).ToString(), Type = W.TableWidthUnitValues.Dxa }, new W.RightMargin { Width = Tw(cf.RightPadding).ToString(), Type = W.TableWidthUnitValues.Dxa }));
                    tcPr.Append(new W.TableCellVerticalAlignment { Val = cf.VerticalAlignment == CellVerticalAlignment.Center ? W.TableVerticalAlignmentValues.Center : cf.VerticalAlignment == CellVerticalAlignment.Bottom ? W.TableVerticalAlignmentValues.Bottom : W.TableVerticalAlignmentValues.Top });
                    var tc = new W.TableCell(tcPr);
                    var content = Blocks(cells[i], w).ToList();
                    // A cell must end with a paragraph.
                    if (!(content.LastOrDefault() is W.Paragraph)) content.Add(new W.Paragraph());
                    tc.Append(content);
                    tr.Append(tc);
                }
                table.Append(tr);
            }
            return table;
        }

        private static T Border<T>(Border b) where T : W.BorderType, new()
        {
            if (!b.IsVisible) return new T { Val = W.BorderValues.Nil };
            return new T
            {
                Val = b.LineStyle == LineStyle.Double ? W.BorderValues.Double : b.LineStyle == LineStyle.Dot ? W.BorderValues.Dotted : W.BorderValues.Single,
                Size = (uint)Math.Max(2, Math.Round(b.LineWidth * 8)),
                Color = b.Color.IsEmpty ? "auto" : $"{b.Color.R:X2}{b.Color.G:X2}{b.Color.B:X2}"
            };
        }

        private static void AddStyles(MainDocumentPart main)
        {
            // The styles part is always this fixed set, with Arial at 10 points, nine headings and
            // a few plain styles, and it does not come from the document; Aspose.Words writes the
            // document's own style definitions.
            var styles = new W.Styles(new W.DocDefaults(
                new W.RunPropertiesDefault(new W.RunPropertiesBaseStyle(new W.RunFonts { Ascii = "Arial", HighAnsi = "Arial" }, new W.FontSize { Val = "20" })),
                new W.ParagraphPropertiesDefault(new W.ParagraphPropertiesBaseStyle(new W.SpacingBetweenLines { After = "0" }))));
            styles.Append(new W.Style(new W.StyleName { Val = "Normal" }, new W.PrimaryStyle()) { Type = W.StyleValues.Paragraph, StyleId = "Normal", Default = true });
            int[] sizes = { 28, 26, 24, 22, 20, 20, 20, 20, 20 };
            for (int i = 1; i <= 9; i++)
                styles.Append(new W.Style(new W.StyleName { Val = "heading " + i }, new W.BasedOn { Val = "Normal" }, new W.NextParagraphStyle { Val = "Normal" }, new W.PrimaryStyle(),
                                          new W.StyleParagraphProperties(new W.KeepNext(), new W.SpacingBetweenLines { Before = "120", After = "60" }, new W.OutlineLevel { Val = i - 1 }),
                                          new W.StyleRunProperties(new W.Bold(), new W.FontSize { Val = sizes[i - 1].ToString() }))
                { Type = W.StyleValues.Paragraph, StyleId = "Heading" + i });
            foreach (var name in new[] { "BodyText", "NoSpacing", "Title", "Caption", "Figures" })
                styles.Append(new W.Style(new W.StyleName { Val = name }, new W.BasedOn { Val = "Normal" }) { Type = W.StyleValues.Paragraph, StyleId = name });
            main.AddNewPart<StyleDefinitionsPart>().Styles = styles;
        }
    }
}
