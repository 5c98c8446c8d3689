namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Execute;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Viewports;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.Products.Mats.Views.API.Core;
    using System;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IExecuteEditorScope : IEditorScope
    {
        IExecuteEditorPanelViewModel PanelViewModel { get; }
    }
}
