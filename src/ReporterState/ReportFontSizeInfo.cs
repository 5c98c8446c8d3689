namespace ReporterState
{
    /// <summary>Font sizes in points of one report font size setting.</summary>
    public sealed class ReportFontSizeInfo
    {
        public double ContentFontSize { get; set; } = 10;

        public double TableOfContentsContentFontSize { get; set; } = 10;
    }

    /// <summary>A vector drawing for a report: SVG markup and its size in points.</summary>
    public sealed class Drawing
    {
        public byte[] SvgData { get; set; }

        public MeldaZa.CoreAssets.Infrastructure.Data.Size ActualSize { get; set; }
    }
}
