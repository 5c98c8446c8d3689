/*
 * Models a rectangle in the XY plane by its centre, width, height and rotation in degrees. The
 * point-list constructor builds the unrotated box around the points' X and Y extents. The corners
 * are worked out on demand by rotating the half-size offsets about the centre. The extent
 * properties take the minimum or maximum over those four corners, so they give the axis-aligned
 * bounds of the rotated rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Tools
{
    /// <summary>
    /// A rectangle in the XY plane, rotated by <see cref="Angle"/> (degrees) about its centre.
    /// </summary>
    public sealed class OrientedBoundingBox
    {
        public OrientedBoundingBox(Point3D center, double width, double height, double angle)
        {
            Center = center ?? throw new ArgumentNullException(nameof(center));
            Width = width;
            Height = height;
            Angle = angle;
        }

        /// <summary>
        /// The axis-aligned box of the points (angle 0).
        /// </summary>
        public OrientedBoundingBox(IEnumerable<Point3D> points)
        {
            // Null points are dropped before measuring, while a null sequence itself throws.
            var list = points?.Where(item => item != null).ToList() ?? throw new ArgumentNullException(nameof(points));
            if (list.Count == 0)
            {
                // With no usable points the centre is a default Point3D, and Width, Height and
                // Angle keep their default of 0.
                Center = new Point3D();
                return;
            }

            var minX = list.Min(item => item.X);
            var maxX = list.Max(item => item.X);
            var minY = list.Min(item => item.Y);
            var maxY = list.Max(item => item.Y);
            // For example, points (1,2) and (5,4) give centre (3,3), width 4 and height 2.
            Center = new Point3D((minX + maxX) / 2, (minY + maxY) / 2);
            Width = maxX - minX;
            Height = maxY - minY;
        }

        public Point3D Center { get; }

        public double Width { get; }

        public double Height { get; }

        /// <summary>
        /// Rotation in degrees (counter-clockwise).
        /// </summary>
        public double Angle { get; }

        /// <summary>
        /// The corners, counter-clockwise from the lower-left one of the unrotated box.
        /// </summary>
        private IReadOnlyList<Point3D> Corners
        {
            get
            {
                var hw = Width / 2;
                var hh = Height / 2;
                return new[] { Rotate(-hw, -hh), Rotate(hw, -hh), Rotate(hw, hh), Rotate(-hw, hh) };
            }
        }

        /// <summary>
        /// Each read rebuilds all four corners; a 4 by 2 box at angle 90 about the origin gives
        /// MinX about -1 and MaxX about 1, and MinY about -2 and MaxY about 2.
        /// </summary>
        public double MinX => Corners.Min(item => item.X);

        public double MaxX => Corners.Max(item => item.X);

        public double MinY => Corners.Min(item => item.Y);

        public double MaxY => Corners.Max(item => item.Y);

        public OrientedBoundingBox Clone() => new OrientedBoundingBox(new Point3D(Center.X, Center.Y, Center.Z), Width, Height, Angle);

        private Point3D Rotate(double x, double y)
        {
            // The offset (x, y) is turned counter-clockwise by the usual sine and cosine rotation
            // after converting degrees to radians, then moved to the centre; Z is copied from the
            // centre.
            var radians = Angle * Math.PI / 180;
            return new Point3D(
                Center.X + x * Math.Cos(radians) - y * Math.Sin(radians),
                Center.Y + x * Math.Sin(radians) + y * Math.Cos(radians),
                Center.Z);
        }
    }
}
