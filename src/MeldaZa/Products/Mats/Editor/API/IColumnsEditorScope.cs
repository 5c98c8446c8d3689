namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Columns;
    using System;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.Products.Mats.Core.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IColumnsEditorScope : IEditorScope
    {

    }
}
