namespace MeldaZa.Products.Mats.Editor.Templates
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IColumnParametersEditorView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
