namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Separate dashed segments: each pair of positions is one line.
    /// </summary>
    public interface IDashedMultilineDrawingResult : ILinesDrawingResult
    {
    }
}
