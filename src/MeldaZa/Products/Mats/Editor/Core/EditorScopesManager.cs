namespace MeldaZa.Products.Mats.Editor.Core
{
    using System;
    using System.Collections.Generic;

    using API;

    using CoreAssets.GUI.DesktopControls.Basic;
    using CoreAssets.GUI.DesktopControls.Data;
    using CoreAssets.Logger;

    using ModelDisplay;

    using Viewports;

    using Viewports.API;


    /// <summary>
    /// The editor scopes manager. Centralizes all scopes.
    /// </summary>
    internal sealed class EditorScopesManager : NotifyPropertyChangedObjectBase, IEditorScopesManager
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// The viewports that have already been activated.
        /// </summary>
        private readonly HashSet<IViewport> alreadyActivatedViewports = new HashSet<IViewport>();

        /// <summary>
        /// The viewports. 
        /// </summary>
        private readonly IViewportsManager viewports;

        /// <summary>
        /// The editor context menu
        /// </summary>
        private readonly IEditorContextMenu editorContextMenu;

        /// <summary>
        /// The GUI controller.
        /// </summary>
        private readonly Mats.Core.API.IApplicationGuiController guiController;

        /// <summary>
        /// The active scope. This is null when no scope is active.
        /// </summary>
        private IEditorScope activeScope;

        /// <summary>
        /// The is any scope active
        /// </summary>
        private bool isAnyScopeActive;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorScopesManager"/> class.
        /// </summary>
        /// <param name="grid">The grid scope.</param>
        /// <param name="slabs">The slabs scope.</param>
        /// <param name="columns">The columns scope.</param>
        /// <param name="loads">The loads scope.</param>
        /// <param name="modelDisplay">The display scope.</param>
        /// <param name="viewports">The viewports.</param>
        /// <param name="messageBus">The message bus.</param>
        /// <param name="logger">The logger</param>
        /// <param name="piles">The piles scope</param>
        /// <param name="contours">The contours scope</param>
        /// <param name="execute">The execution scope</param>
        /// <param name="nodes">The nodes scope</param>
        /// <param name="restraints">The restraints scope</param>
        /// <param name="editorContextMenu">The editor context menu</param>
        /// <param name="selectScope">The select scope.</param>
        /// <param name="templates">The templates scope.</param>
        /// <param name="projectScope">The project scope.</param>
        /// <param name="guiController">The GUI controller.</param>
        /// <exception cref="ArgumentNullException">Some of the arguments are null.</exception>
        public EditorScopesManager(
            ILogger logger,
            IGridEditorScope grid,
            ISlabsEditorScope slabs,
            IColumnsEditorScope columns,
            ILoadsEditorScope loads,
            IModelDisplayEditorScope modelDisplay,
            IViewportsManager viewports,
            Mats.Core.API.IMessageBus messageBus,
            IPilesEditorScope piles,
            IContoursEditorScope contours,
            IExecuteEditorScope execute,
            INodesEditorScope nodes,
            IRestraintsEditorScope restraints,
            IProjectEditorScope projectScope,
            IEditorContextMenu editorContextMenu,
            Select.ISelectEditorScope selectScope,
            Templates.ITemplatesEditorScope templates,
            Mats.Core.API.IApplicationGuiController guiController)
        {
            // The message bus is used only to subscribe to events, so it is checked but not
            // stored.
            if (messageBus == null)
            {
                throw new ArgumentNullException(nameof(messageBus));
            }

            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.viewports = viewports ?? throw new ArgumentNullException(nameof(viewports));
            this.editorContextMenu = editorContextMenu ?? throw new ArgumentNullException(nameof(editorContextMenu));
            this.guiController = guiController ?? throw new ArgumentNullException(nameof(guiController));

            this.Grid = grid ?? throw new ArgumentNullException(nameof(grid));
            this.Slabs = slabs ?? throw new ArgumentNullException(nameof(slabs));
            this.Columns = columns ?? throw new ArgumentNullException(nameof(columns));
            this.Loads = loads ?? throw new ArgumentNullException(nameof(loads));
            this.ModelDisplay = modelDisplay ?? throw new ArgumentNullException(nameof(modelDisplay));
            this.Piles = piles ?? throw new ArgumentNullException(nameof(piles));
            this.Contours = contours ?? throw new ArgumentNullException(nameof(contours));
            this.Execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.Nodes = nodes ?? throw new ArgumentNullException(nameof(nodes));
            this.Restraints = restraints ?? throw new ArgumentNullException(nameof(restraints));
            this.ProjectScope = projectScope ?? throw new ArgumentNullException(nameof(projectScope));
            this.SelectScope = selectScope ?? throw new ArgumentNullException(nameof(selectScope));
            this.Templates = templates ?? throw new ArgumentNullException(nameof(templates));

            // Scope switching will affect the selected viewport as well.
            this.viewports.ActiveViewportChanged += this.ViewportsActiveViewportChanged;
            // Changing fires before Changed, so the old scope is deactivated before the new
            // viewport's scope is activated.
            this.viewports.ActiveViewportChanging += this.ViewportsActiveViewportChanging;
            this.viewports.ViewportClosed += this.ViewportsViewportClosed;

            // Other events are more indirect e.g. Enabling selection mode from a button or Esc key.
            messageBus.EnableSelectionModeRequested += this.MessageBusEnableSelectionModeRequested;
            messageBus.ActivateScopeRequested += this.MessageBus_ActivateScopeRequested;
            // A viewport with no scope falls back to the display scope.
            this.viewports.DefaultScope = this.ModelDisplay;
        }

        /// <summary>
        /// Gets the grids editor scope.
        /// </summary>
        /// <value>
        /// The grid.
        /// </value>
        public IGridEditorScope Grid { get; }

        /// <summary>
        /// Gets the slabs editor scope.
        /// </summary>
        /// <value>
        /// The slabs.
        /// </value>
        public ISlabsEditorScope Slabs { get; }

        /// <summary>
        /// Gets the columns editor scope.
        /// </summary>
        /// <value>
        /// The columns.
        /// </value>
        public IColumnsEditorScope Columns { get; }

        /// <summary>
        /// Gets the loads editor scope.
        /// </summary>
        /// <value>
        /// The loads.
        /// </value>
        public ILoadsEditorScope Loads { get; }

        /// <summary>
        /// Gets the display editor scope.
        /// </summary>
        /// <value>
        /// The display.
        /// </value>
        public IModelDisplayEditorScope ModelDisplay { get; }

        /// <summary>
        /// Gets the piles editor scope
        /// </summary>
        public IPilesEditorScope Piles { get; }

        /// <summary>
        /// Gets the contours editor scope
        /// </summary>
        public IContoursEditorScope Contours { get; }

        /// <summary>
        /// Gets the execution editor scope
        /// </summary>
        public IExecuteEditorScope Execute { get; }

        /// <summary>
        /// Gets the nodes editor scope
        /// </summary>
        public INodesEditorScope Nodes { get; }

        /// <summary>
        /// Gets the restraints editor scope
        /// </summary>
        public IRestraintsEditorScope Restraints { get; }

        /// <summary>
        /// Gets the project scope
        /// </summary>
        public IProjectEditorScope ProjectScope { get; }

        /// <summary>
        /// Gets the select scope
        /// </summary>
        public Select.ISelectEditorScope SelectScope { get; }

        /// <summary>
        /// Gets the templates scope
        /// </summary>
        public Templates.ITemplatesEditorScope Templates { get; }

        /// <summary>
        /// Gets or sets the active scope.
        /// </summary>
        /// <value>The active scope.</value>
        public IEditorScope ActiveScope
        {
            get
            {
                return this.activeScope;
            }

            set
            {
                if (this.activeScope != value)
                {
                    this.activeScope = value;
                    // The context menu is rebuilt for every change, including a change to null,
                    // which gives the non-select menu.
                    this.editorContextMenu.SetupSelectScopeMenu(value is Select.ISelectEditorScope);
                    this.RaisePropertyChanged(nameof(this.ActiveScope));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is any scope active.
        /// </summary>
        /// <value><c>true</c> if this instance is any scope active; otherwise, <c>false</c>.</value>
        public bool IsAnyScopeActive
        {
            get
            {
                return this.isAnyScopeActive;
            }

            set
            {
                if (this.isAnyScopeActive != value)
                {
                    this.isAnyScopeActive = value;
                    this.RaisePropertyChanged(nameof(this.IsAnyScopeActive));
                }
            }
        }

        /// <summary>
        /// Gets or sets the scope to activate at first run.
        /// </summary>
        /// <value>The scope to activate at first run.</value>
        public IEditorScope ScopeToActivateAtFirstRun { get; set; }

        /// <summary>
        /// Determines whether [can deactivate scope].
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <returns>
        ///   <c>true</c> if the scope is null or can be deactivated; otherwise, <c>false</c>.
        /// </returns>
        public bool CanDeactivateScope(IEditorScope scope)
        {
            if (scope == null)
            {
                return true;
            }

            return scope.CanDeactivate();
        }

        /// <summary>
        /// Determines whether [can activate scope].
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <returns>
        ///   <c>true</c> if the scope can be activated; otherwise, <c>false</c>.
        /// </returns>
        public bool CanActivateScope(IEditorScope scope)
        {
            // Null cannot be activated, whereas CanDeactivateScope treats null as deactivatable.
            if (scope == null)
            {
                return false;
            }

            return scope.CanActivate();
        }

        /// <summary>
        /// Activates the scope.
        /// When current scope and new scope are the same, nothing really happens.
        /// </summary>
        /// <param name="scope">The scope.</param>
        public void ActivateScope(IEditorScope scope)
        {
            this.ActivateScope(scope, false);
        }

        /// <summary>
        /// Deactivates the passed scope and clears the active scope if the passed scope is the active one.
        /// </summary>
        /// <param name="scope">The scope.</param>
        public void DeactivateScope(IEditorScope scope)
        {
            // A scope that fails to deactivate is only logged. The active scope is still cleared,
            // so a switch is never blocked by a failing Deactivate.
            try
            {
                if (scope != null)
                {
                    scope.Deactivate();
                }
            }
            catch (Exception ex)
            {
                this.logger.Log(LoggingLevel.Warning, () => "Could not deactivate scope.", ex);
            }

            // A non-active scope can be deactivated without touching the active-scope state.
            if (scope == this.ActiveScope)
            {
                this.ActiveScope = null;
                this.IsAnyScopeActive = false;
            }
        }

        /// <summary>
        /// Resets the expanders in all scopes.
        /// </summary>
        public void ResetExpandersInAllScopes()
        {
            // Select and Templates are left out, so their expanders keep their state.
            this.Columns.ResetExpanders();
            this.Contours.ResetExpanders();
            this.Execute.ResetExpanders();
            this.Grid.ResetExpanders();
            this.Loads.ResetExpanders();
            this.ModelDisplay.ResetExpanders();
            this.Nodes.ResetExpanders();
            this.Piles.ResetExpanders();
            this.ProjectScope.ResetExpanders();
            this.Restraints.ResetExpanders();
            this.Slabs.ResetExpanders();
        }

        /// <summary>
        /// Handles the ActivateScopeRequested event of the MessageBus control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Mats.Core.API.ActivateScopeEventArgs" /> instance containing the event data.</param>
        private void MessageBus_ActivateScopeRequested(object sender, Mats.Core.API.ActivateScopeEventArgs e)
        {
            // Scope types with no matching scope return null and the request is ignored.
            IEditorScope scope = this.GetScope(e.Scope);
            if (scope != null)
            {
                this.ActivateScope(scope);
            }
        }

        /// <summary>
        /// Handles the event that selection mode is enabled.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MessageBusEnableSelectionModeRequested(object sender, EventArgs e)
        {
            this.ActivateScope(this.SelectScope);
        }

        /// <summary>
        /// Handles the active viewport changing by deactivating the active scope.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ActiveViewportChangedEventArgs"/> instance containing the event data.</param>
        private void ViewportsActiveViewportChanging(object sender, ActiveViewportChangedEventArgs e)
        {
            this.DeactivateScope(this.ActiveScope);
        }

        /// <summary>
        /// Handles changing the active viewport
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ActiveViewportChangedEventArgs" /> instance containing the event data.</param>
        private void ViewportsActiveViewportChanged(object sender, ActiveViewportChangedEventArgs e)
        {
            // NewViewport can be null, for example when the last viewport closes; scopeSettings is
            // then null and no scope is activated.
            ScopeSettings scopeSettings = e.NewViewport?.ScopeSettings;

            // When a scope will be activated, it will set the scope for the viewport as well.
            // That is why, the new active viewport is assigned to the the corresponging active scope to make a correct action.
            // If there is no active scope, assign the display scope because there is no scenario in which a viewport has no scope.
            if (scopeSettings != null && scopeSettings.ActiveScope == null)
            {
                scopeSettings.ActiveScope = this.ModelDisplay;
            }

            // Only model editor viewports are checked for a render context, so other viewport
            // types are always handled at once.
            bool viewportContextIsNotInitialized = false;
            if (e.NewViewport is IModelEditorViewport editorViewport)
            {
                viewportContextIsNotInitialized = editorViewport.Editor.renderContext == null;
            }

            // Without a render context the viewport cannot yet apply render options, so activation
            // is posted to the application thread to run after it has been set up.
            if (viewportContextIsNotInitialized)
            {
                LayoutHelper.BeginInvokeOnApplicationThread(() => this.ActivateScopeForNewlyActiveViewport(scopeSettings));
            }
            else
            {
                this.ActivateScopeForNewlyActiveViewport(scopeSettings);
            }
        }

        /// <summary>
        /// Viewports the viewport closed.
        /// Handle the view port closed by removing the viewport from the already activated view port, if it is.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ViewportClosedEventArgs" /> instance containing the event data.</param>
        private void ViewportsViewportClosed(object sender, ViewportClosedEventArgs e)
        {
            // Removing a viewport that was never activated has no effect.
            this.alreadyActivatedViewports.Remove(e.Viewport);
        }

        /// <summary>
        /// Activates the scope for the just activated viewport.
        /// </summary>
        /// <param name="scopeSettings">The viewport's scope settings</param>
        private void ActivateScopeForNewlyActiveViewport(ScopeSettings scopeSettings)
        {
            if (scopeSettings?.ActiveScope != null)
            {
                // Keep track of already activated viewports.
                this.alreadyActivatedViewports.Add(this.viewports.ActiveViewport);
                // Activation is forced so the viewport's stored scope is applied even when it
                // matches the scope that was active before.
                this.ActivateScope(
                    scopeSettings.ActiveScope,
                    true);
            }
        }

        /// <summary>
        /// Gets the scope.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The <see cref="API.IEditorScope"/> matching the type.</returns>
        private IEditorScope GetScope(ViewModels.DisplayOptions.ScopeType type)
        {
            switch (type)
            {
                case ViewModels.DisplayOptions.ScopeType.Grids:
                    return this.Grid;
                case ViewModels.DisplayOptions.ScopeType.Piles:
                    return this.Piles;
                case ViewModels.DisplayOptions.ScopeType.Columns:
                    return this.Columns;
                case ViewModels.DisplayOptions.ScopeType.Nodes:
                    return this.Nodes;
                case ViewModels.DisplayOptions.ScopeType.Slabs:
                    return this.Slabs;
                // Point loads and area loads share one loads scope.
                case ViewModels.DisplayOptions.ScopeType.PointLoads:
                case ViewModels.DisplayOptions.ScopeType.AreaLoads:
                    return this.Loads;
                case ViewModels.DisplayOptions.ScopeType.Restraints:
                    return this.Restraints;
                case ViewModels.DisplayOptions.ScopeType.Execute:
                    return this.Execute;
                case ViewModels.DisplayOptions.ScopeType.Contours:
                    return this.Contours;
                case ViewModels.DisplayOptions.ScopeType.ModelDisplay:
                    return this.ModelDisplay;
                default:
                    // When nothing is active
                    return null;
            }
        }

        /// <summary>
        /// Activates the scope.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="force">If <c>true</c> then force the activation of the passed <paramref name="scope"/>.</param>
        /// <exception cref="ArgumentNullException">Scope is null.</exception>
        private void ActivateScope(IEditorScope scope, bool force)
        {
            // The scope may not be null.
            if (scope == null)
            {
                // The public overload passes null straight through to here, so a null scope
                // throws.
                throw new ArgumentNullException(nameof(scope));
            }

            // When forcing, we always activate whatever is passed.
            // When forced, we don't pay attention to whether it is the currently active scope or not.
            // Otherwise, if it is already active, nothing really happens.
            if (!force && scope == this.ActiveScope)
            {
                if (this.ActiveScope == this.Grid ||
                    this.ActiveScope == this.Slabs ||
                    this.ActiveScope == this.Columns ||
                    this.ActiveScope == this.Piles ||
                    this.ActiveScope == this.Restraints ||
                    this.ActiveScope == this.Loads ||
                    this.ActiveScope == this.Nodes)
                {
                    this.viewports.ActiveEditor?.Editor.ResetActionMode();
                }

                this.IsAnyScopeActive = true;
                return;
            }

            // If a new scope is passed, store it in the settings of the active viewport and refresh its title.
            if (this.viewports.ActiveViewport != null)
            {
                // Only reset options if current scope affects the display.s
                if (scope.AffectsCurrentDisplay)
                {
                    this.viewports.ActiveEditor?.EditorContext.ViewportOptions.Reset(false);
                }

                this.viewports.ActiveViewport.ScopeSettings.ActiveScope = scope;

                // Refresh title.
                this.RefreshViewportTitle(
                    scope, this.viewports.ActiveViewport);
            }

            // The scope was changed, so actually deactivate the old one.
            this.DeactivateScope(this.ActiveScope);

            // The render options must be adjusted before Activate so the new scope starts with the
            // right mesh, contour and extrusion state.
            this.HandleScopeSpecialOptions(
                scope,
                out bool extrudeChanged,
                out bool meshChanged,
                out bool contoursCanged);

            // Activate the passed scope.
            scope.Activate();

            // A full redraw is needed only when a display option was visible before the switch.
            // When nothing changed, the redraw is skipped.
            if (extrudeChanged || meshChanged || contoursCanged)
            {
                this.viewports.ActiveEditor?.Renderer.RedrawAll(true, false);
            }

            this.ClearStatusBar(scope);

            // Set the new active scope.
            this.ActiveScope = scope;
            this.IsAnyScopeActive = true;
        }

        /// <summary>
        /// Clears the status bar.
        /// </summary>
        /// <param name="scope">The current scope.</param>
        private void ClearStatusBar(IEditorScope scope)
        {
            // Project and Execute have no coordinate input, so the coordinates shown in the status
            // bar are cleared.
            if (scope == this.ProjectScope || scope == this.Execute)
            {
                this.guiController.StatusBar.ClearCurrentCoordinates();
            }
        }

        /// <summary>
        /// Handles the scope special options.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="extrudeChanged">Whether extrude was changed.</param>
        /// <param name="meshChanged">Whether mesh was changed.</param>
        /// <param name="contoursChanged">Whether contours were changed.</param>
        private void HandleScopeSpecialOptions(IEditorScope scope, out bool extrudeChanged, out bool meshChanged, out bool contoursChanged)
        {
            extrudeChanged = false;
            meshChanged = false;
            contoursChanged = false;

            // The display scope needs the render options to allow extrude and so forth, if they
            // where active before.
            if (scope.GetType() == typeof(ModelDisplayEditorScope))
            {
                IModelEditorViewport viewport = this.viewports.ActiveEditor;

                if (viewport != null)
                {
                    // Display brings back extrusion only as it was before, while mesh and contours
                    // are always switched off below.
                    viewport.EditorContext.RenderOptions.Extrude = viewport.EditorContext.RenderOptions.WasExtrudePreviouslyEnabled;

                    // This need to be stored as the two variables below may change in the following step.
                    meshChanged = viewport.EditorContext.RenderOptions.ShowMesh;
                    contoursChanged = viewport.EditorContext.RenderOptions.ShowContours;

                    // Display is the default. Mesh and contours are not shown
                    // when the Display context is entered.
                    viewport.EditorContext.RenderOptions.ShowMesh = false;
                    viewport.EditorContext.RenderOptions.ShowContours = false;
                }
            }

            // Restores the mesh when in the execution scenario and hides the extrude and contours.
            else if (scope.GetType() == typeof(Execute.ExecuteEditorScope))
            {
                IModelEditorViewport viewport = this.viewports.ActiveEditor;

                if (viewport != null)
                {
                    // Mesh is restored from its earlier state here; extrusion is read before being
                    // cleared, so turning it off triggers a redraw.
                    viewport.EditorContext.RenderOptions.ShowMesh = viewport.EditorContext.RenderOptions.WasMeshPreviousleEnabled;

                    // This need to be stored as the two variables below may change in the following step.
                    meshChanged = viewport.EditorContext.RenderOptions.ShowMesh;
                    contoursChanged = viewport.EditorContext.RenderOptions.ShowContours;

                    // Do not show extrude or countours when in the execution state.
                    extrudeChanged = viewport.EditorContext.RenderOptions.Extrude;
                    viewport.EditorContext.RenderOptions.Extrude = false;
                    viewport.EditorContext.RenderOptions.ShowContours = false;
                }
            }

            // The contours scope restores the contours and hides the extrude and mesh.
            else if (scope.GetType() == typeof(Contours.ContoursEditorScope))
            {
                IModelEditorViewport viewport = this.viewports.ActiveEditor;

                if (viewport != null)
                {
                    // Contours are restored from their earlier state; mesh and extrusion are then
                    // forced off.
                    viewport.EditorContext.RenderOptions.ShowContours = viewport.EditorContext.RenderOptions.WasContoursPreviouslyEnabled;

                    // This need to be stored as the two variables below may change in the following step.
                    meshChanged = viewport.EditorContext.RenderOptions.ShowMesh;
                    contoursChanged = viewport.EditorContext.RenderOptions.ShowContours;

                    // Do not show extrude or mesh when in Contours mode.
                    extrudeChanged = viewport.EditorContext.RenderOptions.Extrude;
                    viewport.EditorContext.RenderOptions.Extrude = false;
                    viewport.EditorContext.RenderOptions.ShowMesh = false;
                }
            }

            // All other scopes hide the extrude, mesh and contours.
            else
            {
                IModelEditorViewport vp = this.viewports.ActiveEditor;

                if (vp != null)
                {
                    // Extrusion is read before being cleared, so that a change is reported.
                    extrudeChanged = vp.EditorContext.RenderOptions.Extrude;
                    vp.EditorContext.RenderOptions.Extrude = false;

                    // This need to be stored as the two variables below may change in the following step.
                    meshChanged = vp.EditorContext.RenderOptions.ShowMesh;
                    vp.EditorContext.RenderOptions.ShowMesh = false;

                    // This need to be stored as the two variables below may change in the following step.
                    contoursChanged = vp.EditorContext.RenderOptions.ShowContours;
                    vp.EditorContext.RenderOptions.ShowContours = false;
                }
            }
        }

        /// <summary>
        /// Refreshes the viewport title.
        /// </summary>
        /// <param name="scope">The active scope.</param>
        /// <param name="viewport">The viewport.</param>
        private void RefreshViewportTitle(IEditorScope scope, IViewport viewport)
        {
            string title = scope.CreateTitle(viewport);

            // A blank title keeps the current header instead of clearing it.
            if (!string.IsNullOrWhiteSpace(title))
            {
                viewport.Host.Header = title;
            }
        }
    }
}
