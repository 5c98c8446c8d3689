namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface ITextDrawingResult : IDrawingResult
    {
    }
}
