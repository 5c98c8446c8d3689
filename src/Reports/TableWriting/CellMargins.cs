/*
 * Plain holder for four cell margin values, with no checks on the values.
 */
namespace Reports.TableWriting
{
    public sealed class CellMargins
    {
        public double Top { get; set; }

        public double Left { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }
}
