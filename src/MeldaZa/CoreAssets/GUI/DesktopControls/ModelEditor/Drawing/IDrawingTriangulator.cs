namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing
{
    public interface IDrawingTriangulator
    {
    }
}
