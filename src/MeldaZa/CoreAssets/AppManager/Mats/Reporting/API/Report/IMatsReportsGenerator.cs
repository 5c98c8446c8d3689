/*
 * Extends the reporter's generator base with three Update overloads that pass it the MATS
 * reporting model, the print options and the document content options.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.API.Report
{
    /// <summary>The reporter's report generation for a MATS model.</summary>
    public interface IMatsReportsGenerator : ReportsGeneratorBase
    {
        void Update(MatsReportingModel model);

        void Update(PrintOptions printoptions);

        void Update(MatsDocumentContentOptions options);
    }
}
