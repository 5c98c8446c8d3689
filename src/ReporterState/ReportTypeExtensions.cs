using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace ReporterState
{
    internal static class ReportTypeExtensions
    {
        public static ReportFileFormat ToReportFileFormat(this DefaultReportType reportType)
        {
            // Plain numeric cast, so both enums must share underlying values.
            return (ReportFileFormat) reportType;
        }
    }
}
