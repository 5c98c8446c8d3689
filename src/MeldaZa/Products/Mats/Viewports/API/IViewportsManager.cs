/*
 * Declares what the program needs from the viewport manager. It creates, lays out, activates and
 * closes viewports hosted in a docking control, and gives access to the shared renderer, undo
 * manager, project and settings. It raises events as viewports are created, closed or change
 * activation.
 */
namespace MeldaZa.Products.Mats.Viewports.API
{
    using MeldaZa.Products.Mats.Viewports;
    using System;
    using System.Collections.Generic;
    using Telerik.Windows.Controls;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.API;
    using Orientation = System.Windows.Controls.Orientation;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IViewportsManager : System.ComponentModel.INotifyPropertyChanged
    {
        event EventHandler<ActiveViewportChangedEventArgs>? ActiveViewportChanged;
        event EventHandler<ActiveViewportChangedEventArgs>? ActiveViewportChanging;
        event EventHandler<ViewportClosedEventArgs>? ViewportClosed;
        /// <summary>
        /// Its arguments derive from the active viewport change arguments, with no old viewport and
        /// the created one as the new viewport.
        /// </summary>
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
        /// <summary>
        /// Nullable, so callers must allow for there being no active editor.
        /// </summary>
        IModelEditorViewport? ActiveEditor { get; }
        IViewport? ActiveViewport { get; }
        /// <summary>
        /// Panes of the docking control identify the viewport to activate or close.
        /// </summary>
        void SetActiveViewport(RadPane pane);
        void CloseViewport(RadPane pane);
        void InvalidateCurrent();
        void AddNewViewport();
        void CreateSingleEditorView();
        /// <summary>
        /// Orientation here is System.Windows.Controls.Orientation, through the alias above.
        /// </summary>
        void CreateDoubleEditorView(Orientation orientation);
        void CreateQuadEditorView();
        void InvalidateViewControlsVisibility();
        bool TryActivateDynamicInput();
        ITemplateEditorViewport CreateTemplateEditorViewport();
        void RefreshViewportTitles();
        void UnsubscribeAllEvents();
    }
}
