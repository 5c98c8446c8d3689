namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor
{
    public class PolygonsDrawingData
    {
    }
}
