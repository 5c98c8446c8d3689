namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Loads;
    using System.Windows;
    using Telerik.Windows.Controls;
    using API;
    using Views.API.Core;
    using Views.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ILoadsEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
