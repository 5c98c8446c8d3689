namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Restraints;
    using System;
    using System.Linq;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Views.API.Core;
    using IProjectContext = MeldaZa.Products.Mats.Core.API.IProjectContext;
    using IViewportsManager = MeldaZa.Products.Mats.Viewports.API.IViewportsManager;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IRestraintsEditorScope : IEditorScope
    {
        IRestraintsEditorPanelViewModel PanelViewModel { get; }
    }
}
