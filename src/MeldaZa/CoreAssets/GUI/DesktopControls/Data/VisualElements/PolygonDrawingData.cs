namespace MeldaZa.CoreAssets.GUI.DesktopControls.Data.VisualElements
{
    public class PolygonDrawingData
    {
    }
}
