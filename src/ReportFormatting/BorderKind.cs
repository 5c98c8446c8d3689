using System.Drawing;
using Reports.TableWriting;

namespace ReportFormatting
{
    /// <summary>Border kinds, widths and the default font of the report tables.</summary>
    public static class BorderKind
    {
        /// <summary>A line on the right of a column.</summary>
        public const int Right = 1;

        /// <summary>A line after each repeated group of columns.</summary>
        public const int MultipleColumns = Right;

        /// <summary>Width in points of a thin line.</summary>
        public const double Thin = 0.5;

        public const string DefaultFontName = "Arial";

        public static readonly Color ColorBlack = Color.Black;

        /// <summary>Key/value tables have no header rule: the writer is left without column lines.</summary>
        public static void ApplyTo(ITableWriter writer)
        {
            writer.Borders.BottomCellBorders.Clear();
        }
    }
}
