/*
 * Previews a template's output in a viewport that owns its whole editing stack. The public
 * constructor creates a fresh undo manager and application facade. The private constructors
 * chained below each add one layer built from them: a model converter and a project context over
 * an empty project provider, then a snapping cache and a rendering context, then an analytical
 * model calculator handed to the ModelEditorViewport base. Once Engine is set,
 * RefreshAfterTemplateParameterChange runs it and updates the model, snapping, geometry and
 * screen.
 */
using App.Factories;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// The viewport of the template editor: it previews the model a template generates, in a
    /// project, undo history, snapping cache and analytical model of its own, so the open project
    /// is not touched until the template is applied.
    /// </summary>
    internal sealed class TemplateEditorViewport : ModelEditorViewport, ITemplateEditorViewport
    {
        private readonly StorageModelConverter converter;

        /// <summary>
        /// This is the only public entry. The private constructors exist because a chained
        /// constructor cannot keep locals, so each object that several parts share (undo manager,
        /// facade, converter, project) is created once in one step and passed on as a parameter.
        /// </summary>
        public TemplateEditorViewport(ISettingsManager settings, IUndoManagerScopeService undoManagerScopeService, ISolverResultsService solverResults)
            : this(settings, new DefaultUndoManager(), new ApplicationFacade(), undoManagerScopeService, solverResults)
        {
        }

        /// <summary>
        /// The project context gets a second StorageModelConverter over the same undo manager and
        /// facade; the first one is the one kept in the field and given to the calculator.
        /// </summary>
        private TemplateEditorViewport(ISettingsManager settings, IUndoManager undoManager, ApplicationFacade facade,
            IUndoManagerScopeService undoManagerScopeService, ISolverResultsService solverResults)
            : this(settings, undoManager, new StorageModelConverter(undoManager, facade),
                new ProjectContext(new EmptyProjectProvider(undoManager, settings, facade), new StorageModelConverter(undoManager, facade), undoManager),
                undoManagerScopeService, solverResults)
        {
        }

        private TemplateEditorViewport(ISettingsManager settings, IUndoManager undoManager, StorageModelConverter converter,
            IProjectContext project, IUndoManagerScopeService undoManagerScopeService, ISolverResultsService solverResults)
            : this(settings, undoManager, converter, project, new SnappingProviderCache(settings),
                new ModelRenderingContext(new GeometryRenderingContext(project, settings)), undoManagerScopeService, solverResults)
        {
        }

        /// <summary>
        /// The calculator is built from the same project, undo manager and converter, and only the
        /// base holds it.
        /// </summary>
        private TemplateEditorViewport(ISettingsManager settings, IUndoManager undoManager, StorageModelConverter converter,
            IProjectContext project, ISnappingProviderCache snappingCache, IModelRenderingContext renderingContext,
            IUndoManagerScopeService undoManagerScopeService, ISolverResultsService solverResults)
            : base(settings, project, undoManager, snappingCache, renderingContext,
                new AnalyticalModelCalculator(project, undoManager, undoManagerScopeService, converter), solverResults)
        {
            this.converter = converter;
            this.Project = project;
            this.UndoManager = undoManager;
            this.SnappingCache = snappingCache;
            this.RenderingContext = renderingContext;
        }

        public IModelRenderingContext RenderingContext { get; }

        public IProjectContext Project { get; }

        public IUndoManager UndoManager { get; }

        public ISnappingProviderCache SnappingCache { get; }

        public TemplateEngine Engine { get; set; }

        /// <summary>
        /// Runs the template with its current parameters and shows the model it generates.
        /// </summary>
        public void RefreshAfterTemplateParameterChange()
        {
            // Engine stays null until it is assigned from outside, and a refresh before that does
            // nothing.
            if (this.Engine == null)
            {
                return;
            }

            // The model is replaced first because the snapping cache and the geometry update both
            // read Project and Project.Model; the redraw comes last so that it draws the updated
            // geometry.
            this.Project.SetModel(this.converter.Convert(this.Engine.Execute()), false);
            this.SnappingCache.UpdateSnappingCache(this.Project);
            this.RenderingContext.Geometry.Update(this.Project.Model.Shapes, null);
            this.Renderer.RedrawAll();
        }
    }
}
