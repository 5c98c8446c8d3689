/*
 * An application-wide event hub: components call its Request and Notify methods, and other
 * components subscribe to the matching events, so callers never reference the listeners. Each
 * method raises its event synchronously on the calling thread through a null-conditional invoke,
 * so a call with no subscribers does nothing. RequestAskForSaveIfChangesArePresent is the only
 * method that reads an answer back from the handlers; it does so through its event arguments.
 */
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Nodes;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using System;
using System.Collections.Generic;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal sealed class MessageBus : IMessageBus
    {
        public event EventHandler<RequestValidationEventArgs> TemplateParametersValidationRequested;
        public event EventHandler<ActivateScopeEventArgs> ActivateScopeRequested;
        public event EventHandler AnalyticalModelRefreshRequested;
        public event EventHandler SettingsChanged;
        public event EventHandler DefinitionsChanged;
        public event EventHandler<LoadProjectRequestedEventArgs> LoadProjectRequested;
        public event EventHandler<ProjectLoadedEventArgs> ProjectLoaded;
        public event EventHandler<GridSelectionChangedEventArgs> GridSelectionChanged;
        public event EventHandler<GridSelectionChangedEventArgs> GridSelectionChanging;
        public event EventHandler<RequestToggleToolEventArgs> ToggleToolRequested;
        public event EventHandler<EventArgs> SelectGridLineToolEnabled;
        public event EventHandler<ColumnSelectionChangedEventArgs> ColumnSelectionChanged;
        public event EventHandler EnableSelectionModeRequested;
        public event EventHandler EditorColumnsSelectionChanged;
        public event EventHandler EditorSlabsSelectionChanged;
        public event EventHandler EditorPilesSelectionChanged;
        public event EventHandler EditorNodesSelectionChanged;
        public event EventHandler<PileSelectionChangedEventArgs> PilesSelectionChanged;
        public event EventHandler EditorColumnMoved;
        public event EventHandler EditorPileMoved;
        public event EventHandler<SlabSelectionChangedEventArgs> SlabSelectionChanged;
        public event EventHandler<MultipleNodesParametersChangedEventArgs> MultipleNodesParametersChanged;
        public event EventHandler EditorNodeMoved;
        public event EventHandler DeleteSelectedObjectsRequested;
        public event EventHandler<AskForSaveIfChangesArePresentEventArgs> AskForSaveIfChangesArePresentRequested;
        public event EventHandler SolverProcessingCompleted;
        public event EventHandler<LegacyImportMessageEventArgs> LegacyImportMessageReceived;
        public event EventHandler<LegacyModelImportOptions> LegacyImportRequested;
        public event EventHandler CancelLegacyImportRequested;

        /// <summary>
        /// A plain shared flag with no change notification; any component can read or write it, and
        /// setting it raises no event.
        /// </summary>
        public bool IsSelectToolEnabled { get; set; }

        public void NotifyEditorNodeMoved() => EditorNodeMoved?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// The tool to toggle travels in the event arguments; the bus keeps no record of which tool
        /// is active.
        /// </summary>
        public void RequestToggleTool(IMatsEditorTool tool) => ToggleToolRequested?.Invoke(this, new RequestToggleToolEventArgs(tool));

        public void NotifySettingsChanged() => SettingsChanged?.Invoke(this, EventArgs.Empty);


        public void RequestAnalyticalModelRefresh() => AnalyticalModelRefreshRequested?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// The caller's own arguments object reaches every handler, so anything the handlers change
        /// on it can be seen by the caller after the call returns.
        /// </summary>
        public void RequestTemplateParametersValidation(RequestValidationEventArgs args) => TemplateParametersValidationRequested?.Invoke(this, args);


        /// <summary>
        /// Handlers answer by setting Result on the shared arguments. With several handlers the
        /// last write wins; with none, the returned value is whatever a new arguments object starts
        /// with.
        /// </summary>
        public bool? RequestAskForSaveIfChangesArePresent()
        {
            AskForSaveIfChangesArePresentEventArgs e = new AskForSaveIfChangesArePresentEventArgs();
            AskForSaveIfChangesArePresentRequested?.Invoke(this, e);

            return e.Result;
        }

        public void RequestEnableSelectionMode() => EnableSelectionModeRequested?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// isFilePath tells the handler how to read path; the bus only packages the two values.
        /// </summary>
        public void RequestLoadProject(bool isFilePath, string path) => LoadProjectRequested?.Invoke(this, new LoadProjectRequestedEventArgs(isFilePath, path));

        /// <summary>
        /// isInternalLoad defaults to false, so callers that omit it report an ordinary load.
        /// </summary>
        public void NotifyProjectLoaded(MatsModel model, bool isNewProject, bool isInternalLoad = false) => ProjectLoaded?.Invoke(this, new ProjectLoadedEventArgs(model, isNewProject, isInternalLoad));


        /// <summary>
        /// Raises GridSelectionChanging before GridSelectionChanged with the same grid line list,
        /// so every subscriber to the first has run before any subscriber to the second. Each event
        /// gets its own arguments object.
        /// </summary>
        public void NotifyGridSelectionChanged(IReadOnlyList<GridLineModel> gridLines)
        {
            GridSelectionChanging?.Invoke(this, new GridSelectionChangedEventArgs(gridLines));
            GridSelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs(gridLines));
        }

        public void NotifySelectGridLineToolEnabled() => SelectGridLineToolEnabled?.Invoke(this, new EventArgs());

        public void NotifyColumnSelectionChanged(ColumnDefinitionModel columnDefinition) => ColumnSelectionChanged?.Invoke(this, new ColumnSelectionChangedEventArgs(columnDefinition));

        public void NotifySlabSelectionChanged(SlabDefinitionModel slabDefinition, ShapeType slabType) => SlabSelectionChanged?.Invoke(this, new SlabSelectionChangedEventArgs(slabDefinition, slabType));

        public void NotifyEditorColumnsSelectionChanged() => EditorColumnsSelectionChanged?.Invoke(this, new EventArgs());

        public void NotifyEditorSlabsSelectionChanged() => EditorSlabsSelectionChanged?.Invoke(this, new EventArgs());

        public void NotifyEditorPilesSelectionChanged() => EditorPilesSelectionChanged?.Invoke(this, EventArgs.Empty);

        public void NotifyPilesSelectionChanged(PileDefinitionModel pile) => PilesSelectionChanged?.Invoke(this, new PileSelectionChangedEventArgs(pile));

        public void NotifyEditorPileMoved() => EditorPileMoved?.Invoke(this, EventArgs.Empty);

        public void NotifyDefinitionsChanged() => DefinitionsChanged?.Invoke(this, EventArgs.Empty);


        public void NotifyEditorColumnMoved() => EditorColumnMoved?.Invoke(this, new EventArgs());

        /// <summary>
        /// The add type, node count and spacing are passed on as given; nothing is checked here, so
        /// zero or negative values reach handlers unchanged.
        /// </summary>
        public void NotifyMultipleNodesParametersChanged(MultipleNodesType addType, int nodesCount, double nodesSpacing) => MultipleNodesParametersChanged?.Invoke(this, new MultipleNodesParametersChangedEventArgs(addType, nodesCount, nodesSpacing));

        public void NotifyEditorNodesSelectionChanged() => EditorNodesSelectionChanged?.Invoke(this, EventArgs.Empty);

        public void RequestDeleteSelectedObjects() => DeleteSelectedObjectsRequested?.Invoke(this, new EventArgs());

        public void NotifySolverProcessingCompleted() => SolverProcessingCompleted?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Handlers receive the requested scope; nothing here tracks the current scope.
        /// </summary>
        public void ActiveteScope(ScopeType scope) => ActivateScopeRequested?.Invoke(this, new ActivateScopeEventArgs(scope));

        /// <summary>
        /// The caller's message object is forwarded as is, as the event arguments.
        /// </summary>
        public void NotifyLegacyImportMessageReceived(LegacyImportMessageEventArgs message) => LegacyImportMessageReceived?.Invoke(this, message);

        /// <summary>
        /// Here the options object itself serves as the event arguments.
        /// </summary>
        public void RequestLegacyImport(LegacyModelImportOptions importOptions) => LegacyImportRequested?.Invoke(this, importOptions);

        public void RequestCancelLegacyImport() => CancelLegacyImportRequested?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Raises the four editor selection events in a fixed order: nodes, piles, columns, then
        /// slabs. A listener on a later event can therefore count on the earlier ones having been
        /// raised.
        /// </summary>
        public void NotifyEditorSelectionChanged()
        {
            NotifyEditorNodesSelectionChanged();
            NotifyEditorPilesSelectionChanged();
            NotifyEditorColumnsSelectionChanged();
            NotifyEditorSlabsSelectionChanged();
        }
    }
}
