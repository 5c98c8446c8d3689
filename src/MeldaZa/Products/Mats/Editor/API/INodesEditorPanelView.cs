namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Nodes;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.Core;
    using System.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface INodesEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
