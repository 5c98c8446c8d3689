namespace MeldaZa.Products.Mats.Editor.Slabs
{
    using MeldaZa.Products.Mats.Views.Core;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ISlabPropertiesEditor : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
