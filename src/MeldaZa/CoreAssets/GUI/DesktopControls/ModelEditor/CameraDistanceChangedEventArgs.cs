using System;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor
{
    /// <summary>
    /// The new distance of the camera from its target.
    /// </summary>
    public sealed class CameraDistanceChangedEventArgs : EventArgs
    {
        public CameraDistanceChangedEventArgs(double distance)
        {
            Distance = distance;
        }

        public double Distance { get; }
    }
}
