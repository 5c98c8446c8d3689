using System;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// An axis of the orthogonal mode: the horizontal or vertical line through a base point.
    /// </summary>
    public sealed class OrthoAxis
    {
        public OrthoAxis(Point3D origin, bool isHorizontal)
        {
            Origin = origin ?? throw new ArgumentNullException(nameof(origin));
            IsHorizontal = isHorizontal;
        }

        public Point3D Origin { get; }

        public bool IsHorizontal { get; }

        /// <summary>
        /// The foot of the perpendicular from the point to the axis.
        /// </summary>
        public Point3D Project(Point2D point) =>
            IsHorizontal ? new Point3D(point.X, Origin.Y, Origin.Z) : new Point3D(Origin.X, point.Y, Origin.Z);
    }

    public static class OrthoAxisExtensions
    {
        /// <summary>
        /// The foot of the perpendicular from the point to the axis.
        /// </summary>
        public static Point3D ProjectTo(this Point3D point, OrthoAxis axis) => axis.Project(point);
    }

    /// <summary>
    /// The orthogonal mode of the drawing tools: while it is active, the cursor is kept on the
    /// horizontal or the vertical line through the base point (the nearer of the two).
    /// </summary>
    public class OrthoController
    {
        /// <summary>
        /// The mode is switched on (by the user).
        /// </summary>
        public bool IsOrthoEnabled { get; set; }

        /// <summary>
        /// The point the constraint starts from (the last input point of the tool).
        /// </summary>
        public Point3D BasePoint { get; set; }

        /// <summary>
        /// The constraint applies: enabled and a base point is set.
        /// </summary>
        public bool IsOrthoActive => IsOrthoEnabled && BasePoint != null;

        /// <summary>
        /// The axis through the base point nearer to the position: horizontal when the position is
        /// farther from the base point in X than in Y.
        /// </summary>
        public OrthoAxis GetNearestAxis(Point3D position)
        {
            var basePoint = BasePoint ?? new Point3D();
            var horizontal = Math.Abs(position.X - basePoint.X) >= Math.Abs(position.Y - basePoint.Y);
            return new OrthoAxis(basePoint, horizontal);
        }

        /// <summary>
        /// Moves the position (in place) onto the nearest axis when the constraint applies.
        /// </summary>
        public void ApplyConstraintsOnPosition(Point3D position)
        {
            if (!IsOrthoActive || position == null)
            {
                return;
            }

            var projected = GetNearestAxis(position).Project(position);
            position.X = projected.X;
            position.Y = projected.Y;
        }
    }
}
