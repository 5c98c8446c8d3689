/*
 * Describes the toolbar of the select scope: one ToolWrapper for each select-scope tool, from
 * select, move and copy to mirror, rotate, merge, split, offset and the two alignments. Tools are
 * switched with ActivateTool and CancelTool, and ToolActivated carries ToolEventArgs to listeners.
 * Delete appears twice, as DeleteWrapper and as DeleteCommand, so it can be reached both as a tool
 * and as a plain command.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using Telerik.Windows.Controls;
    using MeldaZa.Products.Mats.Editor.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISelectEditorScopeToolbarManager : System.ComponentModel.INotifyPropertyChanged
    {
        ToolWrapper ActiveTool { get; }
        void ActivateTool(ToolWrapper wrapper);
        void CancelTool();
        event System.EventHandler<MeldaZa.Products.Mats.Editor.Grid.Tools.ToolEventArgs> ToolActivated;
        ToolWrapper MirrorWrapper { get; }
        ToolWrapper RotateWrapper { get; }
        ToolWrapper DeleteWrapper { get; }
        ToolWrapper SelectWrapper { get; }
        ToolWrapper MoveWrapper { get; }
        ToolWrapper CopyWrapper { get; }
        ToolWrapper OffsetWrapper { get; }
        ToolWrapper MergeWrapper { get; }
        ToolWrapper SplitWrapper { get; }
        ToolWrapper AlignVerticallyWrapper { get; }
        ToolWrapper AlignHorizontallyWrapper { get; }
        DelegateCommand DeleteCommand { get; }
        void Activate();
        void Deactivate();
    }
}
