/*
 * Coordinates the loads editor panel, which holds a point load panel and an area load panel that
 * the toolbar switches between. On activation the active viewport's scope settings choose the
 * sub-panel and its tool. Later toolbar switches write that choice back to the viewport, commit
 * any open edit in the panel being left and activate the other panel. Load size and load text
 * visibility are read from and written to the active viewport's render options. Each change to
 * them re-renders nodes and both load layers, so the active viewport must be a model editor
 * viewport.
 */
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

namespace MeldaZa.Products.Mats.Editor.Loads
{
    [UsedImplicitly]
    internal sealed class LoadsEditorPanelViewModel : MatsViewModelBase<ILoadsEditorPanelView>, ILoadsEditorPanelViewModel
    {
        /// <summary>
        /// Only the two sub-panel view models and the toolbar are null-checked here; view and
        /// services go to the base class unchecked.
        /// </summary>
        public LoadsEditorPanelViewModel(Lazy<ILoadsEditorPanelView> view, IViewModelServices services, IPointLoadPanelViewModel pointLoadPanel, [NotNull] IAreaLoadPanelViewModel areaLoadPanel, [NotNull] ILoadEditorScopeToolbarManager toolbar)
            : base(view, services)
        {
            PointLoadPanel = pointLoadPanel ?? throw new ArgumentNullException(nameof(pointLoadPanel));
            AreaLoadPanel = areaLoadPanel ?? throw new ArgumentNullException(nameof(areaLoadPanel));
            Toolbar = toolbar ?? throw new ArgumentNullException(nameof(toolbar));

            // ToolbarPropertyChanged does the panel switching, while ToolActivated only refreshes
            // the DisplayOptionsPopup binding.
            Toolbar.PropertyChanged += ToolbarPropertyChanged;
            Toolbar.ToolActivated += Toolbar_ToolActivated;
        }

        public IPointLoadPanelViewModel PointLoadPanel { get; }

        public IAreaLoadPanelViewModel AreaLoadPanel { get; }

        public ILoadEditorScopeToolbarManager Toolbar { get; }

        /// <summary>
        /// Backed by the active viewport's point load size, so the value belongs to each viewport;
        /// only a real change triggers a redraw and a notification.
        /// </summary>
        public double LoadSize
        {
            get => ViewportRenderOptions.PointLoadSize;

            set
            {
                if (ViewportRenderOptions.PointLoadSize != value)
                {
                    ViewportRenderOptions.PointLoadSize = value;
                    OnRenderOptionsChanged();
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Same pattern as LoadSize: assigning the current value again causes no re-render and no
        /// PropertyChanged.
        /// </summary>
        public bool ShowLoadTexts
        {
            get => ViewportRenderOptions.ShowPointLoadTexts;

            set
            {
                if (ViewportRenderOptions.ShowPointLoadTexts != value)
                {
                    ViewportRenderOptions.ShowPointLoadTexts = value;
                    OnRenderOptionsChanged();
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Recomputed on every read with area load checked first and null when neither wrapper is
        /// selected, so bindings depend on Toolbar_ToolActivated raising the change.
        /// </summary>
        public IDisplayOptionsViewModel DisplayOptionsPopup
        {
            get
            {
                if (Toolbar.AreaLoadWrapper.IsSelected)
                {
                    return AreaLoadPanel.DisplayOptionsPopup;
                }

                if (Toolbar.PointLoadWrapper.IsSelected)
                {
                    return PointLoadPanel.DisplayOptionsPopup;
                }

                return null;
            }
        }

        [NotNull]
        private MatsRenderOptions ViewportRenderOptions => ((IModelEditorViewport)Services.Viewports.ActiveViewport).EditorContext.RenderOptions;

        /// <summary>
        /// A missing viewport or a false flag selects the area load tool; for example, a viewport
        /// whose IsPointLoadTabActive is true gets the point load tool. The panel's OnActivated
        /// runs even when the toolbar already had that tool.
        /// </summary>
        public void Activate()
        {
            InitializeView();
            Toolbar.Activate();
            Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();

            if (Services.Viewports.ActiveViewport?.ScopeSettings.IsPointLoadTabActive == true)
            {
                if (Toolbar.ActiveTool != Toolbar.PointLoadWrapper)
                {
                    Toolbar.ActivateTool(Toolbar.PointLoadWrapper);
                }

                PointLoadPanel.OnActivated();
            }
            else
            {
                if (Toolbar.ActiveTool != Toolbar.AreaLoadWrapper)
                {
                    Toolbar.ActivateTool(Toolbar.AreaLoadWrapper);
                }

                AreaLoadPanel.OnActivated();
            }

            // Runs after the tool is chosen; RefreshAllProperties comes last so LoadSize and
            // ShowLoadTexts reread the current viewport's options.
            SetActiveViewportToRegularView();
            TurnOffActiveViewportBuiltInTool();

            RefreshAllProperties();
        }

        /// <summary>
        /// The open edit is committed first, while the panels are still active; then both
        /// sub-panels are deactivated whichever one was in use.
        /// </summary>
        public void Deactivate()
        {
            // If there is a current action in progress, commit it
            Services.MouseAndKeyboard.CommitOrCancelEdition(View, true);

            PointLoadPanel.OnDeactivated();
            AreaLoadPanel.OnDeactivated();
            InitializeView();
            Toolbar.Deactivate();
        }

        private void Toolbar_ToolActivated(object sender, ToolEventArgs e)
        {
            RaisePropertyChanged(nameof(DisplayOptionsPopup));
        }

        private void ToolbarPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Toolbar.ActiveTool))
            {
                // Before the other panel activates, any edit still open in the panel being left is
                // committed, so it cannot act on the wrong load type.
                // The viewport keeps the load type, so the scope comes back to it.
                if (Toolbar.ActiveTool != null && Services.Viewports.ActiveViewport != null)
                {
                    // Only written when both a tool and a viewport exist, so a null active tool
                    // leaves the saved load type unchanged.
                    Services.Viewports.ActiveViewport.ScopeSettings.IsPointLoadTabActive = Toolbar.ActiveTool == Toolbar.PointLoadWrapper;
                }

                // A null active tool, or any tool other than the two wrappers, switches no panel.
                if (Toolbar.ActiveTool == Toolbar.AreaLoadWrapper)
                {
                    Services.MouseAndKeyboard.CommitOrCancelEdition(PointLoadPanel.View, true);
                    AreaLoadPanel.OnActivated();
                }
                else if (Toolbar.ActiveTool == Toolbar.PointLoadWrapper)
                {
                    Services.MouseAndKeyboard.CommitOrCancelEdition(AreaLoadPanel.View, true);
                    PointLoadPanel.OnActivated();
                }
            }
        }

        /// <summary>
        /// Nodes and both load layers are re-rendered, not just point loads, and one final
        /// Invalidate makes the viewport repaint.
        /// </summary>
        private void OnRenderOptionsChanged()
        {
            IModelEditorViewport editorViewport = (IModelEditorViewport)Services.Viewports.ActiveViewport;
            editorViewport.Renderer.NodesRenderer.Render();
            editorViewport.Renderer.PointLoadsRenderer.Render();
            editorViewport.Renderer.AreaLoadsRenderer.Render();
            editorViewport.Renderer.Invalidate();
        }
    }
}
