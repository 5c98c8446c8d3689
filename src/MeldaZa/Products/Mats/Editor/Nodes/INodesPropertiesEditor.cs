namespace MeldaZa.Products.Mats.Editor.Nodes
{
    using MeldaZa.Products.Mats.Editor.Restraints;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface INodesPropertiesEditor : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        IRestraintsPropertiesEditor RestraintsPropertiesEditor { get; }
    }
}
