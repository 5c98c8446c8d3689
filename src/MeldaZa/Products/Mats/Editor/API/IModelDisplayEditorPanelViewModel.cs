namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.ModelDisplay;
    using System;
    using System.Diagnostics.Contracts;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.ModelDisplay.Tools;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IModelDisplayEditorPanelViewModel : IEditorPanelViewModel
    {
        IModelDisplayEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IModelDisplayEditorScopeToolbarManager Toolbar { get; }
        void Activate();
        void Deactivate();
    }
}
