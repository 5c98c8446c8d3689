using System.IO;
using Aspose.Words;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf
{
    /// <summary>What the graphical reporter prints: a model picture with the project's header texts.</summary>
    public sealed class GraphicalReportArgs
    {
        public string FilePath { get; set; }

        public object WindowOwner { get; set; }

        public object ImageData { get; set; }

        public ReporterUnitsSystem UnitSystem { get; set; }

        public string ProductInfo { get; set; }

        public string LicenseInfo { get; set; }
    }

    /// <summary>The user's choice in the graphical reporter and the print options it was made with.</summary>
    public sealed class GraphicalReportResult
    {
        public GraphicalReporterResultActionType ResultAction { get; set; }

        public PrintOptions PrintOptions { get; set; }
    }

    /// <summary>A generated graphical report: the document and its PDF.</summary>
    public sealed class ReportResult
    {
        public DocumentBuilder Builder { get; set; }

        public Document Document { get; set; }

        public Stream PdfReport { get; set; }
    }

    /// <summary>Generates a graphical report.</summary>
    public interface ReportGeneratorBase
    {
        ReportResult Generate(GraphicalReportArgs documentContentOptions, PrintOptions printOptions);
    }
}
