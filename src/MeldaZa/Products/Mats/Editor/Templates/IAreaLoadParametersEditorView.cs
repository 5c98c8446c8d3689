namespace MeldaZa.Products.Mats.Editor.Templates
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IAreaLoadParametersEditorView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
