using System;
using System.Threading;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// A model editor viewport: its editor control with the context, renderer and drawing helper
    /// built around it. The project, settings, undo, snapping cache and rendering context are the
    /// application's shared ones.
    /// </summary>
    internal class ModelEditorViewport : IModelEditorViewport
    {
        private static int lastIdentifier;

        public ModelEditorViewport(ISettingsManager settings, IProjectContext project, IUndoManager undoManager,
            ISnappingProviderCache snappingCache, IModelRenderingContext renderingContext,
            IAnalyticalModelCalculator analyticalModelCalculator, ISolverResultsService solverResults)
        {
            this.AutoIdentifier = Interlocked.Increment(ref lastIdentifier);
            var context = new EditorContext(settings, project, undoManager, snappingCache, renderingContext, analyticalModelCalculator,
                false, EditorHardwareAccelerationHelper.TopViewport.IsHardwareAccelerationEnabled);
            this.EditorContext = context;
            this.Editor = (MatsEditor)context.Editor;
            var renderer = new ModelRenderer(project, context, renderingContext, analyticalModelCalculator, solverResults);
            this.Renderer = renderer;
            // The grid renderer must be attached before any redraw (as the background diagrams do).
            context.SetGridRenderer(renderer.Grid);
            this.DrawingHelper = new DrawingHelper(this.Editor);
        }

        public object View => this.Editor;

        public bool IsActive { get; set; }

        public ViewportHost Host { get; set; }

        public ScopeSettings ScopeSettings { get; } = new ScopeSettings();

        public int AutoIdentifier { get; }

        public MatsEditor Editor { get; }

        public IEditorContext EditorContext { get; }

        public IModelRenderer Renderer { get; }

        public DrawingHelper DrawingHelper { get; }

        /// <summary>
        /// The pane title comes from the active scope of this viewport.
        /// </summary>
        public void UpdateTitle()
        {
            if (this.Host != null && this.ScopeSettings.ActiveScope != null)
            {
                this.Host.Header = this.ScopeSettings.ActiveScope.CreateTitle(this);
            }
        }

        public virtual void HandleClosing()
        {
            this.Editor.ActiveTool?.OnDeactivated();
            this.Editor.ActiveTool = null;
            (this.Renderer as IDisposable)?.Dispose();
            this.EditorContext.Dispose();
        }
    }
}
