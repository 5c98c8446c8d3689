namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IMultilineDrawingResult : IDrawingResult
    {
    }
}
