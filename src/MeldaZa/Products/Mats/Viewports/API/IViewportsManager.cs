namespace MeldaZa.Products.Mats.Viewports.API
{
    using MeldaZa.Products.Mats.Viewports;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Docking;
    using devDept.Eyeshot;
    using devDept.Eyeshot.Control;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework;
    using MeldaZa.CoreAssets.GUI.Framework.Services;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.CoreAssets.Logger;
    using MeldaZa.Products.Mats.Core;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Core.Application.Misc;
    using MeldaZa.Products.Mats.Core.Services;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Rendering.API;
    using MeldaZa.Products.Mats.Viewports.API;
    using Orientation = System.Windows.Controls.Orientation;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IViewportsManager : System.ComponentModel.INotifyPropertyChanged
    {
        event EventHandler<ActiveViewportChangedEventArgs>? ActiveViewportChanged;
        event EventHandler<ActiveViewportChangedEventArgs>? ActiveViewportChanging;
        event EventHandler<ViewportClosedEventArgs>? ViewportClosed;
        event EventHandler<ViewportCreatedEventArgs>? ViewportCreated;
        event EventHandler<ViewportOverlayCommandExecutedEventArgs>? ViewportOverlayCommandExecuted;
        IEditorScope? DefaultScope { get; set; }
        IViewportOverlayFactory OverlayFactory { get; set; }
        IReadOnlyList<IViewport> Viewports { get; }
        IViewportsRenderer Renderer { get; }
        IUndoManager UndoManager { get; }
        IProjectContext ProjectContext { get; }
        ISettingsManager SettingsManager { get; }
        RadDocking? Docking { get; set; }
        IModelEditorViewport? ActiveEditor { get; }
        IViewport? ActiveViewport { get; }
        void SetActiveViewport(RadPane pane);
        void CloseViewport(RadPane pane);
        void InvalidateCurrent();
        void AddNewViewport();
        void CreateSingleEditorView();
        void CreateDoubleEditorView(Orientation orientation);
        void CreateQuadEditorView();
        void InvalidateViewControlsVisibility();
        bool TryActivateDynamicInput();
        ITemplateEditorViewport CreateTemplateEditorViewport();
        void RefreshViewportTitles();
        void UnsubscribeAllEvents();
    }
}
