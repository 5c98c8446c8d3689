namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface ICrossIndicatorDrawingResult : IDrawingResult
    {
    }
}
