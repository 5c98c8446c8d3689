/*
 * Builds and holds what one model editor viewport needs: the editor control, its snapping provider
 * and selection manager, render and viewport options, the contours context and a map from grid
 * lines to segments. It sits alongside the settings, project, undo and rendering services passed
 * in. The constructor wires these in order because each later piece takes an earlier one. Dispose
 * releases the selection manager and then the editor.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Select;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// The context of one model editor viewport: it creates the viewport's editor control and the
    /// selection, snapping and display state that belong to it.
    /// </summary>
    internal sealed class EditorContext : IEditorContext
    {
        private readonly MatsEditor editor;

        public EditorContext(ISettingsManager settings, IProjectContext project, IUndoManager undoManager,
            ISnappingProviderCache snappingCache, IModelRenderingContext modelContext,
            Mats.Core.IAnalyticalModelCalculator analyticalModelCalculator, bool is2DViewport, bool enableHardwareAcceleration)
        {
            this.Settings = settings;
            this.ProjectContext = project;
            this.UndoManager = undoManager;
            this.SnappingCache = snappingCache;
            this.ModelContext = modelContext;

            // The editor is created before Snapping and Selection because both take it. While
            // SetContext runs, those two properties on this context are still null.
            this.editor = new MatsEditor(is2DViewport, enableHardwareAcceleration);
            this.editor.SetContext(this);
            this.editor.SetAnalyticalModelCalculator(analyticalModelCalculator);
            this.Snapping = new SnappingProvider(snappingCache, settings, this.editor);
            // The selector gets a lambda, not a number, so it reads the snapping distance each
            // time it calls it. RenderOptions is already set here because property initializers
            // run before the constructor body.
            this.Selection = new SelectionManager(new ObjectsSelector(project, this.RenderOptions, () => this.Snapping.GetDistance(), this.editor.WorldToScreen));
        }

        public EyeshotEditor Editor => this.editor;

        public IProjectContext ProjectContext { get; }

        public ISettingsManager Settings { get; }

        public IUndoManager UndoManager { get; }

        public SelectionManager Selection { get; }

        public MatsRenderOptions RenderOptions { get; } = new MatsRenderOptions();

        public ViewportOptions ViewportOptions { get; } = new ViewportOptions();

        public SnappingProvider Snapping { get; }

        public ISnappingProviderCache SnappingCache { get; }

        public IModelRenderingContext ModelContext { get; }

        public IContoursContext Contours { get; } = new ContoursContext();

        public Dictionary<GridLineModel, GridLineSegment> GridSegments { get; } = new Dictionary<GridLineModel, GridLineSegment>();

        public bool IsGeneratingScreenshot { get; set; }

        public void SetGridRenderer(IGridRenderer gridRenderer) => this.editor.SetGridRenderer(gridRenderer);

        public void Dispose()
        {
            // Selection is disposed first. The editor is disposed only if its runtime type
            // implements IDisposable, which the cast through object checks.
            this.Selection.Dispose();
            ((object)this.editor as System.IDisposable)?.Dispose();
        }
    }
}
