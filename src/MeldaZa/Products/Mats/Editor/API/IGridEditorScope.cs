namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid;
    using System;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Viewports.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridEditorScope : IEditorScope
    {

    }
}
