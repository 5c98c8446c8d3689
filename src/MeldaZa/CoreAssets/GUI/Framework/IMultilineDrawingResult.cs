namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Separate segments: each pair of positions is one line.
    /// </summary>
    public interface IMultilineDrawingResult : ILinesDrawingResult
    {
    }
}
