namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Contours;
    using devDept.Eyeshot;
    using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
    using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.Services;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Contours.Tools;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.Viewports;
    using MeldaZa.Products.Mats.Viewports.API;
    using ContourDrawing;
    using Io;
    using System;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Windows;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IContoursEditorPanelViewModel : IEditorPanelViewModel
    {
        IContoursEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IContoursEditorScopeToolbarManager Toolbar { get; }
        ContourItemsContainer ItemsContainer { get; }
        ContourTreeItem SelectedItem { get; set; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        double DeformedContourSize { get; set; }
        void Activate();
        void Deactivate();
        void ResetIsExpanded();
    }
}
