namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Project;
    using System.ComponentModel;
    using System.Windows.Controls;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Views.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IProjectEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
