/*
 * Inserts an SVG drawing into an Aspose.Words document as a bordered table, using the shared
 * DocumentBuilder. The first row holds the image across two merged cells. An optional second row
 * holds top and bottom texts split 60/40, and an optional last row holds a numbered "Figure"
 * caption. Sizes come from the page setup through CalculateDrawingSize. Drawings that share a pack
 * name are made square, and the renderer starts a new page whenever the per-page count fills.
 * SetBorders runs only after every row is written, because the borders, paddings and row height it
 * sets depend on the final row count.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using Color = System.Drawing.Color;
using Resources = MeldaZa.CoreAssets.GUI.Reporter.Core.Resources.Localization;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf {
    public sealed class SvgInsertHelper {
        /// <summary>
        /// Border line width in points, used for every framed side.
        /// </summary>
        private const double BORDER_WIDTH = 0.3d;
        /// <summary>
        /// Used as cell padding and as table indent, and twice over as the space added around the
        /// drawing's width.
        /// </summary>
        private const double MARGIN_HORIZONTAL = 10d;
        /// <summary>
        /// Padding between text cells in the second and third rows.
        /// </summary>
        private const double MARGIN_BUTWEEN_CELLS = 4d;
        private readonly PagedRenderer _renderer;
        /// <summary>
        /// Counts drawings inserted so far under each pack name, for the life of this helper.
        /// </summary>
        private readonly Dictionary<string, int> _packs;
        private DocumentBuilder _builder;

        public SvgInsertHelper(DocumentBuilder builder, PagedRenderer renderer) {
            _renderer = renderer;
            Builder = builder;
            _packs = new Dictionary<string, int>();
        }

        public DocumentBuilder Builder {
            get => _builder;
            private set => _builder = value;
        }

        /// <summary>
        /// A landscape page takes one packed drawing; a portrait or square page takes two.
        /// </summary>
        public int NumberOfDrawingsPerPage => Builder.PageSetup.PageWidth > Builder.PageSetup.PageHeight ? 1 : 2;

        /// <summary>
        /// Does nothing for a blank bookmark name. The default single-space text gives the bookmark
        /// some content to enclose, and the paragraph formatting is cleared afterwards so NoSpacing
        /// does not carry over.
        /// </summary>
        public void WriteBookmark(string bookmark, string text = " ") {
            if (!string.IsNullOrWhiteSpace(bookmark)) {
                Builder.StartBookmark(bookmark);
                Builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.NoSpacing;
                Builder.Write(text);
                Builder.EndBookmark(bookmark);
                Builder.ParagraphFormat.ClearFormatting();
            }
        }

        /// <summary>
        /// Drawing size scaled by multiplier. Both sides start from the same page dimension:
        /// PageWidth on a portrait page, PageHeight on a landscape one. The width is that
        /// dimension less the left and right margins; the height is that dimension less the top
        /// and bottom margins, cut to 70%. Example: a portrait 595x842 page with 72pt margins and
        /// multiplier 1 gives 451 x 315.7. With expandToSquare the height is the width.
        /// </summary>
        public Size CalculateDrawingSize(double multiplier, bool expandToSquare = false) {
            PageSetup pgSetup = Builder.PageSetup;
            var pageWidth = pgSetup.Orientation == Orientation.Portrait ? pgSetup.PageWidth : pgSetup.PageHeight;
            var pageHeight = pgSetup.Orientation == Orientation.Landscape ? pgSetup.PageHeight : pgSetup.PageWidth;
            double w = (pageWidth - pgSetup.LeftMargin - pgSetup.RightMargin) * multiplier;
            double h = (pageHeight - pgSetup.TopMargin - pgSetup.BottomMargin) * multiplier * 0.7d;
            if (expandToSquare) {
                h = w;
            }

            if (w <= 0 || h <= 0) {
                throw new Exception(Resources.Localization.StringNotEnoughSpaceToPrepareTheDrawing.Dot());
            }

            return new Size(w, h);
        }

        /// <summary>
        /// Subtracts 2 * MARGIN_HORIZONTAL = 20 from each side, so 451 x 315.7 becomes 431 x 295.7.
        /// It throws if either side is under 20 before the cut.
        /// </summary>
        public Size CalculateInnerSize(double multiplier, bool expandToSquare = false) {
            Size size = CalculateDrawingSize(multiplier, expandToSquare);

            const double minDrawingSide = MARGIN_HORIZONTAL * 2;
            if (size.Width < minDrawingSide || size.Height < minDrawingSide) {
                throw new Exception(Resources.Localization.StringNotEnoughSpaceToPrepareTheDrawing.Dot());
            }

            size.Height -= minDrawingSide;
            size.Width -= minDrawingSide;

            return size;
        }

        public void InsertSvgDrawing(ReporterState.Drawing drawing,
                                     bool keepAspectRatio = true,
                                     double multiplier = 0.87,
                                     string topText = null,
                                     string caption = null,
                                     string screenBookmark = null,
                                     string bottomText = null,
                                     string packName = null,
                                     double? minWidth = null) {
            if (drawing == null) {
                throw new ArgumentNullException(nameof(drawing));
            }

            if (!string.IsNullOrWhiteSpace(packName)) {
                // With two drawings per page, pack indexes 0 and 1 pass through and index 2 starts
                // a new page, so the third, fifth, and later odd-numbered drawings each open a
                // page. The first drawing of a pack never forces a break.
                int packIndex = _packs.GetValueOrDefault(packName, 0);
                if (packIndex > 0 && packIndex % NumberOfDrawingsPerPage == 0) {
                    _renderer.NewPage();
                }

                _packs[packName] = packIndex + 1;
            }

            // With keepAspectRatio the size comes from the page, not from the drawing. Otherwise
            // the drawing's ActualSize is used as it is.
            Size sz = keepAspectRatio ? CalculateDrawingSize(multiplier) : drawing.ActualSize;

            Builder.ParagraphFormat.Alignment = ParagraphAlignment.Center;

            WriteBookmark(screenBookmark, " ");
            if (!string.IsNullOrWhiteSpace(screenBookmark)) {
                // Records the screenshot bookmark in the context map, with the caption, or an
                // empty string, as its title and Heading2 as its style.
                _renderer.ContextCore.Map.Add(new ReporterState.BookmarkEntry(screenBookmark, caption ?? string.Empty, null, StyleIdentifier.Heading2) { IsScreenshoot = true });
            }

            // First row: two cells merged horizontally, and the image goes in the first.
            Table tbl = Builder.StartTable();

            Cell cell = Builder.InsertCell();
            cell.CellFormat.HorizontalMerge = CellMerge.First;

            // Packed drawings are squared to the ceiling of the smaller side, e.g. 451 x 315.7
            // becomes 316 x 316.
            var min = Math.Ceiling(Math.Min(sz.Width, sz.Height));

            var w = string.IsNullOrWhiteSpace(packName) ? sz.Width : min;
            var h = string.IsNullOrWhiteSpace(packName) ? sz.Height : min;

            Shape img = Builder.InsertImage(drawing.SvgData, w, h);

            // This happens after the image is inserted, so minWidth widens only the table and text
            // cells, not the image. A null minWidth makes the comparison false.
            if (w < minWidth) {
                w = minWidth.Value;
            }

            img.WrapType = WrapType.TopBottom;
            img.AspectRatioLocked = true;
            img.AllowOverlap = false;
            img.HorizontalAlignment = HorizontalAlignment.Center;
            img.VerticalAlignment = VerticalAlignment.Center;

            // The second cell merges into the first, so the image row has two cells like the text
            // row below it.
            cell = Builder.InsertCell();
            cell.CellFormat.HorizontalMerge = CellMerge.Previous;
            Builder.EndRow();

            // Both text cells are inserted even when only one text is given, so this row always
            // has a left and a right cell.
            if (!string.IsNullOrWhiteSpace(topText) || !string.IsNullOrWhiteSpace(bottomText)) {
                cell = Builder.InsertCell();
                // With w = 451 the table width is 471, giving cells of 282.6 and 188.4 points.
                cell.CellFormat.PreferredWidth = PreferredWidth.FromPoints(0.6 * (w + MARGIN_HORIZONTAL * 2)); // 60% / 40 %
                if (!string.IsNullOrWhiteSpace(topText)) {
                    AddText(ParagraphAlignment.Left, topText);
                    Align(cell, ParagraphAlignment.Left);
                }

                cell = Builder.InsertCell();
                cell.CellFormat.PreferredWidth = PreferredWidth.FromPoints(0.4 * (w + MARGIN_HORIZONTAL * 2)); // 40% / 60 %
                if (!string.IsNullOrWhiteSpace(bottomText)) {
                    AddText(ParagraphAlignment.Right, bottomText);
                    Align(cell, ParagraphAlignment.Right);
                }

                Builder.EndRow();
            }

            if (!string.IsNullOrWhiteSpace(caption)) {
                AddCaption(caption);
            }

            // Borders are applied last because SetBorders decides how to frame and pad each row
            // from the table's total row count.
            SetBorders(tbl, !string.IsNullOrEmpty(caption), w, h);
            Builder.EndTable();

            // Clears the center alignment set above so it does not leak into the text that
            // follows.
            Builder.ParagraphFormat.ClearFormatting();
        }

        /// <summary>
        /// Searches deep, so nested paragraphs are realigned as well.
        /// </summary>
        private void Align(Cell cell, ParagraphAlignment alignment) {
            NodeCollection paragraphs = cell.GetChildNodes(NodeType.Paragraph, true);

            foreach (Paragraph p in paragraphs.OfType<Paragraph>()) {
                p.ParagraphFormat.Alignment = alignment;
            }
        }

        /// <summary>
        /// Framing covers every row except a caption row. The first and last framed rows and the
        /// ones in between get different sides set on their first and last cells. When there is
        /// only one framed row, both the first-row and last-row calls apply to it.
        /// </summary>
        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator", Justification = "Only 0, it's okay.")]
        private void SetBorders(Table tbl, bool hasCaption, double w, double h) {
            tbl.ClearBorders();

            // Clear cell shading to draw line border by word without "light gray" shading color on bottom and right side border
            tbl.GetChildNodes(NodeType.Cell, true)
               .OfType<Cell>()
               .ForEachItem(c => {
                   // Both shading colors are set to white on every cell, including the caption
                   // row.
                   c.CellFormat.Shading.BackgroundPatternColor = Color.White;
                   c.CellFormat.Shading.ForegroundPatternColor = Color.White;
               });

            int rowNumber = hasCaption ? tbl.Rows.Count - 1 : tbl.Rows.Count;

            for (var i = 0; i < rowNumber; i++) {
                Row row = tbl.Rows[i];

                if (i == 0) {
                    // The image row is fixed at h + 10 with HeightRule.Exactly, so it neither
                    // grows nor shrinks with its content.
                    row.RowFormat.Height = h + MARGIN_HORIZONTAL + (tbl.Rows.Count == 2 ? 0 : 0); // Affects drawing height
                    row.RowFormat.HeightRule = HeightRule.Exactly;
                }

                Cell firstCell = row.FirstCell;
                if (i == 0) {
                    CellStyler.SetBorders(firstCell, BORDER_WIDTH, BORDER_WIDTH, 0, 0);
                }

                if (i > 0) {
                    CellStyler.SetBorders(firstCell, BORDER_WIDTH, 0, 0, 0);
                }

                if (i == rowNumber - 1) {
                    CellStyler.SetBorders(firstCell, BORDER_WIDTH, 0, 0, BORDER_WIDTH);
                }

                Cell lastCell = row.LastCell;
                if (i == 0) {
                    CellStyler.SetBorders(lastCell, 0, BORDER_WIDTH, BORDER_WIDTH, 0);
                }

                if (i > 0) {
                    CellStyler.SetBorders(lastCell, 0, 0, BORDER_WIDTH, 0);
                }

                if (i == rowNumber - 1) {
                    CellStyler.SetBorders(lastCell, 0, 0, BORDER_WIDTH, BORDER_WIDTH);
                }
            }

            // A one-row table gets 10-point padding on all sides of both cells.
            if (tbl.Rows.Count == 1) {
                Row row = tbl.Rows[0];
                CellStyler.SetPaddings(row.FirstCell, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL);
                CellStyler.SetPaddings(row.LastCell, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL);
            }

            if (tbl.Rows.Count >= 2) {
                Row row = tbl.Rows[0];
                // With exactly two rows the image row keeps its last padding at 10; with three
                // rows it drops to 0.
                CellStyler.SetPaddings(row.FirstCell, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL, tbl.Rows.Count == 2 ? MARGIN_HORIZONTAL : 0);
                CellStyler.SetPaddings(row.LastCell, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL, MARGIN_HORIZONTAL, tbl.Rows.Count == 2 ? MARGIN_HORIZONTAL : 0);

                Row btmRow = tbl.Rows[1];
                // Row 1 is the text row, or the caption row when no texts were given; either way
                // it gets 10/4 paddings.
                CellStyler.SetPaddings(btmRow.FirstCell, MARGIN_HORIZONTAL, MARGIN_BUTWEEN_CELLS, MARGIN_HORIZONTAL, MARGIN_BUTWEEN_CELLS);
                CellStyler.SetPaddings(btmRow.LastCell, MARGIN_HORIZONTAL, MARGIN_BUTWEEN_CELLS, MARGIN_HORIZONTAL, MARGIN_BUTWEEN_CELLS);
            }

            if (tbl.Rows.Count > 2) {
                Row row = tbl.Rows[2];
                CellStyler.SetPaddings(row.FirstCell,
                                          MARGIN_HORIZONTAL,
                                          MARGIN_BUTWEEN_CELLS,
                                          MARGIN_HORIZONTAL,
                                          MARGIN_BUTWEEN_CELLS);
                CellStyler.SetPaddings(row.LastCell,
                                          MARGIN_HORIZONTAL,
                                          MARGIN_BUTWEEN_CELLS,
                                          MARGIN_HORIZONTAL,
                                          MARGIN_BUTWEEN_CELLS);
            }

            // No row may break across pages, so the image stays whole on one page.
            for (var i = 0; i < tbl.Rows.Count; i++) {
                tbl.Rows[i].RowFormat.AllowBreakAcrossPages = false; // Affects keeping images on one page
            }

            tbl.AllowAutoFit = true;
            // The table is the drawing width plus 10 points on each side, indented 10 points from
            // the left.
            tbl.PreferredWidth = PreferredWidth.FromPoints(w + MARGIN_HORIZONTAL * 2);
            tbl.Alignment = TableAlignment.Left;
            tbl.LeftIndent = MARGIN_HORIZONTAL;
        }

        /// <summary>
        /// Splits only on Environment.NewLine and drops empty lines. Every line except the last
        /// ends with WriteLine, so no empty paragraph is left trailing in the cell. The font size
        /// comes from the print options.
        /// </summary>
        private void AddText(ParagraphAlignment align, string text) {
            string[] lines = text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Builder.Font.Size = _renderer.ContextCore.PrintOptions.FontInfo.ContentFontSize;
            Builder.ParagraphFormat.Alignment = align;

            for (var i = 0; i < lines.Length; i++) {
                if (i < lines.Length - 1) {
                    _renderer.WriteLine(lines[i], StyleIdentifier.BodyText, align);
                } else {
                    _renderer.Write(lines[i], StyleIdentifier.BodyText, align);
                }
            }

            Builder.ParagraphFormat.ClearFormatting();
        }

        /// <summary>
        /// Adds a row of two merged cells holding "Figure N: text". N is a SEQ field, registered in
        /// the renderer's Fields list.
        /// </summary>
        private void AddCaption(string text) {
            Cell cell = Builder.InsertCell();
            cell.CellFormat.PreferredWidth = PreferredWidth.FromPercent(100);
            cell.CellFormat.HorizontalMerge = CellMerge.First;

            Builder.ParagraphFormat.Alignment = ParagraphAlignment.Left;
            Builder.ParagraphFormat.StyleName = "Figures";

            Builder.Write("Figure ");
            _renderer.Fields.Add(Builder.InsertField("SEQ Figure \\* ARABIC"));

            Builder.Write(": " + text);

            cell = Builder.InsertCell();
            cell.CellFormat.HorizontalMerge = CellMerge.Previous;

            Builder.EndRow();
        }
    }
}
