namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.Products.Mats.Views.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridLinesEditorVerticalView : IGridLinesEditorView
    {

    }
}
