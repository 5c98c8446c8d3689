using System;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Misc;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.Geometry.Data
{
    /// <summary>
    /// A grid line through a location at an angle (degrees from the X axis), cut to the workspace.
    /// </summary>
    public sealed class GridLineData
    {
        private SegmentData lineSegment;

        public GridLineData(Point location, double angle, BoundingBoxData editorWorkspaceSize)
        {
            Location = location;
            Angle = angle;
            EditorWorkspaceSize = editorWorkspaceSize;
            var radians = angle * Math.PI / 180.0;
            LineEquation = new GeneralLineEquation(location, new Point(location.X + Math.Cos(radians), location.Y + Math.Sin(radians)));
        }

        public Point Location { get; }

        public double Angle { get; }

        public BoundingBoxData EditorWorkspaceSize { get; }

        public GeneralLineEquation LineEquation { get; }

        public bool IsRightAngle => Tolerance.AreEqualCoarse(Angle, 90);

        public bool IsZeroAngle => Tolerance.AreEqualCoarse(Angle, 0);

        /// <summary>
        /// Gets the part of the line inside the workspace.
        /// </summary>
        public SegmentData LineSegment => lineSegment ?? (lineSegment = SegmentGeometry.CalculateGridLineSegment(this, EditorWorkspaceSize));
    }
}
