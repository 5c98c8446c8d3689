namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Something drawn in the model editor (lines, points, texts, polygons), added to and removed from its view.
    /// </summary>
    public interface IDrawingResult
    {
    }
}
