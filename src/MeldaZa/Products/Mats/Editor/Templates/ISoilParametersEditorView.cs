namespace MeldaZa.Products.Mats.Editor.Templates
{
    using MeldaZa.Products.Mats.Views.API;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Views.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ISoilParametersEditorView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
