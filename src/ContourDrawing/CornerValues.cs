/*
 * Holds a scalar for each of four element corners, plus a center value and a failure flag, all
 * freely settable and defaulting to zero and false. BilinearInterpolator reads only the four
 * corners. The two helpers compare and bound those same four and leave Center out.
 */
using System;
using System.Linq;
using ContourDrawing;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace ContourDrawing
{
    public sealed class CornerValues
    {
        private double _bottomLeft;
        private double _bottomRight;
        private double _topLeft;
        private double _topRight;
        private double _center;
        private bool _designFailed;
        public CornerValues()
        {
        }

        public double BottomLeft
        {
            get
            {
                return _bottomLeft;
            }
            set
            {
                _bottomLeft = value;
            }
        }

        public double BottomRight
        {
            get
            {
                return _bottomRight;
            }
            set
            {
                _bottomRight = value;
            }
        }

        public double TopLeft
        {
            get
            {
                return _topLeft;
            }
            set
            {
                _topLeft = value;
            }
        }

        public double TopRight
        {
            get
            {
                return _topRight;
            }
            set
            {
                _topRight = value;
            }
        }

        public double Center
        {
            get
            {
                return _center;
            }
            set
            {
                _center = value;
            }
        }

        public bool DesignFailed
        {
            get
            {
                return _designFailed;
            }
            set
            {
                _designFailed = value;
            }
        }

        /// <summary>
        /// Uses exact floating-point equality, so values that differ only by rounding (0.1 + 0.2
        /// versus 0.3) count as unequal. A NaN corner makes the result false.
        /// </summary>
        public bool AllCornersEqual()
        {
            return BottomLeft == BottomRight && BottomLeft == TopLeft && BottomLeft == TopRight;
        }

        /// <summary>
        /// Corners 2, 5, -1, 3 give max(2, 5) = 5 and max(-1, 3) = 3, then 5. A NaN corner makes
        /// Math.Max return NaN.
        /// </summary>
        public double MaxCornerValue()
        {
            return Math.Max(Math.Max(BottomLeft, BottomRight), Math.Max(TopLeft, TopRight));
        }
    }
}
