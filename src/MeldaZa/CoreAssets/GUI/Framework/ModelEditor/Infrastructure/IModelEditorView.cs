namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure
{
    public interface IModelEditorView
    {
    }
}
