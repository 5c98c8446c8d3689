namespace MeldaZa.Products.Mats.Editor.Templates
{
    using System.Windows.Input;
    using System.Windows.Controls;
    using MeldaZa.Products.Mats.Views.Core;
    using MeldaZa.Products.Mats.Views.API.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IAreaLoadParametersEditorView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
