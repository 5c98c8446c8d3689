/*
 * Converts the default report type to a report file format, and sorts file formats into paged
 * reports, spreadsheets, Word, Excel and PDF.
 */
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace ReporterState
{
    internal static class ReportTypeExtensions
    {
        public static ReportFileFormat ToReportFileFormat(this DefaultReportType reportType)
        {
            // A plain cast that keeps the numeric value, so it maps correctly only while both
            // enums share their numbering; a value with no matching member passes through without
            // error.
            return (ReportFileFormat) reportType;
        }
    }
}

namespace ReporterState
{
    /// <summary>The kinds of report a file format gives.</summary>
    public static class ReportFileFormatExtensions
    {
        /// <summary>Word, PDF and text are paged reports.</summary>
        public static bool IsReport(this ReportFileFormat format) => format == ReportFileFormat.Word || format == ReportFileFormat.OpenXmlWord || format == ReportFileFormat.Pdf || format == ReportFileFormat.Text;

        /// <summary>
        /// Excel and CSV are the spreadsheet formats; Text counts as a paged report instead.
        /// </summary>
        public static bool IsSpreadSheet(this ReportFileFormat format) => format == ReportFileFormat.Excel || format == ReportFileFormat.Csv;

        public static bool IsWordOrRtfFormat(this ReportFileFormat format) => format == ReportFileFormat.Word || format == ReportFileFormat.OpenXmlWord;

        public static bool IsExcelFormat(this ReportFileFormat format) => format == ReportFileFormat.Excel;

        public static bool IsPdfFormat(this ReportFileFormat format) => format == ReportFileFormat.Pdf;
    }
}
