using Reports.TableWriting;

namespace ReportContent
{
    /// <summary>Per-table layout data of the Excel report (row indices or pixel widths); null means none.</summary>
    internal interface IMatsFormattingSettingsContainer
    {
        int[] Get(ReportElement excelDataSheet);
    }
}
