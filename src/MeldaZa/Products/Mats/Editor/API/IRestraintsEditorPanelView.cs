namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Restraints;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IRestraintsEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        IRestraintsPropertiesEditor PropertiesEditor { get; }
    }
}
