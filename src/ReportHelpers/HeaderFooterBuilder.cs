/*
 * Writes the primary page header of a Word/PDF document as a borderless, white-shaded table of
 * three rows: product and page number, license and date, then file path and time. The font is
 * pushed on entry and popped at the end. The cursor then moves back to the document end, so
 * callers can keep writing body content after the call.
 */
using ReportFormatting;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using System;
using System.Drawing;
using Aspose.Words;
using Aspose.Words.Tables;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;
using MeldaZa.CoreAssets.Localizer;
using Localization = MeldaZa.CoreAssets.GUI.Reporter.Core.Resources.Localization;

namespace ReportHelpers
{
    // Writes the page header of the report
    internal static class HeaderFooterBuilder
    {
        public static void WriteHeaderFooter(DocumentBuilder builder, PrintOptions printOptions, string product, string license, string filePath)
        {
            // Switch to the primary header
            builder.MoveToHeaderFooter(HeaderFooterType.HeaderPrimary);

            // Set font
            builder.PushFont();
            // The header text uses the content font size from the print options.
            builder.Font.Size = printOptions.FontInfo.ContentFontSize;
            builder.Font.Color = BorderKind.ColorBlack;
            builder.Font.Name = BorderKind.DefaultFontName;

            // Insert table
            Table table = builder.StartTable();
            builder.RowFormat.HeightRule = HeightRule.Auto;
            builder.CellFormat.WrapText = true;

            // Product & page caption
            CellStyler.InsertCell(builder, product, 83, false, true, ParagraphAlignment.Left);
            CellStyler.InsertCell(builder, Localization.StringPage, 17, false, true, ParagraphAlignment.Right);

            // Current number page
            builder.Font.Bold = true;
            // The PAGE field is written into the same cell, after the page caption. Word evaluates
            // it per page, so each page shows its own number; bold is switched on only around the
            // field.
            builder.InsertField("PAGE", string.Empty);
            builder.Font.Bold = false;
            builder.EndRow();

            // License
            CellStyler.InsertCell(builder, license, 83, false, true, ParagraphAlignment.Left);

            // Current date
            CellStyler.InsertCell(builder, DateTime.Now.Date.ToString("d"), 17, false, true, ParagraphAlignment.Right);
            builder.EndRow();

            // Display path of the file
            filePath = !string.IsNullOrWhiteSpace(filePath)
                        ? LayoutHelper.CompactPath(filePath, 100)
                        : Strings.StringUntitled;
            CellStyler.InsertCell(builder, filePath, 83, false, true, ParagraphAlignment.Left);

            // Current time
            CellStyler.InsertCell(builder, DateTime.Now.ToString("t"), 17, false, true, ParagraphAlignment.Right);
            builder.EndRow();

            // Clear all borders
            table.ClearBorders();

            builder.EndTable();

            // Make the header background white
            table.SetShading(TextureIndex.TextureNone, Color.White, Color.White);

            // Restore previous formatting
            builder.PopFont();
            builder.Font.ClearFormatting();

            // Move the cursor out of the header/footer
            builder.MoveToDocumentEnd();
        }
    }
}
