namespace ReportData
{
    /// <summary>Marks report data that the reporter window shows and saves.</summary>
    public interface IReportHost
    {
    }
}
