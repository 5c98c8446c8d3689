/*
 * Renders the screenshots chapter of a Word/PDF report through an Aspose.Words DocumentBuilder.
 * Build runs only if the option, its included children and a CoverPageBuilder renderer are all
 * present. For each screenshot it prepares a section, header/footer and page setup, writes
 * headings, then calls BuildScreenshotTable. That table puts the fitted image in a fixed-height
 * top row and, in its bottom row, a nested table from InsertScreenIndicators with project name,
 * diagram lines and an origin indicator image. The two cell helpers leave top/left alignment on
 * the builder, so the order of insert and write calls decides which cell each text lands in.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using MatsReporting;
using ReportFormatting;
using ReportHelpers;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model.Misc;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using Size = MeldaZa.CoreAssets.Infrastructure.Data.Size;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Pages;

internal sealed class ScreenshootsPage : SectionRendererBase
{
    /// <summary>
    /// Height in points of the indicator strip row and width of the origin indicator column; it is
    /// also subtracted from the image row so both rows fill the usable page height.
    /// </summary>
    private const double SCREEN_INDICATOR_GRID_WIDTH = 60;

    public ScreenshootsPage(ReportPageContext context)
        : base(context)
    {
        // empty
    }

    public override void Build()
    {
        Option option = Options.Screenshoots;

        if (!option.IsIncluded())
        {
            return;
        }

        // Only a CoverPageBuilder exposes the Builder and ContextCore used below, so any other
        // renderer produces no screenshot pages.
        if (Renderer is not CoverPageBuilder pdfWordRenderer)
        {
            return;
        }

        var options = option.Children.OfType<MatsScreenshotOption>().Where(o => o.IsIncluded()).ToList();

        if (!options.Any())
        {
            return;
        }

        DocumentBuilder builder = pdfWordRenderer.Builder;
        // If any earlier chapter is included, the document already has content, so even the first
        // screenshot needs a fresh section; otherwise the first screenshot reuses the last
        // existing section.
        bool needAddedSection = Options.InputGeneralInformation.IsIncluded() ||
                                Options.InputSolverOptions.IsIncluded() ||
                                Options.Definitions.IsIncluded() ||
                                Options.Assignments.IsIncluded() ||
                                Options.AnalyticalModel.IsIncluded() ||
                                Options.Results.IsIncluded() ||
                                Options.CoverContents.IsIncluded();

        foreach (MatsScreenshotOption item in options)
        {
            // options comes from ToList, so First() returns the same instance that the loop visits
            // first.
            bool isFirstScreenShot = ReferenceEquals(item, options.First());
            // Per-image print options override the report-wide ones for this page's header, footer
            // and page setup.
            PrintOptions printOptions = item.Image.PrintOptions ?? pdfWordRenderer.ContextCore.PrintOptions;

            bool addSection = !isFirstScreenShot || needAddedSection;

            if (addSection)
            {
                builder.Document.Sections.Add(new Section(builder.Document));
            }

            // Targets the new section or, for an unadded first screenshot, the existing last one;
            // numbering continues across sections instead of restarting.
            builder.MoveToSection(builder.Document.Sections.Count - 1);
            builder.CurrentSection.PageSetup.RestartPageNumbering = false;

            GeneralInfo generalInfo = Model.GeneralInfo;
            string topString = "MELDAZA - " + Model.GeneralInfo.ProductAndVersion;
            string bottomString = string.Format(Localization.StringLicensedTo0LicenseID1, generalInfo.LicenseeName, generalInfo.LicenseId);

            // A reused section keeps its existing header and footer.
            if (addSection)
            {
                HeaderFooterBuilder.WriteHeaderFooter(builder, printOptions, topString, bottomString, generalInfo.FileName);
            }

            // Must precede BuildScreenshotTable, which reads builder.PageSetup to size the table.
            WordPdfReportGeneratorCore.SetupPageSetup(builder, printOptions);

            // The chapter's Heading1 and its bookmark appear once, before the first screenshot
            // only.
            if (isFirstScreenShot)
            {
                Renderer.DrawHeader(Strings.StringScreenshots, StyleIdentifier.Heading1, null, option.BookmarkName);
            }

            Renderer.DrawHeader(item.Image.Title, StyleIdentifier.Heading2, null, item.BookmarkName);

            BuildScreenshotTable(pdfWordRenderer.Builder, item.Image, isFirstScreenShot);
        }
    }

    private static readonly Color INDICATOR_COLOR = Color.Black;

    public static void BuildScreenshotTable(DocumentBuilder builder, ReporterImageData imageData, bool isFirstScreenShot)
    {
        PageSetup pageSetup = builder.PageSetup;

        // Reserves vertical room for the headings: 95 points when both Heading1 and Heading2
        // precede the table, 75 when only Heading2 does.
        int headerHeight = isFirstScreenShot ? 95 : 75;
        // Worked example: a 595x842 page with 72-point margins, first screenshot, gives 451 wide
        // by 842-144-95 = 603 high.
        var pageSize = new Size(pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin, pageSetup.PageHeight - pageSetup.TopMargin - pageSetup.BottomMargin - headerHeight);

        Table table = builder.StartTable();
        Cell cell = builder.InsertCell();
        cell.CellFormat.PreferredWidth = PreferredWidth.FromPercent(100);
        CellStyler.SetCellPaddings(cell, 0);
        CellStyler.SetCellBorders(cell, BorderKind.Thin, BorderKind.Thin, BorderKind.Thin, BorderKind.Thin);
        cell.CellFormat.Borders.Color = INDICATOR_COLOR;
        cell.CellFormat.VerticalAlignment = CellVerticalAlignment.Center;

        // Continuing that example, the image row is 603-60 = 543 high and the image must fit in
        // 431 by 523, a 20-point margin inside the zero-padded cell.
        var imageSize = new Size(pageSize.Width - 20, pageSize.Height - SCREEN_INDICATOR_GRID_WIDTH - 20);
        InsertImage(imageData.Data, imageSize, builder);

        Row row = builder.EndRow();
        row.RowFormat.Height = pageSize.Height - SCREEN_INDICATOR_GRID_WIDTH;
        // Exactly keeps the row at the computed height whatever the image size, so the indicator
        // row stays on the same page.
        row.RowFormat.HeightRule = HeightRule.Exactly;

        cell = builder.InsertCell();
        cell.CellFormat.PreferredWidth = PreferredWidth.FromPercent(80);
        // Border color is cleared, the two thin borders are set, then the color is set to black
        // again, the same pattern used in the helper methods.
        cell.CellFormat.Borders.Color = Color.Empty;
        CellStyler.SetCellBorders(cell, BorderKind.Thin, 0, 0, BorderKind.Thin);
        cell.CellFormat.Borders.Color = INDICATOR_COLOR;

        // The indicator table is nested inside this cell because it is started before the outer
        // row ends.
        InsertScreenIndicators(builder, imageData, pageSize);

        row = builder.EndRow();
        row.RowFormat.Height = SCREEN_INDICATOR_GRID_WIDTH;
        row.RowFormat.HeightRule = HeightRule.Exactly;

        table.PreferredWidth = PreferredWidth.FromPoints(pageSize.Width);
        // Fixed width with autofit off stops content from resizing the columns.
        table.AllowAutoFit = false;
        builder.EndTable();

        table.SetShading(TextureIndex.TextureNone, Color.White, Color.White);
    }

    private static void InsertScreenIndicators(DocumentBuilder builder, ReporterImageData imageData, Size pageSize)
    {
        Table table = builder.StartTable();
        InsertScreenIndicatorRowCell(ref builder, ref pageSize);
        // Row one: label cell, project value cell, then the origin indicator cell spanning both
        // rows.
        builder.InsertHtml("Project:", true);
        InsertScreenIndicatorColumnCell(ref builder, ref pageSize);
        // A null project writes an empty paragraph; longer names are shortened by LimitWithDots
        // with a limit of 33.
        builder.Writeln(imageData.Project?.LimitWithDots(33) ?? string.Empty);

        Cell cell = builder.InsertCell();
        cell.CellFormat.PreferredWidth = PreferredWidth.FromPoints(SCREEN_INDICATOR_GRID_WIDTH);
        CellStyler.SetCellPaddings(cell, 0);

        cell.CellFormat.Borders.Color = Color.Empty;
        CellStyler.SetCellBorders(cell, 0, 0, BorderKind.Thin, BorderKind.Thin);
        cell.CellFormat.Borders.Color = INDICATOR_COLOR;
        // Starts a vertical merge that the CellMerge.Previous cell in row two closes, so the
        // indicator image spans both rows.
        cell.CellFormat.VerticalMerge = CellMerge.First;
        cell.CellFormat.VerticalAlignment = CellVerticalAlignment.Center;
        // A 50x50 box inside the 60-point column with zero padding.
        InsertImage(imageData.OriginIndicatorData, new Size(50, 50), builder);
        Row row = builder.EndRow();

        row.RowFormat.Height = 15;
        row.RowFormat.HeightRule = HeightRule.Exactly;

        CellStyler.SetCellPaddings(InsertScreenIndicatorRowCell(ref builder, ref pageSize), 5, 5, 5, 5);
        builder.InsertHtml("Diagram:", true);

        CellStyler.SetCellPaddings(InsertScreenIndicatorColumnCell(ref builder, ref pageSize), 5, 5, 5, 5);
        // Splitting on both CR and LF with empty entries removed turns "A\r\nB" into two lines
        // with no blank line; a null diagram writes nothing.
        string[] diagramLines = imageData.Diagram?.Split(
            new[] { '\r', '\n' },
            StringSplitOptions.RemoveEmptyEntries);

        if (diagramLines != null)
        {
            foreach (string diagramLine in diagramLines)
            {
                builder.Writeln(diagramLine);
                // Paragraph formatting set after Writeln applies to the paragraphs written after
                // it.
                builder.ParagraphFormat.LineSpacing = 20;
                builder.ParagraphFormat.LineSpacingRule = LineSpacingRule.Multiple;
            }
        }

        builder.InsertCell().CellFormat.VerticalMerge = CellMerge.Previous;

        row = builder.EndRow();
        row.RowFormat.Height = 47;
        row.RowFormat.HeightRule = HeightRule.Exactly;

        table.PreferredWidth = PreferredWidth.FromPoints(pageSize.Width);
        builder.EndTable();

        table.SetShading(TextureIndex.TextureNone, Color.White, Color.White);
        table.ClearBorders();
    }

    /// <summary>
    /// Null data returns without inserting anything, leaving the cell empty.
    /// </summary>
    private static void InsertImage(byte[] img, Size imageSize, DocumentBuilder builder)
    {
        if (img == null)
        {
            return;
        }

        var stream = new MemoryStream(img);
        Image image = Image.FromStream(stream);
        // The image's pixel size is fitted into the given box before insertion.
        Size fitedImageSize = DesktopSizeHelper.Fit(imageSize, new Size(image.Width, image.Height));
        Shape shape = builder.InsertImage(image, fitedImageSize.Width, fitedImageSize.Height);
        builder.ParagraphFormat.Alignment = ParagraphAlignment.Center;
        shape.WrapType = WrapType.Inline;
        shape.AspectRatioLocked = true;
        shape.AllowOverlap = false;
        shape.HorizontalAlignment = HorizontalAlignment.Center;
        shape.VerticalAlignment = VerticalAlignment.Center;
        // The paragraph break ends the image's paragraph, so anything written afterwards starts a
        // new paragraph.
        builder.InsertBreak(BreakType.ParagraphBreak);
    }

    private static Cell InsertScreenIndicatorColumnCell(ref DocumentBuilder builder, ref Size pageSize)
    {
        Cell cell = builder.InsertCell();
        // Value column width is whatever is left after the 55-point label and the indicator
        // column: 451-55-60 = 336 in the example above.
        cell.CellFormat.PreferredWidth = PreferredWidth.FromPoints(pageSize.Width - 55 - SCREEN_INDICATOR_GRID_WIDTH);
        CellStyler.SetCellPaddings(cell, 5, 5, 5, 5);
        cell.CellFormat.Borders.Color = Color.Empty;
        CellStyler.SetCellBorders(cell, 0, 0, 0, BorderKind.Thin);
        cell.CellFormat.Borders.Color = INDICATOR_COLOR;
        builder.CellFormat.VerticalAlignment = CellVerticalAlignment.Top;
        builder.ParagraphFormat.Alignment = ParagraphAlignment.Left;
        return cell;
    }

    private static Cell InsertScreenIndicatorRowCell(ref DocumentBuilder builder, ref Size pageSize)
    {
        Cell cell = builder.InsertCell();
        // Label column width; it matches the 55 subtracted in InsertScreenIndicatorColumnCell so
        // the three columns add up to the page width.
        cell.CellFormat.PreferredWidth = PreferredWidth.FromPoints(55);
        CellStyler.SetCellPaddings(cell, 5, 5, 5, 5);
        cell.CellFormat.Borders.Color = Color.Empty;
        CellStyler.SetCellBorders(cell, BorderKind.Thin, 0, 0, BorderKind.Thin);
        cell.CellFormat.Borders.Color = INDICATOR_COLOR;
        builder.CellFormat.VerticalAlignment = CellVerticalAlignment.Top;
        builder.ParagraphFormat.Alignment = ParagraphAlignment.Left;
        return cell;
    }
}
