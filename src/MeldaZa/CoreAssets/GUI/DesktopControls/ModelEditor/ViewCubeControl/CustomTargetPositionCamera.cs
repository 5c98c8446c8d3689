namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.ViewCubeControl
{
    public class CustomTargetPositionCamera
    {
    }
}
