namespace MeldaZa.Products.Mats.Editor.Nodes
{
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Restraints;
    using MeldaZa.Products.Mats.Views.Core;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface INodesPropertiesEditor : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        IRestraintsPropertiesEditor RestraintsPropertiesEditor { get; }
    }
}
