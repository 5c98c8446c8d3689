namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IPolylineDrawingResult : IDrawingResult
    {
    }
}
