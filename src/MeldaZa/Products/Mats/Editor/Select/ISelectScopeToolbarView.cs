namespace MeldaZa.Products.Mats.Editor.Select
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Views.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ISelectScopeToolbarView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
