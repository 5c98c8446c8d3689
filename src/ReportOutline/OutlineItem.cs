namespace ReportOutline
{
    /// <summary>An outline (bookmark) entry of a generated PDF report: where a section starts.</summary>
    public sealed class OutlineItem
    {
        public string Title { get; set; }

        public string BookmarkName { get; set; }

        /// <summary>Zero-based page index.</summary>
        public int PageIndex { get; set; }

        /// <summary>Distance of the entry from the page bottom, in points; null when unknown.</summary>
        public double? Top { get; set; }

        /// <summary>Height of the page in points.</summary>
        public double? PageSize { get; set; }
    }
}
