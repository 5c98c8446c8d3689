/*
 * Carries one mouse move over the model as two model positions, the one before and the one after,
 * both set in the constructor and read-only afterwards.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor
{
    /// <summary>
    /// The previous and current model positions of the mouse.
    /// </summary>
    public sealed class MousePositionChangedEventArgs : EventArgs
    {
        public MousePositionChangedEventArgs(Point3D previousPosition, Point3D currentPosition)
        {
            PreviousPosition = previousPosition;
            CurrentPosition = currentPosition;
        }

        public Point3D PreviousPosition { get; }

        public Point3D CurrentPosition { get; }
    }
}
