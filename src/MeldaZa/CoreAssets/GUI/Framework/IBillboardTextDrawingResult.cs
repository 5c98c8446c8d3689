namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IBillboardTextDrawingResult : IDrawingResult
    {
    }
}
