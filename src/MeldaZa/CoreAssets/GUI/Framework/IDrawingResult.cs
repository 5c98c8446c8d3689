namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IDrawingResult
    {
    }
}
