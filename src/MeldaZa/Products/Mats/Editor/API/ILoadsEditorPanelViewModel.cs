namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Loads;
    using System;
    using System.ComponentModel;
    using JetBrains.Annotations;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Grid.Tools;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ILoadsEditorPanelViewModel : IEditorPanelViewModel
    {
        ILoadsEditorPanelView View { get; }
        bool IsViewCreated { get; }
        ILoadEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        void Activate();
        void Deactivate();
    }
}
