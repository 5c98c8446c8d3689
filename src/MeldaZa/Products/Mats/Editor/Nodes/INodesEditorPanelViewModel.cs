/*
 * Declares what the nodes scope needs from its panel and what the panel needs from its tools. The
 * panel exposes its view, whether that view exists yet, and a tool manager. Both the panel and the
 * tool manager are switched on and off through their own Activate and Deactivate calls.
 */
using MeldaZa.Products.Mats.Editor.API;

namespace MeldaZa.Products.Mats.Editor.Nodes
{
    /// <summary>
    /// The nodes scope's panel.
    /// </summary>
    internal interface INodesEditorPanelViewModel : ICancellableEditorPanelViewModel
    {
        INodesEditorPanelView View { get; }

        /// <summary>
        /// Tells whether the view has been created yet; the nodes scope reports this value as its
        /// own panel-view state.
        /// </summary>
        bool IsViewCreated { get; }

        INodesEditorScopeToolbarManager Toolbar { get; }

        void Activate();

        void Deactivate();
    }

    /// <summary>
    /// The nodes scope's tools.
    /// </summary>
    internal interface INodesEditorScopeToolbarManager : System.ComponentModel.INotifyPropertyChanged
    {
        Core.ToolWrapper AddSingleNodeWrapper { get; }

        Core.ToolWrapper AddMultipleNodesWrapper { get; }

        Core.ToolWrapper AddCircularNodesWrapper { get; }

        /// <summary>
        /// The wrapper of the tool that is currently on, or null while no tool is on.
        /// </summary>
        Core.ToolWrapper ActiveTool { get; }

        void Activate();

        void Deactivate();

        void ActivateTool(Core.ToolWrapper wrapper);

        void CancelTool();
    }
}
