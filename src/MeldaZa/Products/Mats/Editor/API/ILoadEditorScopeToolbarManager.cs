namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Loads.Tools;
    using Telerik.Windows.Controls;
    using JetBrains.Annotations;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Viewports.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ILoadEditorScopeToolbarManager : System.ComponentModel.INotifyPropertyChanged
    {
        void Activate();
        void Deactivate();
        ToolWrapper ActiveTool { get; }
        void ActivateTool(ToolWrapper wrapper);
        void CancelTool();
        event System.EventHandler<MeldaZa.Products.Mats.Editor.Grid.Tools.ToolEventArgs> ToolActivated;
        ToolWrapper AreaLoadWrapper { get; }
        ToolWrapper PointLoadWrapper { get; }
    }
}
