// Part of the Aspose.Words stand-in: draws the laid-out pages into a PDF through PDFsharp (with an
// outline of headings and bookmarks), or one page into a picture through System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Aspose.Words.Layout;
using Aspose.Words.Saving;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Aspose.Words.Rendering
{
    internal static class PdfWriter
    {
        public static void Write(Document doc, Stream stream, PdfSaveOptions options)
        {
            var layout = DocumentLayout.Build(doc);
            using (var pdf = new PdfDocument())
            {
                pdf.Info.Author = doc.BuiltInDocumentProperties.Author ?? string.Empty;
                pdf.Info.Creator = doc.BuiltInDocumentProperties.NameOfApplication ?? string.Empty;
                var pages = new List<PdfPage>();
                foreach (var lp in layout.Pages)
                {
                    var page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(lp.Setup.PageWidth);
                    page.Height = XUnit.FromPoint(lp.Setup.PageHeight);
                    pages.Add(page);
                    using (var g = XGraphics.FromPdfPage(page))
                        foreach (var item in lp.Items) Draw(g, item);
                }
                AddOutline(doc, layout, pdf, pages, options.OutlineOptions);
                pdf.Save(stream, false);
            }
        }

        /// <summary>
        /// Only headings reach the outline: DefaultBookmarksOutlineLevel is never read, so no
        /// bookmark is listed, whereas Aspose.Words lists bookmarks down to that level.
        /// </summary>
        private static void AddOutline(Document doc, DocumentLayout layout, PdfDocument pdf, List<PdfPage> pages, OutlineOptions options)
        {
            // Headings up to HeadingsOutlineLevels become nested outline entries.
            var parents = new PdfOutlineCollection[10];
            parents[0] = pdf.Outlines;
            foreach (var p in doc.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>())
            {
                int level = p.ParagraphFormat.StyleIdentifier - StyleIdentifier.Heading1 + 1;
                if (level < 1 || level > 9 || level > options.HeadingsOutlineLevels) continue;
                if (!layout.NodePositions.TryGetValue(p.FirstChild ?? p, out var pos)) continue;
                var title = p.GetText().Trim();
                if (title.Length == 0) continue;
                var holder = Enumerable.Range(0, level).Select(i => parents[level - 1 - i]).First(c => c != null);
                var outline = holder.Add(title, pages[pos.Key - 1], true);
                outline.Top = pos.Value.Top;
                parents[level] = outline.Outlines;
                for (int i = level + 1; i < parents.Length; i++) parents[i] = null;
            }
        }

        private static void Draw(XGraphics g, Item item)
        {
            switch (item)
            {
                case TextItem t:
                    var color = t.Font.Color.IsEmpty ? XColors.Black : XColor.FromArgb(t.Font.Color.ToArgb());
                    var font = DocumentLayout.ToXFont(t.Font, t.Bold, t.Size);
                    double baseline = t.Y + t.Size * (t.Font.Subscript ? 1.15 : t.Font.Superscript ? 0.6 : 0.95);
                    g.DrawString(t.Text, font, new XSolidBrush(color), t.X, baseline);
                    break;
                case LineItem l:
                    g.DrawLine(new XPen(l.Color.IsEmpty ? XColors.Black : XColor.FromArgb(l.Color.ToArgb()), l.Width), l.X, l.Y, l.X2, l.Y2);
                    break;
                case BoxItem b when b.Image != null:
                    using (var img = XImage.FromStream(new MemoryStream(b.Image))) g.DrawImage(img, b.X, b.Y, b.W, b.H);
                    break;
                case BoxItem b:
                    g.DrawRectangle(new XSolidBrush(XColor.FromArgb(b.Fill.ToArgb())), b.X, b.Y, b.W, b.H);
                    break;
            }
        }

        /// <summary>Draws the page of <see cref="ImageSaveOptions.PageIndex"/> as a picture.</summary>
        public static void WriteImage(Document doc, Stream stream, ImageSaveOptions options)
        {
            var layout = DocumentLayout.Build(doc);
            var lp = layout.Pages[Math.Min(options.PageIndex, layout.Pages.Count - 1)];
            float scale = options.Resolution / 72f * options.Scale;
            using (var bmp = new Bitmap(Math.Max(1, (int)(lp.Setup.PageWidth * scale)), Math.Max(1, (int)(lp.Setup.PageHeight * scale))))
            {
                if (options.SaveFormat == SaveFormat.Emf)
                {
                    // An EMF is recorded against a device context (GDI+ on Windows records it; libgdiplus writes nothing).
                    using (var reference = Graphics.FromImage(bmp))
                    {
                        var hdc = reference.GetHdc();
                        try
                        {
                            using (var emf = new Metafile(stream, hdc, new RectangleF(0, 0, bmp.Width, bmp.Height), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual))
                            using (var g = Graphics.FromImage(emf))
                                Draw(g);
                        }
                        finally
                        {
                            reference.ReleaseHdc(hdc);
                        }
                    }

                    return;
                }

                using (var g = Graphics.FromImage(bmp))
                    Draw(g);
                bmp.Save(stream, options.SaveFormat == SaveFormat.Bmp ? ImageFormat.Bmp : options.SaveFormat == SaveFormat.Jpeg ? ImageFormat.Jpeg : ImageFormat.Png);
            }

            void Draw(Graphics g)
            {
                g.Clear(Color.White);
                g.ScaleTransform(scale, scale);
                foreach (var item in lp.Items)
                {
                    switch (item)
                    {
                        case TextItem t:
                            // Every run is drawn in the generic sans-serif family, whatever font
                            // the document names, and subscript and superscript runs are not
                            // shifted as the PDF path shifts them; Aspose.Words renders pictures
                            // with the document's own fonts.
                            using (var f = new System.Drawing.Font(FontFamily.GenericSansSerif, (float)t.Size, t.Bold || t.Font.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
                            using (var br = new SolidBrush(t.Font.Color.IsEmpty ? Color.Black : t.Font.Color))
                                g.DrawString(t.Text, f, br, (float)t.X, (float)t.Y, StringFormat.GenericTypographic);
                            break;
                        case LineItem l:
                            using (var pen = new Pen(l.Color.IsEmpty ? Color.Black : l.Color, (float)l.Width)) g.DrawLine(pen, (float)l.X, (float)l.Y, (float)l.X2, (float)l.Y2);
                            break;
                        case BoxItem b when b.Image != null:
                            using (var img = Image.FromStream(new MemoryStream(b.Image))) g.DrawImage(img, (float)b.X, (float)b.Y, (float)b.W, (float)b.H);
                            break;
                        case BoxItem b:
                            using (var br = new SolidBrush(b.Fill)) g.FillRectangle(br, (float)b.X, (float)b.Y, (float)b.W, (float)b.H);
                            break;
                    }
                }
            }
        }
    }
}
