namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid;
    using System.Windows.Controls;
    using System.Windows.Input;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.API;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
    using MeldaZa.Products.Mats.Views.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridLinesEditorView : MeldaZa.Products.Mats.Views.API.IDefinitionPanelView
    {

    }
}
