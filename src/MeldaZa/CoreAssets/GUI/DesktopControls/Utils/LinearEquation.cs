namespace MeldaZa.CoreAssets.GUI.DesktopControls.Utils
{
    public class LinearEquation
    {
    }
}
