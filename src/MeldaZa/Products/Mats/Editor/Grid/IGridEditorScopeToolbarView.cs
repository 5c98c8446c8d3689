namespace MeldaZa.Products.Mats.Editor.Grid
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IGridEditorScopeToolbarView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
