namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IDashedMultilineDrawingResult : IDrawingResult
    {
    }
}
