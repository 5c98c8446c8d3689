// Stand-in for devDept.Geometry points and vectors: own code, only the members the project calls.
using System;

namespace devDept.Geometry
{
    /// <summary>A point in the plane.</summary>
    public class Point2D : ICloneable
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point2D() { }
        public Point2D(double x, double y) { X = x; Y = y; }

        public virtual object Clone() => new Point2D(X, Y);

        public override bool Equals(object obj) => obj is Point2D p && p.GetType() == GetType() && p.X == X && p.Y == Y && Z3(p) == Z3(this);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z3(this).GetHashCode() * 17);
        public override string ToString() => $"{X}, {Y}";

        private static double Z3(Point2D p) => p is Point3D p3 ? p3.Z : 0;
    }

    /// <summary>A point in space.</summary>
    public class Point3D : Point2D
    {
        public double Z { get; set; }

        public Point3D() { }
        public Point3D(double x, double y) : base(x, y) { }
        public Point3D(double x, double y, double z) : base(x, y) { Z = z; }

        public new static Point3D Origin => new Point3D();

        public double DistanceTo(Point3D other) => Distance(this, other);

        public static double Distance(Point3D a, Point3D b) =>
            Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z));

        public static Point3D MidPoint(Point3D a, Point3D b) => new Point3D((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2);

        public override object Clone() => new Point3D(X, Y, Z);
        public override string ToString() => $"{X}, {Y}, {Z}";

        public static Point3D operator +(Point3D a, Point3D b) => new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3D operator +(Point3D a, Vector3D b) => new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3D operator -(Point3D a, Point3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3D operator -(Point3D a, Vector3D b) => new Point3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3D operator -(Point3D a) => new Point3D(-a.X, -a.Y, -a.Z);
        public static Point3D operator *(Point3D a, double s) => new Point3D(a.X * s, a.Y * s, a.Z * s);
        public static Point3D operator *(double s, Point3D a) => a * s;
        public static Point3D operator /(Point3D a, double s) => new Point3D(a.X / s, a.Y / s, a.Z / s);
    }

    /// <summary>A vector in space; a vector is also a point (its tip from the origin).</summary>
    public class Vector3D : Point3D
    {
        public Vector3D() { }
        public Vector3D(double x, double y, double z) : base(x, y, z) { }
        public Vector3D(double x, double y) : base(x, y, 0) { }
        public Vector3D(Point3D from, Point3D to) : base(to.X - from.X, to.Y - from.Y, to.Z - from.Z) { }

        public static Vector3D AxisX => new Vector3D(1, 0, 0);
        public static Vector3D AxisY => new Vector3D(0, 1, 0);
        public static Vector3D AxisZ => new Vector3D(0, 0, 1);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public void Normalize()
        {
            var l = Length;
            if (l == 0) return;
            X /= l; Y /= l; Z /= l;
        }

        public static double Dot(Vector3D a, Vector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        public static Vector3D Cross(Vector3D a, Vector3D b) =>
            new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        public static Vector3D Subtract(Point3D a, Point3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public override object Clone() => new Vector3D(X, Y, Z);

        public static Vector3D operator +(Vector3D a, Vector3D b) => new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3D operator -(Vector3D a, Vector3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3D operator -(Vector3D a) => new Vector3D(-a.X, -a.Y, -a.Z);
        public static Vector3D operator *(Vector3D a, double s) => new Vector3D(a.X * s, a.Y * s, a.Z * s);
        public static Vector3D operator *(double s, Vector3D a) => a * s;
        public static Vector3D operator /(Vector3D a, double s) => new Vector3D(a.X / s, a.Y / s, a.Z / s);
    }

    /// <summary>A triangle given by three vertex indices into a point list.</summary>
    public class IndexTriangle : ICloneable
    {
        public int V1 { get; set; }
        public int V2 { get; set; }
        public int V3 { get; set; }

        public IndexTriangle() { }
        public IndexTriangle(int v1, int v2, int v3) { V1 = v1; V2 = v2; V3 = v3; }

        public virtual object Clone() => new IndexTriangle(V1, V2, V3);
    }

    /// <summary>A mesh triangle with its own colour.</summary>
    public class ColorTriangle : IndexTriangle
    {
        public ColorTriangle(int v1, int v2, int v3, System.Drawing.Color color) : base(v1, v2, v3) { Color = color; }

        public System.Drawing.Color Color { get; set; }

        public override object Clone() => new ColorTriangle(V1, V2, V3, Color);
    }

    /// <summary>Angle conversions.</summary>
    public static class Utility
    {
        public static double DegToRad(double degrees) => degrees * Math.PI / 180.0;
    }
}
