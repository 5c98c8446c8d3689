/*
 * Routes import and export requests for grids, loads and load cases/combinations to text importers
 * and exporters built by the factory, then moves the UI to match. A successful import switches the
 * message bus to the matching scope, or opens the load-case definitions dialog, and then refreshes
 * the editor. A successful export only switches scope, and load-combination export does nothing
 * beyond the export itself. ExportCti checks the solver results for input and an analytical model
 * with labelled nodes before showing the CTI export window. Types without a case return false.
 */
using System;
using System.Linq;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.ImportExport.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Core.Services
{
    internal sealed class ImportExportService :  IImportExportService
    {
        private readonly IMessageBus messageBus;
        private readonly IImportExportFactory importExportFactory;
        private readonly ICustomPromptFactory customPromptFactory;
        private readonly IViewModelServices services;
        private readonly IDefinitionsMainViewModel definitionsMainViewModel;
        private readonly IExportCTIWindowViewModel exportCtiWindowViewModel;
        private readonly ISolverResultsService solverServices;

        public ImportExportService(
            IMessageBus messageBus,
            IImportExportFactory importExportFactory,
            ICustomPromptFactory customPromptFactory,
            IViewModelServices services,
            IDefinitionsMainViewModel definitionsMainViewModel,
            IExportCTIWindowViewModel exportCtiWindowViewModel,
            ISolverResultsService solverServices)
        {
            // Each dependency is checked at construction, so a missing one fails here rather than
            // at first use.
            this.messageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));
            this.importExportFactory = importExportFactory ?? throw new ArgumentNullException(nameof(importExportFactory));
            this.customPromptFactory = customPromptFactory ?? throw new ArgumentNullException(nameof(customPromptFactory));
            this.services = services ?? throw new ArgumentNullException(nameof(services));
            this.definitionsMainViewModel = definitionsMainViewModel ?? throw new ArgumentNullException(nameof(definitionsMainViewModel));
            this.exportCtiWindowViewModel = exportCtiWindowViewModel ?? throw new ArgumentNullException(nameof(exportCtiWindowViewModel));
            this.solverServices = solverServices ?? throw new ArgumentNullException(nameof(solverServices));
        }

        /// <summary>
        /// Null when there is no active viewport or it is not a model editor viewport;
        /// EditorContext is then null too.
        /// </summary>
        protected IModelEditorViewport ActiveViewport => services.Viewports.ActiveViewport as IModelEditorViewport;

        protected IEditorContext EditorContext => this.ActiveViewport?.EditorContext;

        public bool Import(ImportType importType)
        {
            // Enum values without a case fall to default and report false, meaning nothing was
            // imported.
            switch (importType)
            {
                default:
                    return false;
                case ImportType.Grids:
                    return this.ImportGrid();
                case ImportType.Loads:
                    return this.ImportLoads();
                case ImportType.LoadCasesAndCombinations:
                    return this.ImportLoadCombinations();
            }
        }

        public bool Export(ExportType exportType)
        {
            switch (exportType)
            {
                default:
                    return false;
                case ExportType.Grids:
                    return this.ExportGrid();
                case ExportType.Loads:
                    return this.ExportLoads();
                case ExportType.LoadCasesAndCombinations:
                    return this.ExportLoadCombinations();
            }
        }

        public bool ExportCti(object parentWindow)
        {
            // Without solver input there are no nodes to inspect, so an error dialog is shown and
            // false is returned.
            if (solverServices.Input == null)
            {
                services.DialogService.Error(services.DialogService.ActiveWindow, "Solver results not available. Please execute solver.");
                return false;
            }

            // A node counts when its ColumnLabel (or, below, its PileLabel) is non-empty. For
            // example, one node with a pile label and none with column labels still opens the
            // window.
            var hasColumnLabels = solverServices.Input.Nodes.Any(item => !string.IsNullOrEmpty(item.ColumnLabel));
            var hasPileLabels = solverServices.Input.Nodes.Any(item => !string.IsNullOrEmpty(item.PileLabel));
            if (solverServices.AnalyticalModel != null && (hasColumnLabels || hasPileLabels))
            {
                // The window gets the given parent as owner before it is shown. True here means
                // the window was opened, not that an export was written.
                this.exportCtiWindowViewModel.View.SetOwner(parentWindow);
                this.exportCtiWindowViewModel.Show();
                return true;
            }

            // With an analytical model but no labelled nodes, the user is told there is nothing to
            // export, yet the call still returns true.
            if (solverServices.AnalyticalModel != null && !hasColumnLabels && !hasPileLabels)
            {
                services.DialogService.Info(services.DialogService.ActiveWindow, Strings.StringNothingToExport.Dot());
                return true;
            }

            // Reached when input exists but the analytical model is null.
            services.DialogService.Error(services.DialogService.ActiveWindow, Strings.StringSolverResultsNotCalculated.Dot());
            return false;
        }

        private bool ImportGrid()
        {
            var importer = this.importExportFactory.CreateTextImportExportForGrid();
            var result = importer.PerformImport();

            // A false result from the importer leaves the scope and the editor untouched.
            if (result)
            {
                this.messageBus.ActiveteScope(ScopeType.Grids);
                this.RefreshEditor();
                return true;
            }

            return false;
        }

        private bool ImportLoads()
        {
            var importer = this.importExportFactory.CreateTextImportExportForLoads();
            // Only the loads import sets SkipConfirmation; grid and load-combination imports keep
            // the importer's default.
            importer.SkipConfirmation = true;
            var result = importer.PerformImport();

            if (result)
            {
                this.messageBus.ActiveteScope(ScopeType.PointLoads);
                this.RefreshEditor();
                return true;
            }

            return false;
        }

        private bool ImportLoadCombinations()
        {
            var importer = this.importExportFactory.CreateTextImportExportForLoadCombinations();
            var result = importer.PerformImport();

            if (result)
            {
                // Instead of a scope switch, the load-case definitions dialog is opened, with null
                // passed as its second argument.
                this.definitionsMainViewModel.OpenDialog(ProjectDataType.DefineLoadCases, null);
                this.RefreshEditor();
                return true;
            }

            return false;
        }

        private bool ExportGrid()
        {
            var exporter = this.importExportFactory.CreateTextImportExportForGrid();
            var result = exporter.PerformExport();

            // Unlike import, a successful export activates the scope without refreshing the
            // editor.
            if (result)
            {
                this.messageBus.ActiveteScope(ScopeType.Grids);
                return true;
            }

            return false;
        }

        private bool ExportLoads()
        {
            var exporter = this.importExportFactory.CreateTextImportExportForLoads();
            var result = exporter.PerformExport();

            if (result)
            {
                this.messageBus.ActiveteScope(ScopeType.PointLoads);
                return true;
            }

            return false;
        }

        private bool ExportLoadCombinations()
        {
            var exporter = this.importExportFactory.CreateTextImportExportForLoadCombinations();
            // The exporter's result is returned directly, with no scope change or refresh.
            return exporter.PerformExport();
        }

        /// <summary>
        /// The snapping cache and geometry are rebuilt from the model before the redraw so the
        /// imported shapes appear, and zoom-fit runs last so it frames them. Without an active
        /// model editor viewport only the redraw and zoom-fit run.
        /// </summary>
        private void RefreshEditor()
        {
            var model = this.services.ProjectContext.Model;
            var editorContext = this.EditorContext;
            if (editorContext != null)
            {
                // The snapping cache and geometry are updated from the project model, not from the
                // editor's own copy.
                editorContext.SnappingCache.UpdateSnappingCache(model);
                editorContext.ModelContext.Geometry.Update(model.Shapes, null);
            }
            this.services.Renderer.RedrawAll();
            this.services.Renderer.ZoomFitExt();
        }
    }
}
