namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IPilesEditorScopeToolbarManager : System.ComponentModel.INotifyPropertyChanged
    {
        void Deactivate();
        ToolWrapper ActiveTool { get; }
        void ActivateTool(ToolWrapper wrapper);
        void CancelTool();
        event System.EventHandler<MeldaZa.Products.Mats.Editor.Grid.Tools.ToolEventArgs> ToolActivated;
        ToolWrapper AddWrapper { get; }
        void Activate();
    }
}
