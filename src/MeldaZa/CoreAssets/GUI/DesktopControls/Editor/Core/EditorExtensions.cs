using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Graphics;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// Helpers the editor renderers and tools share: colour conversion, line sizes, point arrays.
    /// </summary>
    public static class EditorExtensions
    {
        /// <summary>
        /// The WPF colour as a GDI colour (alpha kept).
        /// </summary>
        public static System.Drawing.Color Convert(this System.Windows.Media.Color color) =>
            System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);

        /// <summary>
        /// The WPF colour as a GDI colour (alpha kept).
        /// </summary>
        public static System.Drawing.Color ToDrawingColor(this System.Windows.Media.Color color) => color.Convert();

        /// <summary>
        /// Sets the line width, never thinner than one pixel.
        /// </summary>
        public static void SetLineSizeExt(this RenderContextBase context, float size) => context.SetLineSize(Math.Max(1f, size));

        /// <summary>
        /// Runs the action on the item, then returns the item (for initialising in an expression).
        /// </summary>
        public static T Also<T>(this T item, Action<T> action)
        {
            action(item);
            return item;
        }

        /// <summary>
        /// Rotates the points in place about the vertical axis through the centre (degrees, counter-clockwise).
        /// </summary>
        public static void RotateZ(this IList<Point3D> points, Point3D center, double degrees)
        {
            var radians = degrees * Math.PI / 180;
            var cos = Math.Cos(radians);
            var sin = Math.Sin(radians);
            foreach (var point in points)
            {
                var dx = point.X - center.X;
                var dy = point.Y - center.Y;
                point.X = center.X + dx * cos - dy * sin;
                point.Y = center.Y + dx * sin + dy * cos;
            }
        }

        /// <summary>
        /// Rotates the points in place about the axis through the origin (degrees, right-hand rule).
        /// </summary>
        public static void Rotate(this IList<Point3D> points, Vector3D axis, double degrees)
        {
            var length = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);
            if (length == 0)
            {
                return;
            }

            double ux = axis.X / length, uy = axis.Y / length, uz = axis.Z / length;
            var radians = degrees * Math.PI / 180;
            var cos = Math.Cos(radians);
            var sin = Math.Sin(radians);
            foreach (var point in points)
            {
                double x = point.X, y = point.Y, z = point.Z;
                var dot = ux * x + uy * y + uz * z;
                point.X = x * cos + (uy * z - uz * y) * sin + ux * dot * (1 - cos);
                point.Y = y * cos + (uz * x - ux * z) * sin + uy * dot * (1 - cos);
                point.Z = z * cos + (ux * y - uy * x) * sin + uz * dot * (1 - cos);
            }
        }

        /// <summary>
        /// Moves the points in place by the offset.
        /// </summary>
        public static void Translate(this IList<Point3D> points, double dx, double dy, double dz = 0)
        {
            foreach (var point in points)
            {
                point.X += dx;
                point.Y += dy;
                point.Z += dz;
            }
        }

        /// <summary>
        /// Copies of the points (a new array of new points).
        /// </summary>
        public static Point3D[] Clone(this List<Point3D> points) => points.Select(item => (Point3D)item.Clone()).ToArray();
    }
}
