/*
 * Builds a PDF report. It sets up the page layout and base font, writes the page header, adds a
 * screenshot table from the arguments' image data, and saves the document into an in-memory PDF
 * stream. The builder, document and stream are all returned, so callers can read the PDF or keep
 * working on the document.
 */
using ReportFormatting;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using Aspose.Words;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using System.IO;
using WordPdfCore = MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf.WordPdfReportGeneratorCore;
using StreamTools = MeldaZa.CoreAssets.Infrastructure.Extensions.StreamExtensions;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Pages;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;

namespace ReportHelpers
{
    internal sealed class WordReportGenerator : ReportGeneratorBase
    {
        public ReportResult Generate(GraphicalReportArgs documentContentOptions, PrintOptions printOptions)
        {
            // Create a new document builder instance
            DocumentBuilder builder = new DocumentBuilder();
            Document doc = builder.Document;

            // Prepare the document engine
            DocumentHelper.Initialize();

            // Set up the page layout
            WordPdfCore.SetupDocumentLayout(builder, printOptions);

            builder.Font.Size = printOptions.FontInfo.TableOfContentsContentFontSize;
            builder.Font.Color = System.Drawing.Color.Black;
            builder.Font.Name = BorderKind.DefaultFontName;

            HeaderFooterBuilder.WriteHeaderFooter(builder, printOptions, documentContentOptions.ProductInfo, documentContentOptions.LicenseInfo, documentContentOptions.FilePath);

            // This is a direct cast, so image data of any other type throws InvalidCastException
            // here.
            ScreenshootsPage.BuildScreenshotTable(builder, (ReporterImageData)documentContentOptions.ImageData, false);

            // The stream is returned undisposed in PdfReport, which leaves its disposal to the
            // caller.
            MemoryStream stream = new MemoryStream();
            doc.Save(stream, SaveFormat.Pdf);
            // Saving leaves the position after the written data; this call runs before the stream
            // is handed out, so readers start from the front.
            StreamTools.SeekToBegin(stream);

            return new ReportResult
            {
                Builder = builder,
                Document = doc,
                PdfReport = stream
            };
        }
    }
}
