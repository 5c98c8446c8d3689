/*
 * Declares the report settings as read-write properties whose changes are announced through
 * INotifyPropertyChanged. They cover fonts, long-table splitting, explorer layouts, and the page,
 * row, cache, node and element limits of each report kind.
 */
using System.ComponentModel;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.API
{
    /// <summary>The user's report settings: fonts, table splitting and the size limits of each report.</summary>
    public interface IMatsReporterSettingsManager : INotifyPropertyChanged, MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API.IReporterSettingsProvider
    {
        /// <summary>
        /// The new modifier hides the ReportFontSize inherited from IReporterSettingsProvider, so
        /// code that holds the base interface reaches the inherited member, not this settable one.
        /// </summary>
        new ReportFontSizes ReportFontSize { get; set; }

        bool ReporterSplitLongTables { get; set; }

        bool KeepReporterExplorerConfiguration { get; set; }

        bool ReporterExplorerHideInactiveItems { get; set; }

        string ReporterExplorerConfiguration { get; set; }

        bool KeepResultsExplorerConfiguration { get; set; }

        bool ResultsExplorerHideInactiveItems { get; set; }

        string ResultsExplorerConfiguration { get; set; }

        int ReporterMaxNumberOfTextReportPreviewPages { get; set; }

        int ReporterMaxNumberOfLazyRowsToKeep { get; set; }

        int MaxContoursCacheInMegaBytes { get; set; }

        int ReporterMaxNumberOfWordAndPdfPages { get; set; }

        int ReporterMaxNumberOfExcelRows { get; set; }

        int CommandlineReportMaxNumberOfNodes { get; set; }

        int CommandlineReportMaxNumberOfElements { get; set; }
    }
}
