namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IPolygonsDrawingResult : IDrawingResult
    {
    }
}
