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

        /// <summary>The world point of plane coordinates.</summary>
        public Point3D PointAt(double u, double v) => Origin + AxisX * u + AxisY * v;
        public object Clone() => new Plane((Point3D)Origin.Clone(), AxisX, AxisY);
    }

    /// <summary>A 4x4 affine transformation of points.</summary>
    public class Transformation : ICloneable
    {
        protected readonly double[,] M = new double[4, 4];

        public Transformation() { M[0, 0] = M[1, 1] = M[2, 2] = M[3, 3] = 1; }

        public Point3D Apply(Point3D p) => new Point3D(
            M[0, 0] * p.X + M[0, 1] * p.Y + M[0, 2] * p.Z + M[0, 3],
            M[1, 0] * p.X + M[1, 1] * p.Y + M[1, 2] * p.Z + M[1, 3],
            M[2, 0] * p.X + M[2, 1] * p.Y + M[2, 2] * p.Z + M[2, 3]);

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
        public Translation(double dx, double dy, double dz = 0) { M[0, 3] = dx; M[1, 3] = dy; M[2, 3] = dz; }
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
                M[i, 3] = (i == 0 ? center.X : i == 1 ? center.Y : center.Z) - (M[i, 0] * center.X + M[i, 1] * center.Y + M[i, 2] * center.Z);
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

        public object Clone() => new Quaternion(X, Y, Z, W);
    }
}
