/*
 * Prints a Word document on the default printer by rasterising one page at a time. Each PrintPage
 * event renders the current page to a PNG at 150 dpi in memory and draws it over the whole sheet.
 * A page counter captured by the handler is shared across events and decides when printing stops.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Aspose.Words;
using Aspose.Words.Saving;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing
{
    /// <summary>Prints a report document on the default printer, one drawn page per sheet.</summary>
    public static class AsposeDocumentPrinter
    {
        /// <summary>
        /// Same as PrintDocument; both names take the same arguments.
        /// </summary>
        public static void Print(Document document, PrintOptions printOptions) => PrintDocument(document, printOptions);

        public static void PrintDocument(Document document, PrintOptions printOptions)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            // The page count is read once, before printing starts, and bounds every later
            // PrintPage event.
            int pageCount = document.PageCount;
            // Captured by the PrintPage handler, so the index carries over from one sheet to the
            // next.
            int page = 0;
            using (var printDocument = new PrintDocument())
            {
                // A null options object compares as not landscape, so the sheet stays portrait.
                printDocument.DefaultPageSettings.Landscape = printOptions?.Orientation == PaperOrientation.Landscape;
                printDocument.PrintPage += (s, e) =>
                {
                    using (var ms = new MemoryStream())
                    {
                        // Only the page at the current index is rendered, as a PNG at 150 dpi.
                        document.Save(ms, new ImageSaveOptions(SaveFormat.Png) { PageIndex = page, Resolution = 150 });
                        // Rewinds the stream so the image is decoded from its first byte.
                        ms.Position = 0;
                        using (var image = Image.FromStream(ms))
                        {
                            // The image is scaled to fill the sheet's full page bounds, not its
                            // margin bounds.
                            e.Graphics.DrawImage(image, e.PageBounds);
                        }
                    }

                    page++;
                    // For example, with 3 pages the counter becomes 1 and then 2 and more pages
                    // follow; after the third sheet it is 3, HasMorePages is false and printing
                    // ends.
                    e.HasMorePages = page < pageCount;
                };
                printDocument.Print();
            }
        }
    }
}
