namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// One line through all the positions in order.
    /// </summary>
    public interface IPolylineDrawingResult : ILinesDrawingResult
    {
    }
}
