using System;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// Which coordinate of the dynamic input (the fields typed next to the cursor) is meant.
    /// </summary>
    public enum DynamicInputCoordinateType
    {
        CoordinateX,
        CoordinateY
    }

    /// <summary>
    /// A point typed in the dynamic input; a tool sets Handled when it used it.
    /// </summary>
    public class DynamicInputCoordinateEventArgs : EventArgs
    {
        public DynamicInputCoordinateEventArgs(Point3D point)
        {
            Point = point;
        }

        public Point3D Point { get; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// Asks the tool where the typed point snaps to; the tool sets SnappedPoint (null for no snap).
    /// </summary>
    public class DynamicInputCoordinateSnapEventArgs : EventArgs
    {
        public DynamicInputCoordinateSnapEventArgs(Point3D inputPoint)
        {
            InputPoint = inputPoint;
        }

        public Point3D InputPoint { get; }

        public Point3D SnappedPoint { get; set; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// Asks the tool whether a typed coordinate is valid; the tool sets ErrorMessage when it is not.
    /// </summary>
    public class DynamicInputValueValidationEventArgs : EventArgs
    {
        public DynamicInputValueValidationEventArgs(DynamicInputCoordinateType coordinateType, double? coordinateX, double? coordinateY, Point3D finalPoint)
        {
            CoordinateType = coordinateType;
            CoordinateX = coordinateX;
            CoordinateY = coordinateY;
            FinalPoint = finalPoint;
        }

        public DynamicInputCoordinateType CoordinateType { get; set; }

        public double? CoordinateX { get; }

        public double? CoordinateY { get; }

        public Point3D FinalPoint { get; }

        public string ErrorMessage { get; set; }

        public bool Handled { get; set; }
    }
}
