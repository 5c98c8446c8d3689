namespace MeldaZa.CoreAssets.GUI.DesktopControls.Ribbon
{
    public class RibbonGroup
    {
    }
}
