using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// Geometry and colour helpers for the Eyeshot editor.
    /// </summary>
    public static class EyeshotHelper
    {
        /// <summary>
        /// The vertices of a regular polygon of the given number of sides around the centre, the
        /// first one at <paramref name="startAngle"/> degrees; a closed polygon repeats the first
        /// vertex at its end.
        /// </summary>
        public static List<Point3D> ConstructRegularPolygon(Point3D center, double radius, int sides, double startAngle, bool closed)
        {
            var points = new List<Point3D>(sides + 1);
            for (var i = 0; i < sides; i++)
            {
                var angle = (startAngle + 360.0 * i / sides) * Math.PI / 180.0;
                points.Add(new Point3D(center.X + radius * Math.Cos(angle), center.Y + radius * Math.Sin(angle), center.Z));
            }

            if (closed && sides > 0)
            {
                points.Add(new Point3D(points[0].X, points[0].Y, points[0].Z));
            }

            return points;
        }

        /// <summary>
        /// The point turned around the centre (in the XY plane) by the given degrees, counter-clockwise.
        /// </summary>
        public static Point3D Rotate(Point3D point, Point3D center, double degrees)
        {
            var angle = degrees * Math.PI / 180.0;
            var dx = point.X - center.X;
            var dy = point.Y - center.Y;
            return new Point3D(center.X + dx * Math.Cos(angle) - dy * Math.Sin(angle), center.Y + dx * Math.Sin(angle) + dy * Math.Cos(angle), point.Z);
        }

        public static System.Drawing.Color Convert(System.Windows.Media.Color color) => System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
    }
}
