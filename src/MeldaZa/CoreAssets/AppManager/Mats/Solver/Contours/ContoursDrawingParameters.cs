/*
 * Holds the choices that pick which contour result is drawn and how, and gives them a total order,
 * field by field.
 */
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
        /// Compares Algorithm, then ColorTable, Selected, SubSelection and SelectionType, returning
        /// at the first that differs; the same instance gives 0, and a null other gives 1, so null
        /// sorts first.
        /// </summary>
        public int CompareTo(ContoursDrawingParameters other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (other == null)
            {
                return 1;
            }

            var result = Algorithm.CompareTo(other.Algorithm);
            if (result != 0)
            {
                return result;
            }

            result = ColorTable.CompareTo(other.ColorTable);
            if (result != 0)
            {
                return result;
            }

            result = Selected.CompareTo(other.Selected);
            if (result != 0)
            {
                return result;
            }

            result = SubSelection.CompareTo(other.SubSelection);
            if (result != 0)
            {
                return result;
            }

            return SelectionType.CompareTo(other.SelectionType);
        }
    }
}
