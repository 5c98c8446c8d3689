/*
 * Maps a report font size choice to its font size info.
 */
using ReporterState;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API {
    public interface IReportFontSizeInfoProvider {
        ReportFontSizeInfo Get(ReportFontSizes size);
    }
}
