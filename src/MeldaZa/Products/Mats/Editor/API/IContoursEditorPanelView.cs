namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Contours;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Input;
    using Telerik.Windows.Controls;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Views.Core;
    using MeldaZa.Products.Mats.ViewModels.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IContoursEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
