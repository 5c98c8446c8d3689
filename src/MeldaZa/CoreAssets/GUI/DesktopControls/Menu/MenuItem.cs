namespace MeldaZa.CoreAssets.GUI.DesktopControls.Menu
{
    public class MenuItem
    {
    }
}
