using Reports.TableWriting;

namespace Reports.TableWriting
{
    /// <summary>
    /// Layout questions the tables ask about the report they are written into: a paged Word/PDF
    /// document, the fixed-width text report, or a data export (CSV, Excel).
    /// </summary>
    public static class LayoutOptions
    {
        private static bool IsPaged(object writer) => writer is IPagedLayout;

        private static bool IsText(object writer) => writer is ITextLayout;

        /// <summary>True for the results explorer's grid, whose tables show the results limits.</summary>
        public static bool IsEnabledFor(ITableWriter writer) => writer is IGridLayout;

        /// <summary>True for a paged document, whose tables take forced and reference widths.</summary>
        public static bool IsPagedDocument(ITableWriter writer) => IsPaged(writer);

        public static bool UsesPreferredWidth(ITableWriter writer) => IsPaged(writer);

        /// <summary>True for every format that is not limited to the text report's line width.</summary>
        public static bool IsWideFormat(object writer) => !IsText(writer);

        public static bool IsLandscape(object writer) => writer is IPagedLayout paged && paged.IsLandscape;

        /// <summary>The text report repeats the element id on each row of a merge area.</summary>
        public static bool ShouldWriteEndSpans(object writer) => IsText(writer);

        /// <summary>The precast column is left out of the text report's narrow table.</summary>
        public static bool IsPrecastVisible(object writer) => !IsText(writer);
    }

    /// <summary>Marks the writers of a paged (Word/PDF) document.</summary>
    public interface IPagedLayout
    {
        bool IsLandscape { get; }
    }

    /// <summary>Marks the writers of the results explorer's grid.</summary>
    public interface IGridLayout
    {
    }

    /// <summary>Marks the writers of the fixed-width text report.</summary>
    public interface ITextLayout
    {
    }
}
