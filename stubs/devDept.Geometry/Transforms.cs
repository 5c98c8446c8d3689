// Stand-in for devDept.Geometry planes, transformations and quaternions: own code, only the members the project calls.
using System;

namespace devDept.Geometry
{
    /// <summary>A plane given by an origin and two in-plane axes.</summary>
    public class Plane : ICloneable
    {
        public Point3D Origin { get; set; }
        public Vector3D AxisX { get; set; }
        public Vector3D AxisY { get; set; }
        public Vector3D AxisZ => Vector3D.Cross(AxisX, AxisY);

        public Plane() : this(new Point3D(), Vector3D.AxisX, Vector3D.AxisY) { }

        public Plane(Point3D origin, Vector3D xAxis, Vector3D yAxis)
        {
            Origin = origin;
            AxisX = (Vector3D)xAxis.Clone();
            AxisX.Normalize();
            AxisY = (Vector3D)yAxis.Clone();
            AxisY.Normalize();
        }

        public static Plane XY => new Plane(new Point3D(), Vector3D.AxisX, Vector3D.AxisY);
        public static Plane YX => new Plane(new Point3D(), Vector3D.AxisY, Vector3D.AxisX);
        public static Plane XZ => new Plane(new Point3D(), Vector3D.AxisX, Vector3D.AxisZ);

        /// <summary>The point in plane coordinates (along AxisX, AxisY).</summary>
        public Point2D Project(Point3D p)
        {
            var d = p - Origin;
            return new Point2D(Vector3D.Dot(d, AxisX), Vector3D.Dot(d, AxisY));
        }

        /// <summary>The world point of plane coordinates.</summary>
        public Point3D PointAt(double u, double v) => Origin + AxisX * u + AxisY * v;

        public object Clone() => new Plane((Point3D)Origin.Clone(), AxisX, AxisY);
    }

    /// <summary>A 4x4 affine transformation of points.</summary>
    public class Transformation : ICloneable
    {
        protected readonly double[,] M = new double[4, 4];

        public Transformation() { M[0, 0] = M[1, 1] = M[2, 2] = M[3, 3] = 1; }

        public double this[int row, int column] { get => M[row, column]; set => M[row, column] = value; }

        public Point3D Apply(Point3D p) => new Point3D(
            M[0, 0] * p.X + M[0, 1] * p.Y + M[0, 2] * p.Z + M[0, 3],
            M[1, 0] * p.X + M[1, 1] * p.Y + M[1, 2] * p.Z + M[1, 3],
            M[2, 0] * p.X + M[2, 1] * p.Y + M[2, 2] * p.Z + M[2, 3]);

        public static Point3D operator *(Transformation t, Point3D p) => t.Apply(p);

        public static Transformation operator *(Transformation a, Transformation b)
        {
            var r = new Transformation();
            for (var i = 0; i < 4; i++)
                for (var j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (var k = 0; k < 4; k++) s += a.M[i, k] * b.M[k, j];
                    r.M[i, j] = s;
                }
            return r;
        }

        public virtual object Clone()
        {
            var r = new Transformation();
            Array.Copy(M, r.M, 16);
            return r;
        }
    }

    /// <summary>A translation by a vector.</summary>
    public class Translation : Transformation
    {
        public Translation(double dx, double dy, double dz) { M[0, 3] = dx; M[1, 3] = dy; M[2, 3] = dz; }
        public Translation(double dx, double dy) : this(dx, dy, 0) { }
        public Translation(Vector3D v) : this(v.X, v.Y, v.Z) { }
    }

    /// <summary>A rotation by an angle (radians) about an axis through a center.</summary>
    public class Rotation : Transformation
    {
        public Rotation(double angle, Vector3D axis) : this(angle, axis, new Point3D()) { }

        public Rotation(double angle, Vector3D axis, Point3D center)
        {
            var a = (Vector3D)axis.Clone();
            a.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c, x = a.X, y = a.Y, z = a.Z;
            M[0, 0] = t * x * x + c; M[0, 1] = t * x * y - s * z; M[0, 2] = t * x * z + s * y;
            M[1, 0] = t * x * y + s * z; M[1, 1] = t * y * y + c; M[1, 2] = t * y * z - s * x;
            M[2, 0] = t * x * z - s * y; M[2, 1] = t * y * z + s * x; M[2, 2] = t * z * z + c;
            for (var i = 0; i < 3; i++)
                M[i, 3] = center[i] - (M[i, 0] * center.X + M[i, 1] * center.Y + M[i, 2] * center.Z);
        }
    }

    /// <summary>A rotation quaternion (a camera's orientation).</summary>
    public class Quaternion : ICloneable
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; } = 1;

        public Quaternion() { }
        public Quaternion(double x, double y, double z, double w) { X = x; Y = y; Z = z; W = w; }

        /// <summary>The rotation by an angle in degrees about an axis.</summary>
        public Quaternion(Vector3D axis, double angleInDegrees)
        {
            var a = (Vector3D)axis.Clone();
            a.Normalize();
            var h = angleInDegrees * Math.PI / 360;
            X = a.X * Math.Sin(h); Y = a.Y * Math.Sin(h); Z = a.Z * Math.Sin(h); W = Math.Cos(h);
        }

        public object Clone() => new Quaternion(X, Y, Z, W);
    }
}
