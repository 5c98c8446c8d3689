namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor
{
    public class CameraDistanceChangedEventArgs
    {
    }
}
