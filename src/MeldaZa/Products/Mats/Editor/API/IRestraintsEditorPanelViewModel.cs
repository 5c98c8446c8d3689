namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Restraints;
    using System;
    using System.ComponentModel;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.Products.Mats.Core.Application;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
    using MeldaZa.Products.Mats.Viewports.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IRestraintsEditorPanelViewModel : IEditorPanelViewModel
    {
        IRestraintsEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IRestraintsEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        double RestraintsSize { get; set; }
        bool ShowRestraintLabels { get; set; }
        RestraintsPropertiesEditorViewModel PropertiesEditor { get; }
        void Activate();
        void Deactivate();
    }
}
