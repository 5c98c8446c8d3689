/*
 * Ray, segment, sphere and box intersection tests and vector helpers for 2D and 3D geometry,
 * sharing one tolerance. Each Try method reports a hit through its bool result and puts the
 * parameter or point in its out argument. TryIntersectTriangle combines CrossProduct and
 * DotProduct with the private vertex test TryGetRayParameter and AreSameDirection. DotProduct
 * snaps tiny results to zero, which affects every test built on it. The angle helpers convert
 * between an XY direction and degrees in [0, 360).
 */
using System;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace GeometryUtilities
{
    internal static class GeometryMath
    {
        /// <summary>
        /// Tolerance used for dot-product snapping, the parameter bounds, the triangle determinant
        /// and the direction comparison.
        /// </summary>
        private const double Epsilon = 0.0001;

        public static Vector3D Rotate90(Vector3D a)
        {
            // Turns the vector a quarter turn counterclockwise in the XY plane and leaves Z
            // unchanged, e.g. (1, 0, z) becomes (0, 1, z).
            return new Vector3D(-1.0 * a.Y, 1.0 * a.X, 1.0 * a.Z);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#")]
        public static bool TryGetPlaneIntersection(Vector3D rd, Vector3D rp, Vector3D v0, Vector3D v1, out double t)
        {
            //Plane intersect point
            t = 0;

            double val = DotProduct(v0, rp);
            // A near-zero denominator is treated as no intersection rather than divided by.
            if (Math.Abs(val) > Epsilon)
            {
                Vector3D tmp = v1 - rd;
                t = DotProduct(tmp, v0) / val;
                // Only t strictly between Epsilon and 1 - Epsilon counts, so hits at either end of
                // the range are rejected; t keeps its computed value even then.
                if ((t < Epsilon) || (t > 1.0f - Epsilon))
                    return false;

                return true;
            }

            return false;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "5#")]
        public static bool TryIntersectTriangle(Point3D orig, Vector3D dir, Point3D v0, Point3D v1, Point3D v2, out double t)
        {
            t = 0.0f;
            // find vectors for two edges sharing vert0
            Vector3D edge1 = new Vector3D(
                v1.X - v0.X,
                v1.Y - v0.Y,
                v1.Z - v0.Z);
            Vector3D edge2 = new Vector3D(
                v2.X - v0.X,
                v2.Y - v0.Y,
                v2.Z - v0.Z);

            // begin calculating determinant - also used to calculate U parameter
            Vector3D pvec = CrossProduct(dir, edge2);

            // if determinant is near zero, ray lies in plane of triangle
            double det = DotProduct(edge1, pvec);

            // A near-zero determinant means the ray runs parallel to the triangle's plane.
            if ((det > -Epsilon) && (det < Epsilon))
                return false;

            double inv_det = 1.0f / det;

            // the ray passes through one of the vertices
            if (TryGetRayParameter(orig, dir, v0, out t))
                return true;

            if (TryGetRayParameter(orig, dir, v1, out t))
                return true;

            if (TryGetRayParameter(orig, dir, v2, out t))
                return true;

            // calculate distance from vert0 to ray origin
            Vector3D tvec = new Vector3D(
                orig.X - v0.X,
                orig.Y - v0.Y,
                orig.Z - v0.Z);

            // calculate U parameter and test bound
            double u = DotProduct(tvec, pvec) * inv_det;
            // u and v are barycentric coordinates; the Epsilon slack lets hits on an edge count.
            if ((u < -Epsilon) || (u > 1.0f + Epsilon))
                return false;

            // prepare to test V parameter
            Vector3D qvec = CrossProduct(tvec, edge1);

            // calculate V parameter and test bound
            double v = DotProduct(dir, qvec) * inv_det;
            if ((v < -Epsilon) || ((u + v) > 1.0f + Epsilon))
                return false;

            // t is the ray parameter in units of the length of dir.
            t = DotProduct(edge2, qvec) * inv_det;

            return true;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#")]
        public static bool TryIntersectSegments(Point a, Point b, Point c, Point d, out Point t)
        {
            // Both segments are written as o + m·r and p + n·s and solved with 2D cross products;
            // e.g. (0,0)-(2,0) against (1,-1)-(1,1) gives a cross of 4, m = n = 0.5 and the point
            // (1, 0).
            Point o = a;
            Vector r = new Vector(b.X - a.X, b.Y - a.Y);
            Point p = c;
            Vector s = new Vector(d.X - c.X, d.Y - c.Y);
            t = new Point(0, 0);

            // Parallel, collinear or zero-length segments give a zero cross product; this
            // comparison is exact, with no tolerance.
            if (CrossProduct2D(r, s) == 0)
            {
                return false;
            }

            double m = CrossProduct2D(new Vector(p.X - o.X, p.Y - o.Y), s) / CrossProduct2D(r, s);
            double n = CrossProduct2D(new Vector(p.X - o.X, p.Y - o.Y), r) / CrossProduct2D(r, s);

            // Both parameters must lie in [0, 1], so touching endpoints count as hits.
            if ((m >= 0) && (m <= 1) && (n >= 0) && (n <= 1))
            {
                t = o + m * r; //collision point.
                return true;
            }

            return false;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#")]
        public static bool TryIntersectSphere(Point3D center, Vector3D direction, Point3D point, double radius, out Point3D ip)
        {
            ip = new Point3D(0, 0, 0);
            // Normalizing makes the projections below true distances along the ray.
            direction.Normalize();

            Vector3D diff = new Vector3D(point.X - center.X, point.Y - center.Y, point.Z - center.Z);

            double length = DotProduct(diff, direction);

            // The sphere's centre lies behind the ray origin, so the result is a miss.
            if (length < 0)
            {
                return false;
            }

            // Squared perpendicular distance from the sphere's centre to the ray.
            double dist = DotProduct(diff, diff) - length * length;
            if (dist > radius * radius)
            {
                return false;
            }

            double thc = (double)Math.Sqrt(radius * radius - dist);

            // Takes the nearer crossing; e.g. origin (0,0,0), direction (1,0,0), centre (5,0,0)
            // and radius 1 give length 5, thc 1 and ip (4,0,0).
            ip = center + (length - thc) * direction;

            return true;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#")]
        public static bool TryIntersectBox(Point3D orig, Vector3D dir, Point3D min, Point3D max, out double t)
        {
            t = 0;
            // Slab method: the ray's entry and exit parameters per axis, swapped so the first is
            // the smaller.
            double xt1 = (min.X - orig.X) / dir.X;
            double xt2 = (max.X - orig.X) / dir.X;
            if (xt1 > xt2) Swap(ref xt1, ref xt2);

            double yt1 = (min.Y - orig.Y) / dir.Y;
            double yt2 = (max.Y - orig.Y) / dir.Y;
            if (yt1 > yt2) Swap(ref yt1, ref yt2);

            // The X and Y intervals don't overlap, so the ray misses the box.
            if ((xt1 > yt2) || (yt1 > xt2))
            {
                return false;
            }

            // Narrows the interval to the overlap before the Z slab is tested.
            if (yt1 > xt1) xt1 = yt1;
            if (yt2 < xt2) xt2 = yt2;

            double zt1 = (min.Z - orig.Z) / dir.Z;
            double zt2 = (max.Z - orig.Z) / dir.Z;

            if (zt1 > zt2) Swap(ref zt1, ref zt2);

            if ((xt1 > zt2) || zt1 > xt2)
            {
                return false;
            }

            if (zt1 > xt1) xt1 = zt1;
            if (zt2 < xt2) xt2 = zt2;

            // Returns the Z coordinate of the entry point, not the ray parameter.
            t = ((orig) + xt1 * dir).Z;
            return true;
        }

        public static double DotProduct(Vector3D a, Vector3D b)
        {
            double eps = Epsilon;
            double val = a.X * b.X + a.Y * b.Y + a.Z * b.Z;

            // Results within Epsilon of zero become exactly 0.
            if (Math.Abs(val) < eps)
            {
                return 0.0f;
            }


            return val;
        }

        public static Vector3D CrossProduct(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static double GetAngleDegrees(Vector3D direction)
        {
            // Z is ignored; Atan2 gives (-180, 180], which is shifted into [0, 360), e.g. (0, -1)
            // gives -90 and then 270.
            Vector3D v = new Vector3D(direction.X, direction.Y, 0);
            double angle = Math.Atan2(v.Y, v.X) / Math.PI * 180;

            if (angle < 0) angle += 360;
            return angle;
        }

        public static Vector3D GetDirectionFromAngle(double angle)
        {
            // The remainder keeps the sign of the input, so a negative result is shifted into
            // [0, 360), e.g. -90 becomes 270.
            angle = angle % 360;
            if (angle < 0) angle += 360;

            // 90 and 270 are answered directly because the tangent is unbounded there.
            if (angle == 90)
                return new Vector3D(0, 1, 0);

            if (angle == 270)
                return new Vector3D(0, -1, 0);

            angle = angle * Math.PI / 180;
            double tan = Math.Tan(angle);
            double b = 0;
            double x;
            // x = -1 for angles in the left half-plane, so y = tan·x lands in the right quadrant;
            // e.g. 135° gives tan -1 and (-1, 1), normalized.
            if (angle > Math.PI / 2 & angle < (Math.PI / 2) + Math.PI)
            {
                x = -1;
            }
            else
            {
                x = 1;
            }
            double y = tan * x + b;

            Vector3D result = new Vector3D(x, y, 0);
            result.Normalize();

            return result;
        }

        private static void Swap(ref double x, ref double y)
        {
            double temp = x;
            x = y;
            y = temp;
        }

        private static double CrossProduct2D(Vector a, Vector b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        private static bool TryGetRayParameter(Point3D orig, Vector3D dir, Point3D v0, out double t)
        {
            // True when the vertex lies straight ahead along the ray.
            if (AreSameDirection(dir, new Vector3D(v0.X - orig.X, v0.Y - orig.Y, v0.Z - orig.Z)))
            {
                t = ((v0.X - orig.X) / dir.X);
                return true;
            }

            t = 0;
            return false;
        }

        private static bool AreSameDirection(Vector3D a, Vector3D b)
        {
            a.Normalize();
            b.Normalize();

            Point3D p1 = new Point3D(a.X, a.Y, a.Z);
            Point3D p2 = new Point3D(b.X, b.Y, b.Z);
            // Compares unit-vector tips, so opposite directions (tip distance 2) don't match.
            return GeometryHelper.Distance(p1, p2) < Epsilon;
        }
    }
}
