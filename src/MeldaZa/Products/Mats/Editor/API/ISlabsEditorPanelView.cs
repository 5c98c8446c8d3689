namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Slabs;
    using JetBrains.Annotations;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.Core;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ISlabsEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        ISlabPropertiesEditor PropertiesEditor { get; }
    }
}
