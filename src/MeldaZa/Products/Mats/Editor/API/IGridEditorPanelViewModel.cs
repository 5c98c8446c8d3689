namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid;
    using System;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.Services;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Grid.Tools;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.Rendering.API;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using MeldaZa.Products.Mats.Viewports.API;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridEditorPanelViewModel : IEditorPanelViewModel
    {
        IGridEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IGridEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        Telerik.Windows.Controls.DelegateCommand OpenSettingsCommand { get; }
        double LabelSize { get; set; }
        bool HideModel { get; set; }
        bool ShowUnits { get; set; }
        bool ShowDimensions { get; set; }
        void Activate();
        void Deactivate();
        void CancelTools();
    }
}
