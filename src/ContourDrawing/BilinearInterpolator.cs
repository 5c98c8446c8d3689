/*
 * Computes the bilinear value of a scalar at a point inside a four-cornered mesh element from the
 * scalar at each corner. The core overload builds the basis [1, x, y, xy] and inverts the 4x4
 * matrix whose rows are that basis evaluated at each corner. It turns the inverse into one weight
 * per corner, and the result is the weighted sum of the corner values. The Point and Point3D
 * overloads pass only X and Y to it, and no state is kept between calls.
 */
using ContourDrawing;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Point3D = MeldaZa.CoreAssets.Infrastructure.Data.Point3D;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;

namespace ContourDrawing
{
    internal sealed class BilinearInterpolator
    {
        public static double Interpolate(MeshElement element, CornerValues values, Point point)
        {
            return Interpolate(element, values, point.X, point.Y);
        }

        public static double Interpolate(MeshElement element, CornerValues values, double x, double y)
        {
            var cornerValues = new double[4];
            var cofactors = new double[4, 4];
            var basis = new double[4];
            // C# zero-initializes the array, and the accumulation loop below relies on every
            // weight starting at 0.
            var weights = new double[4];
            double result = 0.0;
            double x1;
            double x2;
            double x3;
            double x4;
            double y1;
            double y2;
            double y3;
            double y4;
            double determinant;
            int i;
            int j;
            int k;
            basis[0] = 1;
            basis[1] = x;
            basis[2] = y;
            basis[3] = (x * y);
            // Corners are read counter-clockwise from bottom-left (BL, BR, TR, TL). cornerValues
            // below must use the same order, because index k pairs a corner's weight with that
            // corner's value.
            x1 = element.BottomLeftJoint.Location.X;
            x2 = element.BottomRightJoint.Location.X;
            x3 = element.TopRightJoint.Location.X;
            x4 = element.TopLeftJoint.Location.X;
            y1 = element.BottomLeftJoint.Location.Y;
            y2 = element.BottomRightJoint.Location.Y;
            y3 = element.TopRightJoint.Location.Y;
            y4 = element.TopLeftJoint.Location.Y;
            cornerValues[0] = values.BottomLeft;
            cornerValues[1] = values.BottomRight;
            cornerValues[2] = values.TopRight;
            cornerValues[3] = values.TopLeft;
            // Determinant of the corner matrix; for the unit square it evaluates to 1. It is not
            // checked for zero, so a degenerate element such as one with two corners at the same
            // location makes the division below yield infinity or NaN.
            determinant = x1 * (x2 * (y1 - y2) * (y3 - y4) - x3 * (y1 - y3) * (y2 - y4) + x4 * (y1 - y4) * (y2 - y3)) + x2 * (x3 * (y1 - y4) * (y2 - y3) - x4 * (y1 - y3) * (y2 - y4)) + x3 * x4 * (y1 - y2) * (y3 - y4);
            // Each cofactors[i, j] divided by the determinant is the coefficient of basis[j] in
            // corner i's weight. On the unit square (0,0),(1,0),(1,1),(0,1), row 0 gives 1, -1,
            // -1, 1, so weight 0 is 1 - x - y + xy = (1-x)(1-y); row 2 gives 0, 0, 0, 1, so weight
            // 2 is xy.
            cofactors[0, 0] = x2 * x4 * y2 * y3 - x3 * x4 * y2 * y3 + x2 * x3 * y4 * y3 - x2 * x4 * y4 * y3 - x2 * x3 * y2 * y4 + x3 * x4 * y2 * y4;
            cofactors[1, 0] = -x1 * x4 * y1 * y3 + x3 * x4 * y1 * y3 - x1 * x3 * y4 * y3 + x1 * x4 * y4 * y3 + x1 * x3 * y1 * y4 - x3 * x4 * y1 * y4;
            cofactors[2, 0] = x1 * x4 * y1 * y2 - x2 * x4 * y1 * y2 + x1 * x2 * y4 * y2 - x1 * x4 * y4 * y2 - x1 * x2 * y1 * y4 + x2 * x4 * y1 * y4;
            cofactors[3, 0] = -x1 * x3 * y1 * y2 + x2 * x3 * y1 * y2 - x1 * x2 * y3 * y2 + x1 * x3 * y3 * y2 + x1 * x2 * y1 * y3 - x2 * x3 * y1 * y3;
            cofactors[0, 1] = -x2 * y2 * y3 + x3 * y2 * y3 - x3 * y4 * y3 + x4 * y4 * y3 + x2 * y2 * y4 - x4 * y2 * y4;
            cofactors[1, 1] = x1 * y1 * y3 - x3 * y1 * y3 + x3 * y4 * y3 - x4 * y4 * y3 - x1 * y1 * y4 + x4 * y1 * y4;
            cofactors[2, 1] = -x1 * y1 * y2 + x2 * y1 * y2 - x2 * y4 * y2 + x4 * y4 * y2 + x1 * y1 * y4 - x4 * y1 * y4;
            cofactors[3, 1] = x1 * y1 * y2 - x2 * y1 * y2 + x2 * y3 * y2 - x3 * y3 * y2 - x1 * y1 * y3 + x3 * y1 * y3;
            cofactors[0, 2] = x2 * x3 * y2 - x2 * x4 * y2 - x2 * x3 * y3 + x3 * x4 * y3 + x2 * x4 * y4 - x3 * x4 * y4;
            cofactors[1, 2] = -x1 * x3 * y1 + x1 * x4 * y1 + x1 * x3 * y3 - x3 * x4 * y3 - x1 * x4 * y4 + x3 * x4 * y4;
            cofactors[2, 2] = x1 * x2 * y1 - x1 * x4 * y1 - x1 * x2 * y2 + x2 * x4 * y2 + x1 * x4 * y4 - x2 * x4 * y4;
            cofactors[3, 2] = -x1 * x2 * y1 + x1 * x3 * y1 + x1 * x2 * y2 - x2 * x3 * y2 - x1 * x3 * y3 + x2 * x3 * y3;
            cofactors[0, 3] = -x3 * y2 + x4 * y2 + x2 * y3 - x4 * y3 - x2 * y4 + x3 * y4;
            cofactors[1, 3] = x3 * y1 - x4 * y1 - x1 * y3 + x4 * y3 + x1 * y4 - x3 * y4;
            cofactors[2, 3] = -x2 * y1 + x4 * y1 + x1 * y2 - x4 * y2 - x1 * y4 + x2 * y4;
            cofactors[3, 3] = x2 * y1 - x3 * y1 - x1 * y2 + x3 * y2 + x1 * y3 - x2 * y3;
            // Because basis[0] is 1, the weights sum to 1 for any non-degenerate element. At a
            // corner, that corner's weight is 1 and the others are 0, so corner values are
            // reproduced exactly.
            for (i = 0; i <= 3; (i)++)
            {
                for (j = 0; j <= 3; (j)++)
                {
                    weights[i] = (weights[i] + cofactors[i, j] * basis[j] / determinant);
                }
            }

            // On the unit square at (0.5, 0.5) every weight is 0.25, so the result is the mean of
            // the four corner values. Points outside the element are not rejected; the same
            // polynomial extrapolates to them.
            for (k = 0; k <= 3; (k)++)
            {
                {
                    result = (result + (cornerValues[k] * weights[k]));
                }
            }

            return result;
        }

        public static double Interpolate(MeshElement element, CornerValues values, Point3D point)
        {
            // Z is dropped, so interpolation happens in the XY plane only.
            return Interpolate(element, values, point.X, point.Y);
        }
    }
}
