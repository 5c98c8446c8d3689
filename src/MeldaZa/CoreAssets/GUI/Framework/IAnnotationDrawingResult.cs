namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IAnnotationDrawingResult : IDrawingResult
    {
    }
}
