/*
 * Declares a project report generator: availability, generated data and saving per file format,
 * and a reset that discards the generated reports.
 */
using System.IO;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Generation.API
{
    /// <summary>Generates and saves the reports of a project.</summary>
    public interface ReportsGeneratorBase
    {
        bool IsReportAvailable(ReportFileFormat format);

        IReportData GetReportData(ReportFileFormat format);

        void Save(ReportFileFormat format, Stream sink);

        void ResetGeneration();
    }
}
