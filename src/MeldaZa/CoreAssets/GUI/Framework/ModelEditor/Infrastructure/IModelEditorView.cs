using System.Windows;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;

namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure
{
    /// <summary>
    /// The view of the model editor.
    /// </summary>
    public interface IModelEditorView
    {
        IModelEditorControl ModelVisualizationControl { get; }

        /// <summary>
        /// The control the editor's pop-ups (precise input) belong to.
        /// </summary>
        FrameworkElement ParentControl { get; }
    }
}
