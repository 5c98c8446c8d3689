namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Slabs;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ISlabsEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        ISlabPropertiesEditor PropertiesEditor { get; }
    }
}
