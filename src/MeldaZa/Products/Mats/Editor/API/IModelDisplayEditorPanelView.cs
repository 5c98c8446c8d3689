namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.ModelDisplay;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.Core;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IModelDisplayEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
