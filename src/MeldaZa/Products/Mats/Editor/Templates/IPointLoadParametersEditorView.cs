namespace MeldaZa.Products.Mats.Editor.Templates
{
    using System;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IPointLoadParametersEditorView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        event EventHandler EditionCanceled;
    }
}
