namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Contours;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Core.Services;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Viewports;
    using MeldaZa.Products.Mats.Viewports.API;
    using System;
    using System.Linq;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IContoursEditorScope : IEditorScope
    {
        IContoursEditorPanelViewModel PanelViewModel { get; }
    }
}
