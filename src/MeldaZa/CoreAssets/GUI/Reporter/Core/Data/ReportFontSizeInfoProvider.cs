/*
 * Maps a font size setting to point sizes: Large gives 11, Small 9 and any other value 10, with
 * the table-of-contents font one point smaller.
 */
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API;
using ReporterState;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Data
{
    /// <summary>Point sizes of the report fonts: small 9, medium 10, large 11 (contents one point less).</summary>
    public sealed class ReportFontSizeInfoProvider : IReportFontSizeInfoProvider
    {
        /// <summary>
        /// One shared instance, since the class keeps no state.
        /// </summary>
        public static ReportFontSizeInfoProvider Instance { get; } = new ReportFontSizeInfoProvider();

        public ReportFontSizeInfo Get(ReportFontSizes size)
        {
            double points = size == ReportFontSizes.Large ? 11 : size == ReportFontSizes.Small ? 9 : 10;
            return new ReportFontSizeInfo { ContentFontSize = points, TableOfContentsContentFontSize = points - 1 };
        }
    }
}
