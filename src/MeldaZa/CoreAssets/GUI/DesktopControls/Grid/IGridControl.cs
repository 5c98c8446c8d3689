namespace MeldaZa.CoreAssets.GUI.DesktopControls.Grid
{
    public interface IGridControl
    {
    }
}
