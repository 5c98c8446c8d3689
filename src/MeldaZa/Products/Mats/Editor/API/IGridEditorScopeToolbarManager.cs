/*
 * Grid toolbar: one tool wrapper per grid edit action, a delete command and select mode state.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridEditorScopeToolbarManager : System.ComponentModel.INotifyPropertyChanged
    {
        bool IsInSelectMode { get; }
        /// <summary>
        /// Read-only; it changes only through ActivateTool and CancelTool, and ToolActivated
        /// reports activations.
        /// </summary>
        ToolWrapper ActiveTool { get; }
        void ActivateTool(ToolWrapper wrapper);
        void CancelTool();
        event System.EventHandler<MeldaZa.Products.Mats.Editor.Grid.Tools.ToolEventArgs> ToolActivated;
        ToolWrapper OffsetWrapper { get; }
        ToolWrapper CopyWrapper { get; }
        ToolWrapper MirrorWrapper { get; }
        ToolWrapper RotateWrapper { get; }
        ToolWrapper DeleteWrapper { get; }
        /// <summary>
        /// Exposed as the tool itself rather than a wrapper, unlike the other actions.
        /// </summary>
        IAddGridLineTool AddGridLineTool { get; }
        ToolWrapper AddVerticalWrapper { get; }
        ToolWrapper AddHorizontalWrapper { get; }
        ToolWrapper MoveWrapper { get; }
        ToolWrapper SelectWrapper { get; }
        /// <summary>
        /// A command alongside DeleteWrapper, so deleting can be run without activating a tool.
        /// </summary>
        DelegateCommand DeleteGridLineCommand { get; }
        void Activate();
        void Deactivate();
    }
}
