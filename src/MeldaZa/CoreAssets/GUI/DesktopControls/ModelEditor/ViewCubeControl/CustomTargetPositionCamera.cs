using Ab3d.Cameras;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.ViewCubeControl
{
    /// <summary>
    /// Target position camera that knows which model axis is its main (vertical) axis.
    /// </summary>
    public class CustomTargetPositionCamera : TargetPositionCamera
    {
        public Axis MainAxis { get; set; } = Axis.z;
    }
}
