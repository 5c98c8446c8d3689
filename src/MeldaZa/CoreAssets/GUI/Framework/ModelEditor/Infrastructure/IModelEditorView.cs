using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;

namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure
{
    /// <summary>
    /// The view of the model editor.
    /// </summary>
    public interface IModelEditorView
    {
        IModelEditorControl ModelVisualizationControl { get; }
    }
}
