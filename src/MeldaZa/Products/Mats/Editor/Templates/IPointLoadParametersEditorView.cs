namespace MeldaZa.Products.Mats.Editor.Templates
{
    using System;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.Products.Mats.Views.API;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Views.Core;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IPointLoadParametersEditorView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        event EventHandler EditionCanceled;
    }
}
