using System;
using ContourDrawing;
using Io;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours
{
    public sealed class ContoursDrawingParameters : IComparable<ContoursDrawingParameters>
    {
        public ContourAlgorithm Algorithm { get; set; }

        public ContourColorTable ColorTable { get; set; }

        public short Selected { get; set; }

        public ContourSubSelection SubSelection { get; set; }

        public ContourSelectionType SelectionType { get; set; }

        /// <summary>
        /// Orders by algorithm, colour table, selection, sub-selection, then selection type. Any
        /// non-null instance sorts after null.
        /// </summary>
        public int CompareTo(ContoursDrawingParameters a)
        {
            if (ReferenceEquals(this, a))
            {
                return 0;
            }

            if (a == null)
            {
                return 1;
            }

            var result = Algorithm.CompareTo(a.Algorithm);
            if (result != 0)
            {
                return result;
            }

            // ColorTable is not null-checked, so a null ColorTable on this instance throws here.
            result = ColorTable.CompareTo(a.ColorTable);
            if (result != 0)
            {
                return result;
            }

            result = Selected.CompareTo(a.Selected);
            if (result != 0)
            {
                return result;
            }

            result = SubSelection.CompareTo(a.SubSelection);
            if (result != 0)
            {
                return result;
            }

            return SelectionType.CompareTo(a.SelectionType);
        }
    }
}
