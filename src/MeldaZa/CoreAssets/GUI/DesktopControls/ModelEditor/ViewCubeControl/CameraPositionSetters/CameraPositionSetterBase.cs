namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.ViewCubeControl.CameraPositionSetters
{
    public class CameraPositionSetterBase
    {
    }
}
