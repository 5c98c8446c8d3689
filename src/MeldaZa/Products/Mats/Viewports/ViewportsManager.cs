/*
 * Manages the viewports shown in a Telerik RadDocking layout. It creates model-editor and
 * template-editor viewports, arranges them as one, two or four panes or as extra floating windows,
 * tracks which one is active and closes them. It also keeps each editor's view cube, coordinate
 * icon and toolbar in line with the settings. CreateViewport builds a ViewportHost and adds the
 * viewport to the shared list, AddToDocking puts its container into the layout, and
 * ActivateViewport sets the active flags and focus. Docking and OverlayFactory must be assigned
 * before any layout method runs, since those methods read them directly. Redraws and visibility
 * updates are queued with LayoutHelper.BeginInvokeOnApplicationThread so they run after the
 * docking layout has settled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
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


namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// Also wires the docking control's pane events and the window-wide SetView and SetMode
    /// commands to the viewport that is currently active.
    /// </summary>
    internal sealed class ViewportsManager : NotifyPropertyChangedObjectBase, IViewportsManager
    {
        readonly IErrorsHandlingService errorHandler;
        readonly ISnappingProviderCache snappingProviderCache;
        readonly IDialogService dialogService;
        readonly IModelRenderingContext modelRenderingContext;
        readonly ILogger logger;
        readonly IAnalyticalModelCalculator analyticalModelCalculator;
        readonly IUndoManagerScopeService undoManagerScopeService;
        readonly ISolverResultsService solverResults;

        
        /// <summary>
        /// New floating panes get this size in AddNewViewport, and the same size is used to centre
        /// them in the window that holds the docking control.
        /// </summary>
        public static readonly System.Windows.Size PaneFloatingSize = new System.Windows.Size(800, 600);

        /// <summary>
        /// Kept in creation order: CreateViewport appends and CloseViewport removes.
        /// RearrangeViewports pairs viewports by index in this order, and closing falls back to its
        /// first entry.
        /// </summary>
        readonly List<IViewport> viewports = new();

        /// <summary>
        /// Changed only through the ActiveViewport setter. ActivateViewport alone sets the IsActive
        /// flags but leaves this field as it is.
        /// </summary>
        IViewport activeViewport;

        bool anyPresenterIsActivated;

        RadDocking? docking;

        /// <summary>
        /// Every dependency except undoManagerScopeService and solverResults is checked and throws
        /// ArgumentNullException when null; those two are stored as given.
        /// </summary>
        public ViewportsManager(IUndoManager undoManager, IProjectContext projectContext, ISettingsManager settingsManager,
            IErrorsHandlingService errorHandler,
            ISnappingProviderCache snappingProviderCache, IEditorContextMenu editorContextMenu,
            IDialogService dialogService, IModelRenderingContext modelRenderingContext,
            ILogger logger, IAnalyticalModelCalculator analyticalModelCalculator, IUndoManagerScopeService undoManagerScopeService, ISolverResultsService solverResults)
        {
            UndoManager = undoManager ?? throw new ArgumentNullException(nameof(undoManager));
            ProjectContext = projectContext ?? throw new ArgumentNullException(nameof(projectContext));
            SettingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));
            this.errorHandler = errorHandler ?? throw new ArgumentNullException(nameof(errorHandler));
            this.snappingProviderCache = snappingProviderCache ?? throw new ArgumentNullException(nameof(snappingProviderCache));
            EditorContextMenu = editorContextMenu ?? throw new ArgumentNullException(nameof(editorContextMenu));
            this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            this.modelRenderingContext = modelRenderingContext ?? throw new ArgumentNullException(nameof(modelRenderingContext));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.analyticalModelCalculator = analyticalModelCalculator ?? throw new ArgumentNullException(nameof(analyticalModelCalculator));
            this.undoManagerScopeService = undoManagerScopeService;
            this.solverResults = solverResults;
            // The renderer receives this manager, so it can reach the viewport list and the active
            // editor.
            Renderer = new ViewportsRenderer(this);

            // The view and mode buttons beside the viewports act on the active editor.
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(ViewportCommands.SetView, (s, e) => ActiveEditor?.Editor.ZoomFit3D((viewType)e.Parameter)));
            // Both bindings are registered for the Window class, so the commands reach this
            // manager from any window. e.Parameter must be a viewType or actionType for the casts
            // to succeed.
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(ViewportCommands.SetMode, (s, e) => SetActionMode((actionType)e.Parameter)));
        }

        /// <summary>
        /// Does nothing when there is no active viewport or when the active one is not a model
        /// editor, such as a template editor.
        /// </summary>
        private void SetActionMode(actionType mode)
        {
            if (ActiveEditor != null)
            {
                ActiveEditor.Editor.ActionMode = mode;
            }
        }

        public event EventHandler<ActiveViewportChangedEventArgs>? ActiveViewportChanged;

        public event EventHandler<ActiveViewportChangedEventArgs>? ActiveViewportChanging;

        public event EventHandler<ViewportClosedEventArgs>? ViewportClosed;

        public event EventHandler<ViewportCreatedEventArgs>? ViewportCreated;

        /// <summary>
        /// Raised when a command has been executed in the overlay of the viewport.
        /// </summary>
        public event EventHandler<ViewportOverlayCommandExecutedEventArgs>? ViewportOverlayCommandExecuted;

        /// <summary>
        /// CopySettings applies this scope to a new viewport only when there is no active editor to
        /// copy from.
        /// </summary>
        public IEditorScope? DefaultScope { get; set; }

        /// <summary>
        /// Passed to ViewportHost.CreateEmpty, so it must be set before the first viewport is
        /// created.
        /// </summary>
        public IViewportOverlayFactory OverlayFactory { get; set; }

        /// <summary>
        /// Returns the internal list itself as a read-only view, so callers see later additions and
        /// removals.
        /// </summary>
        public IReadOnlyList<IViewport> Viewports => viewports;

        public IViewportsRenderer Renderer { get; }

        public IUndoManager UndoManager { get; }

        public IProjectContext ProjectContext { get; }

        public ISettingsManager SettingsManager { get; }

        public IEditorContextMenu EditorContextMenu { get; }

        /// <summary>
        /// Gets the docking component.
        /// </summary>
        public RadDocking? Docking
        {
            get => docking;
            // Runs only when a different control is assigned. Removing each handler before adding
            // it keeps a single subscription on a control that was assigned earlier.
            set
            {
                if (docking != value)
                {
                    docking = value;
                    docking.ActivePaneChanged -= DockingActivePaneChanged;
                    docking.ActivePaneChanged += DockingActivePaneChanged;
                    docking.PaneStateChange -= Docking_PaneStateChange;
                    docking.PaneStateChange += Docking_PaneStateChange;
                }
            }
        }

        /// <summary>
        /// Null when nothing is active or when the active viewport is not a model editor.
        /// </summary>
        public IModelEditorViewport? ActiveEditor => ActiveViewport as IModelEditorViewport;

        public IViewport? ActiveViewport
        {
            get => activeViewport;
            // Subscribers to ActiveViewportChanging still see the old value here, because the
            // event is raised before the field is written. Both events carry the same old/new
            // pair.
            private set
            {
                if (activeViewport != value)
                {
                    IViewport oldViewport = activeViewport;

                    OnActiveViewportChanging(new ActiveViewportChangedEventArgs(oldViewport, value));
                    activeViewport = value;
                    // Clears IsActive on every viewport and then marks and focuses the new one.
                    // Null leaves every viewport inactive.
                    ActivateViewport(value);

                    AnyPresenterIsActivated = value != null;
                    // The context menu is always torn down first and then rebuilt only for a model
                    // editor, so a template editor or null leaves it disabled.
                    EditorContextMenu.DisableContextMenu();

                    if (activeViewport is IModelEditorViewport editorViewport)
                    {
                        EditorContextMenu.SetupContextMenu(editorViewport.Editor);
                    }

                    OnActiveViewportChanged(new ActiveViewportChangedEventArgs(oldViewport, value));
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Mirrors whether ActiveViewport is non-null and raises PropertyChanged only on a real
        /// change.
        /// </summary>
        public bool AnyPresenterIsActivated
        {
            get => anyPresenterIsActivated;
            private set
            {
                if (anyPresenterIsActivated != value)
                {
                    anyPresenterIsActivated = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// A lazy filter, evaluated again on each enumeration, so it always reflects the current
        /// list.
        /// </summary>
        internal IEnumerable<IModelEditorViewport> EditorViewports => viewports.OfType<IModelEditorViewport>();

        internal IModelEditorViewport? ActiveEditorViewport => ActiveViewport as IModelEditorViewport;

        /// <summary>
        /// A pane that belongs to no viewport makes ActiveViewport null, which also sets
        /// AnyPresenterIsActivated to false.
        /// </summary>
        public void SetActiveViewport(RadPane pane) => ActiveViewport = GetViewport(pane);

        /// <summary>
        /// Panes that do not belong to a tracked viewport are ignored. Otherwise the viewport is
        /// closed and, if it was active, the next one is activated.
        /// </summary>
        public void CloseViewport(RadPane pane)
        {
            IViewport? viewport = GetViewport(pane);
            if (viewport != null)
            {
                CloseViewport(viewport, true);
            }
        }

        public void InvalidateCurrent()
        {
            ActiveEditor?.Renderer.Invalidate();
        }

        /// <summary>
        /// Adds a new <see cref="IViewport"/> to the docking layout.
        /// </summary>
        public void AddNewViewport()
        {
            try
            {
                // Example: with 5 viewports a sixth is added; with 6 the info dialog is shown and
                // the method returns before anything is created.
                const double MaximalNumberOfViewports = 6;
                if (viewports.Count >= MaximalNumberOfViewports)
                {
                    dialogService.Info(dialogService.ActiveWindow, Strings.StringCannotAddMoreViewports.Dot(true) + Strings.StringTheMaximalNumberOfViewportsIsX.FormatText(MaximalNumberOfViewports).Dot());
                    return;
                }

                var newViewport = (IModelEditorViewport)CreateViewport(ViewportType.ModelEditor);

                // May be null. CopySettings then applies DefaultScope and the first load case
                // instead of copying settings.
                IModelEditorViewport activeEditor = ActiveEditor;

                CopySettings(activeEditor, newViewport);

                if (viewports.Count > 0)
                {
                    // The new pane starts floating at PaneFloatingSize, centred over the window
                    // that contains the docking control.
                    newViewport.Host.Container.InitialPosition = DockState.Floating;
                    DockingHelper.SetFloatingSize(newViewport.Host.Pane, PaneFloatingSize);
                    System.Windows.Window window = Docking.ParentOfType<System.Windows.Window>();
                    DockingHelper.PositionFloatingInCenter(window, newViewport.Host.Pane, PaneFloatingSize);
                }

                AddToDocking(newViewport.Host.Container);
                // Sets the IsActive flags and focus directly instead of going through the
                // ActiveViewport setter, so no activation events are raised here.
                ActivateViewport(newViewport);

                // Deferred so the new editor is redrawn and the view controls are updated only
                // after the docking layout has placed the pane.
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    newViewport.Renderer.RedrawAll();
                    HandleViewportsStateChange(this.Viewports);
                });
            }
            catch (Exception exception)
            {
                // Failures are reported through the error handler and not rethrown, so the command
                // caller never sees an exception.
                errorHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), exception,
                    new OperationSourceInfo(Strings.StringViewports));
            }
        }

        /// <summary>
        /// Creates the single editor view. The layout is cleared.
        /// </summary>
        public void CreateSingleEditorView()
        {
            try
            {
                // Only hides the existing panes. The new model editor is then docked and activated
                // alone.
                CloseAllViewports();

                IViewport newViewport = CreateViewport(ViewportType.ModelEditor);
                AddToDocking(newViewport.Host.Container);
                ActivateViewport(newViewport);
                // Recomputes the view cube, coordinate icon and toolbar visibility for every
                // tracked viewport.
                InvalidateViewControlsVisibility();
            }
            catch (Exception exception)
            {
                errorHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), exception,
                    new OperationSourceInfo(Strings.StringViewports));
            }
        }

        /// <summary>
        /// Creates the double editor view - with two <see cref="IViewport"/>s aligned to the specified <paramref name="orientation"/>.
        /// </summary>
        /// <param name="orientation">The orientation.</param>
        public void CreateDoubleEditorView(Orientation orientation)
        {
            try
            {
                // Keeps at most two viewports, with the active one first, and splits them in the
                // given orientation.
                RearrangeViewports(count: 2, orientation);
            }
            catch (Exception exception)
            {
                errorHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), exception,
                    new OperationSourceInfo(Strings.StringViewports));
            }
        }

        /// <summary>
        /// Creates the quad editor view - with four <see cref="IViewport"/>s aligned horizontaly.
        /// </summary>
        public void CreateQuadEditorView()
        {
            try
            {
                // Four viewports become two rows of two; the vertical parent container stacks the
                // rows.
                RearrangeViewports(count: 4, Orientation.Horizontal);
            }
            catch (Exception exception)
            {
                errorHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), exception,
                    new OperationSourceInfo(Strings.StringViewports));
            }
        }
        
        /// <summary>
        /// Closes all viewports.
        /// </summary>
        public void CloseAllViewports()
        {
            // Walks from the last index down to zero, so indices still to be visited stay valid
            // even if hiding a pane removes its viewport from the list during the loop.
            for (int i = this.Viewports.Count - 1; i >= 0; i--)
            {
                IViewport viewport = this.Viewports[i];
                // The viewports are hidden rather than closed here; nothing is removed from the
                // list by this line itself.
                viewport.Host.Pane.IsHidden = true;
            }
        }


        /// <summary>
        /// Invalidates the visibility of the controls of the editor views such as <see cref="devDept.Eyeshot.ViewCubeIcon"/>.
        /// </summary>
        public void InvalidateViewControlsVisibility()
        {
            HandleViewportsStateChange(this.Viewports);
        }

        /// <summary>
        /// Returns true only when an active model editor has dynamic input enabled and active, not
        /// display-only, and no action mode is running. In that case the input is opened.
        /// </summary>
        public bool TryActivateDynamicInput()
        {
            IModelEditorViewport editorViewport = ActiveEditor;
            if (editorViewport == null)
            {
                return false;
            }

            DynamicInputProvider dynamicInput = editorViewport.Editor.DynamicInput;
            if (dynamicInput.Config.EnabledAndActive && dynamicInput.Config.EnableDisplayOnly == false && editorViewport.Editor.ActionMode == actionType.None)
            {
                dynamicInput.OpenInput();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the body template editor viewport.
        /// </summary>
        public ITemplateEditorViewport CreateTemplateEditorViewport()
        {
            try
            {
                // The template editor replaces the visible layout. It is docked but not activated
                // here, and on failure the error is reported and null is returned.
                CloseAllViewports();

                var newViewport = (ITemplateEditorViewport)CreateViewport(ViewportType.TemplateEditor);
                AddToDocking(newViewport.Host.Container);
                return newViewport;
            }
            catch (Exception exception)
            {
                errorHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), exception,
                    new OperationSourceInfo(Strings.StringViewports));
                return null;
            }
        }

        /// <summary>
        /// Refreshes the viewport titles.
        /// </summary>
        public void RefreshViewportTitles()
        {
            // Viewports without scope settings or without an active scope are skipped. Model
            // editors build their own title, and the others take the scope's title unless it is
            // blank, in which case the old header stays.
            foreach (IViewport viewport in viewports.Where(item => item.ScopeSettings?.ActiveScope != null))
            {
                if (viewport is IModelEditorViewport editorViewport)
                {
                    editorViewport.UpdateTitle();
                }
                else
                {
                    string? newTitle = viewport.ScopeSettings.ActiveScope.CreateTitle(viewport);
                    if (!string.IsNullOrWhiteSpace(newTitle))
                    {
                        viewport.Host.Header = newTitle;
                    }
                }
            }
        }
        
        /// <summary>
        /// Raises the <see cref="ActiveViewportChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="ActiveViewportChangedEventArgs"/></param>
        protected void OnActiveViewportChanged(ActiveViewportChangedEventArgs e)
        {
            // Subscribers are notified first. The view controls are then updated only for the old
            // and new viewports, and only when both exist, so switching from or to null refreshes
            // nothing here.
            ActiveViewportChanged?.Invoke(this, e);

            if (e.NewViewport != null && e.OldViewport != null)
            {
                HandleViewportsStateChange(new[] { e.OldViewport, e.NewViewport });
            }
        }


        /// <summary>
        /// Raises the <see cref="ActiveViewportChanging"/> event.
        /// </summary>
        /// <param name="e">The <see cref="ActiveViewportChangedEventArgs"/></param>
        protected void OnActiveViewportChanging(ActiveViewportChangedEventArgs e) => ActiveViewportChanging?.Invoke(this, e);

        /// <summary>
        /// Raises the <see cref="ViewportClosed"/> event.
        /// </summary>
        /// <param name="e">A <see cref="ViewportClosedEventArgs"/> object with event data.</param>
        protected void OnViewportClosed(ViewportClosedEventArgs e) => ViewportClosed?.Invoke(this, e);
                
        /// <summary>
        ///        Raises the <see cref="ViewportCreated"/> event.
        /// </summary>
        /// <param name="e">The <see cref="ViewportCreatedEventArgs"/>.</param>
        protected void OnViewportCreated(ViewportCreatedEventArgs e) => ViewportCreated?.Invoke(this, e);


        /// <summary>
        ///      Raises the <see cref="ViewportOverlayCommandExecuted"/> event.
        /// </summary>
        /// <param name="e">A <see cref="ViewportOverlayCommandExecutedEventArgs"/> object with event data.</param>
        protected void OnViewportOverlayCommandExecuted(ViewportOverlayCommandExecutedEventArgs e) => ViewportOverlayCommandExecuted?.Invoke(this, e);


        /// <summary>
        /// Any docking state change, such as a pane being floated or docked, empties every editor's
        /// texture cache and also invalidates each editor.
        /// </summary>
        void Docking_PaneStateChange(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            ClearTextureCache(true);
        }

        /// <summary>
        /// Maps the overlay that raised the command back to its model editor. Overlays of template
        /// editors do not raise the public event.
        /// </summary>
        void OverlayCommandExecuted(object sender, EventArgs e)
        {
            var modelEditor = EditorViewports.FirstOrDefault(item => item.Host.Overlay == sender);
            if (modelEditor != null)
            {
                OnViewportOverlayCommandExecuted(new ViewportOverlayCommandExecutedEventArgs(modelEditor));
            }
        }

        /// <summary>
        /// Handles the ActivePaneChanged event of the Docking control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ActivePangeChangedEventArgs"/> instance containing the event data.</param>
        void DockingActivePaneChanged(object sender, Telerik.Windows.Controls.Docking.ActivePangeChangedEventArgs e)
        {
            // A null new pane leaves the current activation unchanged.
            if (e.NewPane == null)
            {
                return;
            }
            IViewport viewport = GetViewport(e.NewPane);
            // For a floating pane, the editor is flagged to ignore its next mouse-down, and the
            // time is stored in UTC alongside the flag.
            if (viewport is IModelEditorViewport modelEditorViewport && e.NewPane.IsFloating)
            {
                modelEditorViewport.Editor.IgnoreNextMouseDown = true;
                modelEditorViewport.Editor.IgnoreNextMouseDownTimestamp = DateTime.UtcNow;
            }
            // Clicking an already active pane does not re-raise the activation events; it only
            // refocuses and refreshes the viewport.
            if (viewport != ActiveViewport)
            {
                SetActiveViewport(e.NewPane);
            }
            else
            {
                FocusAndRefreshViewport(viewport);
            }
        }

        /// <summary>
        /// Copies the settings from <paramref name="sourceViewport"/> and applies them to <paramref name="targetViewport"/>.
        /// </summary>
        /// <param name="sourceViewport">The source viewport.</param>
        /// <param name="targetViewport">The target viewport.</param>
        void CopySettings(IEditorViewportCore sourceViewport, IEditorViewportCore targetViewport)
        {
            // With both viewports present, the scope, render, viewport, contour and host options
            // are copied. The extrude flag takes the source's current Extrude value, while the
            // mesh and contour flags copy the source's own "was enabled" flags.
            if (sourceViewport != null && targetViewport != null)
            {
                targetViewport.ScopeSettings.CopyFrom(sourceViewport.ScopeSettings);
                targetViewport.EditorContext.RenderOptions.CopyFrom(sourceViewport.EditorContext.RenderOptions);
                targetViewport.EditorContext.RenderOptions.WasExtrudePreviouslyEnabled = sourceViewport.EditorContext.RenderOptions.Extrude;
                targetViewport.EditorContext.RenderOptions.WasMeshPreviousleEnabled = sourceViewport.EditorContext.RenderOptions.WasMeshPreviousleEnabled;
                targetViewport.EditorContext.RenderOptions.WasContoursPreviouslyEnabled = sourceViewport.EditorContext.RenderOptions.WasContoursPreviouslyEnabled;
                targetViewport.EditorContext.ViewportOptions.CopyFrom(sourceViewport.EditorContext.ViewportOptions);
                targetViewport.EditorContext.Contours.CopyFrom(sourceViewport.EditorContext.Contours);
                targetViewport.Host.CopyOptions(sourceViewport.Host);
            }
            else if (targetViewport != null)
            {
                // Without a source, the new viewport gets DefaultScope, and its point-load colour
                // filter gets the first load case, or null when the model has no load case
                // definitions.
                targetViewport.ScopeSettings.ActiveScope = DefaultScope;
                targetViewport.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter = ProjectContext.Model.LoadCaseDefinitions.FirstOrDefault()?.Case;
            }

            // The header is set from the scope title only when a scope ended up active; otherwise
            // the placeholder header from CreateViewport stays.
            if (targetViewport?.ScopeSettings?.ActiveScope != null)
            {
                targetViewport.Host.Header = targetViewport.ScopeSettings.ActiveScope.CreateTitle(targetViewport);
            }
        }


        /// <summary>
        /// Closes the specified <paramref name="viewport"/>.
        /// </summary>
        /// <param name="activateNext">Automatically activates the next <see cref="ActiveViewport"/> if the specified viewport is the currently active one.</param>
        /// <param name="viewport">The viewport to close.</param>
        void CloseViewport(IViewport? viewport, bool activateNext = true)
        {
            if (viewport == null)
            {
                return;
            }

            // Exceptions from the viewport's own closing logic and from detaching it from the
            // layout are ignored, so the list removal and the event below still happen.
            Ignore.Exception(viewport.HandleClosing);

            Ignore.Exception(() => RemoveFromLayout(viewport));
            viewports.Remove(viewport);

            if (viewport.Host?.Overlay != null)
            {
                // Unsubscribing here is the counterpart of the subscription in CreateViewport.
                viewport.Host.Overlay.CommandExecuted -= OverlayCommandExecuted;
            }

            OnViewportClosed(new ViewportClosedEventArgs(viewport));

            // Reassigns through the setter only when the closed viewport was the active one.
            // Example: closing the active one of three makes the first remaining viewport active;
            // closing the last one sets ActiveViewport to null.
            if (ActiveViewport != null && !viewports.Contains(ActiveViewport) && activateNext)
            {
                ActiveViewport = viewports.FirstOrDefault();
            }

            // The texture cache of each remaining editor is emptied after the layout change.
            ClearTextureCache();

            if (viewport is IModelEditorViewport viewportCore)
            {
                // The editor's message filter is removed last, after every other step of closing
                // has run.
                viewportCore.Editor?.RemoveMessageFilter();
            }
        }

        /// <summary>
        /// Applies the default viewport options.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="viewport">The viewport.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">type</exception>
        void ApplyDefaultViewportOptions(ViewportType type, IViewport viewport)
        {
            // Model editors keep the pane defaults, while a template editor pane cannot be closed,
            // floated or pinned by the user and has no context menu. Any other type throws
            // ArgumentOutOfRangeException.
            switch (type)
            {
                case ViewportType.ModelEditor:
                    // nothing to do
                    break;
                case ViewportType.TemplateEditor:
                    viewport.Host.Pane.CanUserClose = false;
                    viewport.Host.Pane.CanFloat = false;
                    viewport.Host.Pane.CanUserPin = false;
                    viewport.Host.Pane.ContextMenuTemplate = null;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Creates new viewport of the specified type.
        /// </summary>
        /// <param name="type">The type of the viewport.</param>
        /// <param name="attachTo">The <see cref="ViewportHost"/> to attach the new viewport to.</param>
        IViewport CreateViewport(ViewportType type, ViewportHost? attachTo = null)
        {
            var group = new CustomRadPaneGroup();
            // An existing host's container is reused when attachTo is given. Otherwise each
            // viewport gets its own split container and pane group.
            var container = attachTo?.Container ?? new RadSplitContainer();
            var host = ViewportHost.CreateEmpty(OverlayFactory, Strings.StringSection);

            host.InitializeParents(container, group, Orientation.Horizontal);

            IViewport viewport = CreateViewportFactory(type);
            viewport.Host = host;
            // The viewport is tracked before its view is shown and before the overlay is wired.
            viewports.Add(viewport);

            host.Show(viewport.View);
            host.Overlay.CommandExecuted += OverlayCommandExecuted;
            // A placeholder header that CopySettings or RefreshViewportTitles later replaces with
            // the scope title.
            host.Header = Strings.StringSection.Space();

            ApplyDefaultViewportOptions(type, viewport);
            // ViewportCreated is raised only after the host, overlay and default options are all
            // in place.
            OnViewportCreated(new ViewportCreatedEventArgs(viewport));

            return viewport;
        }


        /// <summary>
        /// Gets the viewport contained in the specified <paramref name="pane"/>.
        /// </summary>
        /// <param name="pane">The pane.</param>
        IViewport? GetViewport(RadPane pane)
        {
            // Compares panes with object.Equals and returns null when no tracked viewport hosts
            // the pane.
            return viewports.FirstOrDefault(item => Equals(item.Host.Pane, pane));
        }


        /// <summary>
        /// Adds the specified element to the docking if no such element is already hosted.
        /// </summary>
        /// <param name="item">The item.</param>
        void AddToDocking(object item)
        {
            // Guards against adding the same container twice, for example when a container that
            // was attached earlier is added again.
            if (!Docking.Items.Contains(item))
            {
                Docking.Items.Add(item);
            }
        }

        /// <summary>
        /// Redraws the all items when all viewport containers has been made visible.
        /// </summary>
        void RedrawAfterViewCreation(IList<IViewport>? viewportsToRefresh = null)
        {
            // A null argument means all tracked viewports. Only model editors in the Regular
            // display mode are redrawn, after the layout pass.
            viewportsToRefresh = viewportsToRefresh ?? viewports;
            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                foreach (IModelEditorViewport viewport in viewportsToRefresh.OfType<IModelEditorViewport>())
                {
                    if (viewport.Host.DiplayMode == ViewportDisplayMode.Regular)
                    {
                        viewport.Renderer.RedrawAll();
                    }
                }
            });
        }

        /// <summary>
        /// Focuses the and refreshes viewport.
        /// </summary>
        /// <param name="viewport">The viewport.</param>
        void FocusAndRefreshViewport(IViewport? viewport)
        {
            // True only when both the docking control's active pane and this viewport's pane are
            // floating. In that case keyboard focus is not forced onto the editor.
            var floatingPanes = Docking.ActivePane?.IsFloating == true && viewport?.Host.Pane.IsFloating == true;
            if (viewport is IEditorViewportCore editorViewport)
            {
                if (!floatingPanes)
                {
                    editorViewport.Editor.SetFocus();
                }

                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    MatsEditor editor = editorViewport.Editor;
                    actionType currentAction = editor.ActionMode;
                    if (currentAction != actionType.None)
                    {
                        editor.ActionMode = actionType.None;
                        editor.ActionMode = currentAction;
                    }
                    if (!floatingPanes)
                    {
                        // Focus is set once right away and once more after the layout pass, both
                        // skipped for floating panes.
                        editor.SetFocusExt();
                    }
                });
            }
        }

        /// <summary>
        /// Activates the viewport.
        /// </summary>
        /// <param name="viewport">The viewport.</param>
        void ActivateViewport(IViewport viewport)
        {
            // Clears every flag first, so at most one viewport is marked active afterwards.
            foreach (IViewport item in viewports)
            {
                item.IsActive = false;
            }

            if (viewport != null)
            {
                viewport.IsActive = true;
                // Marks the docking pane active as well as the viewport itself.
                viewport.Host.Pane.IsActive = true;
            }

            FocusAndRefreshViewport(viewport);
        }

        /// <summary>
        /// Rearranges the viewports to the specified layout.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <param name="childOrientation">The child orientation.</param>
        void RearrangeViewports(int count, Orientation childOrientation)
        {
            IViewport lastActiveViewport = ActiveViewport;

            // Active viewports sort first, so trimming from the end closes inactive ones. Example:
            // three viewports with the second active and count 2 close the one that is last in
            // this order.
            var existingContainers = viewports.OrderByDescending(item => item.IsActive).ToList();
            while (existingContainers.Count > count)
            {
                IViewport last = existingContainers.Last();
                // CloseViewport also removes the viewport from the main list, so both lists shrink
                // together.
                CloseViewport(last);
                existingContainers.Remove(last);
            }

            var newlyCreatedViewports = new List<IViewport>();
            // Example: two existing viewports and count 4 create two new ones, each copying the
            // active editor's settings.
            while (viewports.Count < count)
            {
                IViewport newViewport = CreateViewport(ViewportType.ModelEditor);
                CopySettings(ActiveEditor, newViewport as IModelEditorViewport);
                newlyCreatedViewports.Add(newViewport);
            }

            // Every viewport is detached before the new split containers are built, so none keeps
            // its old parents.
            foreach (IViewport viewport in viewports)
            {
                RemoveFromLayout(viewport);
            }

            var containers = new List<RadSplitContainer>();
            // Builds count / 2 rows of two. For count 4, row 0 takes viewports 0 and 1 and row 1
            // takes 2 and 3, in list order rather than the active-first order used above.
            for (int i = 0; i < count / 2; i++)
            {
                var container = new RadSplitContainer();
                containers.Add(container);

                for (int j = 0; j < 2; j++)
                {
                    int index = i * 2 + j;
                    IViewport viewport = viewports[index];

                    viewport.Host.InitializeParents(container, new CustomRadPaneGroup(), childOrientation);
                }
            }

            var parentContainer = new RadSplitContainer { Orientation = Orientation.Vertical };
            containers.ForEach(item => parentContainer.Items.Add(item));

            AddToDocking(parentContainer);

            // Only the new viewports are redrawn here; the existing ones are refreshed by the
            // texture cache clearing and state update queued below.
            RedrawAfterViewCreation(newlyCreatedViewports);

            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                // Falls back to the first viewport if the previously active one was closed during
                // trimming.
                IViewport viewportToActivate = viewports.Contains(lastActiveViewport) ? lastActiveViewport : viewports.FirstOrDefault();

                // trick for ensuring that all viewports are rendered correctly
                ClearTextureCache();
                // Reactivates when the target differs from ActiveViewport, or when the current one
                // lost its IsActive flag or pane activation while it was detached and reattached.
                if ((viewportToActivate != null && viewportToActivate != ActiveViewport) || (ActiveViewport != null && (!ActiveViewport.IsActive || !ActiveViewport.Host.Pane.IsActive)))
                {
                    ActivateViewport(viewportToActivate);
                }

                // After activation, the view cube and toolbar are updated so that only the active
                // viewport shows them.
                HandleViewportsStateChange(viewports);

            });
        }

        /// <summary>
        /// Clears the texture cache.
        /// </summary>
        void ClearTextureCache(bool invalidate = false)
        {
            // Only model editors have a texture cache here. The invalidate flag also asks each of
            // them to repaint.
            foreach (IModelEditorViewport editorViewport in EditorViewports)
            {
                editorViewport.Editor.EmptyTextureCache();
                if (invalidate)
                {
                    editorViewport.Editor.Invalidate();
                }
            }
        }

        /// <summary>
        /// Removes all the containers associated with the specified <see cref="IViewport"/> item from the layout.
        /// </summary>
        /// <param name="viewport">The viewport.</param>
        void RemoveFromLayout(IViewport viewport)
        {
            // Walks upward from the pane. At each level it takes the nearest RadPaneGroup, or
            // failing that the nearest RadSplitContainer, removes the current element from it, and
            // then continues from that ancestor until none is left.
            ViewportHost host = viewport.Host;
            FrameworkElement free = host.Pane;
            RadPaneGroup? paneGroup = free.ParentOfType<RadPaneGroup>();
            RadSplitContainer? radSplitContainer = (paneGroup != null ? null : free.ParentOfType<RadSplitContainer>());

            host.Pane.RemoveFromParent();
            while (paneGroup != null || radSplitContainer != null)
            {
                if (paneGroup != null)
                {
                    paneGroup.Items.Remove(free);
                    free = paneGroup;
                }

                if (radSplitContainer != null)
                {
                    radSplitContainer.Items.Remove(free);
                    free = radSplitContainer;
                }

                paneGroup = free.ParentOfType<RadPaneGroup>();
                radSplitContainer = (paneGroup != null ? null : free.ParentOfType<RadSplitContainer>());
            }

            // The host's own group and container are cleaned up next: an emptied group is removed
            // from its container, and an emptied container from the docking control.
            host.PaneGroup.Items.Remove(host.Pane);
            if (host.PaneGroup.Items.Count <= 0)
            {
                host.Container.Items.Remove(host.PaneGroup);
            }

            if (host.Container.Items.Count <= 0)
            {
                Docking.Items.Remove(host.Container);
            }
        }

        /// <summary>
        /// Template editors get the undo scope and solver services; model editors get the project,
        /// undo, snapping, rendering and analytical services. Unknown types throw.
        /// </summary>
        IViewport CreateViewportFactory(ViewportType type)
        {
            switch (type)
            {
                case ViewportType.TemplateEditor:
                    return new TemplateEditorViewport(SettingsManager, undoManagerScopeService, solverResults);
                case ViewportType.ModelEditor:
                    return new ModelEditorViewport(SettingsManager, ProjectContext, UndoManager, snappingProviderCache,
                        modelRenderingContext, analyticalModelCalculator, solverResults);

                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// The view cube is shown only on an active viewport when the setting allows it, the
        /// coordinate icon follows the setting on every viewport, and the toolbar is visible only
        /// on the active one.
        /// </summary>
        void HandleViewportsStateChange(IEnumerable<IViewport> items)
        {
            ViewControlsSettings viewControlsSettings = this.SettingsManager.ViewControlsSettings;
            foreach (IViewport viewport in items)
            {
                if (viewport is IEditorViewportCore editorViewport)
                {
                    bool viewCubeVisible = viewport.IsActive && viewControlsSettings.IsViewCubeVisible;
                    bool coordinateSystemIconVisible = viewControlsSettings.IsCoordinateSignVisible;
                    bool refresh = false;

                    CoordinateSystemIcon coordinateSystemIcon = editorViewport.Editor.ActiveViewport?.CoordinateSystemIcon;
                    // Each control is changed only when its state differs, and failures are
                    // ignored. Only toolbar failures are passed to the logger.
                    if (coordinateSystemIcon != null && coordinateSystemIcon.Visible != coordinateSystemIconVisible)
                    {
                        refresh = true;
                        Ignore.Exception(() => coordinateSystemIcon.Visible = coordinateSystemIconVisible);
                    }

                    ViewCubeIcon viewCubeIcon = editorViewport.Editor.DefaultViewport.ViewCubeIcon;
                    if (viewCubeIcon != null && viewCubeIcon.Visible != viewCubeVisible)
                    {
                        refresh = true;
                        Ignore.Exception(() => viewCubeIcon.Visible = viewCubeVisible);
                    }

                    ToolBar toolBar = editorViewport.Editor?.DefaultViewport?.ToolBar;
                    if (toolBar != null && toolBar.Visible != viewport.IsActive)
                    {
                        refresh = true;
                        Ignore.Exception<Exception>(() => toolBar.Visible = viewport.IsActive, logger);
                    }

                    // The user interface elements are rebuilt and the editor repainted only if a
                    // control changed. The cursor is invalidated on every pass.
                    if (refresh)
                    {
                        Ignore.Exception(() => editorViewport.Editor.CompileUserInterfaceElements());
                        Ignore.Exception(() => editorViewport.Editor.Invalidate());
                    }

                    Ignore.Exception(() => editorViewport.Editor.InvalidateCursor());
                }
            }
        }
    }
}
