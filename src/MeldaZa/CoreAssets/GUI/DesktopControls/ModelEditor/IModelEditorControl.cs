namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor
{
    public interface IModelEditorControl
    {
    }
}
