namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Piles;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IPilesEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        IPilePropertiesEditorView PropertiesEditor { get; }
    }
}
