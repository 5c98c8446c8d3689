namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IPointsDrawingResult : IDrawingResult
    {
    }
}
