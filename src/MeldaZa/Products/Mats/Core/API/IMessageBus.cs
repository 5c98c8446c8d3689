/*
 * Lets parts of the program talk through events instead of holding references to each other. A
 * part subscribes to an event, and another part calls the matching Request or Notify method. Some
 * events carry a typed EventArgs with data, while plain EventHandler events only signal that
 * something happened. IsSelectToolEnabled is the only property, and it is the one value kept on
 * the bus itself.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Nodes;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// Events between the editor, the panels and the application, with the methods that raise them.
    /// </summary>
    internal interface IMessageBus
    {
        /// <summary>
        /// The caller builds the RequestValidationEventArgs and passes it through
        /// RequestTemplateParametersValidation.
        /// </summary>
        event EventHandler<RequestValidationEventArgs> TemplateParametersValidationRequested;

        event EventHandler<ActivateScopeEventArgs> ActivateScopeRequested;

        event EventHandler AnalyticalModelRefreshRequested;

        event EventHandler SettingsChanged;

        event EventHandler DefinitionsChanged;

        /// <summary>
        /// The args come from RequestLoadProject. IsFilePath true means Path is a file to load.
        /// False means Path is a folder to open the file dialog in.
        /// </summary>
        event EventHandler<LoadProjectRequestedEventArgs> LoadProjectRequested;

        event EventHandler<ProjectLoadedEventArgs> ProjectLoaded;

        event EventHandler<GridSelectionChangedEventArgs> GridSelectionChanged;

        event EventHandler<RequestToggleToolEventArgs> ToggleToolRequested;

        event EventHandler<EventArgs> SelectGridLineToolEnabled;

        event EventHandler<ColumnSelectionChangedEventArgs> ColumnSelectionChanged;

        event EventHandler EnableSelectionModeRequested;

        event EventHandler EditorColumnsSelectionChanged;

        event EventHandler EditorSlabsSelectionChanged;

        event EventHandler EditorPilesSelectionChanged;

        event EventHandler EditorNodesSelectionChanged;

        event EventHandler<PileSelectionChangedEventArgs> PilesSelectionChanged;

        event EventHandler EditorColumnMoved;

        event EventHandler EditorPileMoved;

        event EventHandler<SlabSelectionChangedEventArgs> SlabSelectionChanged;

        event EventHandler<MultipleNodesParametersChangedEventArgs> MultipleNodesParametersChanged;

        event EventHandler EditorNodeMoved;

        event EventHandler DeleteSelectedObjectsRequested;

        /// <summary>
        /// RequestAskForSaveIfChangesArePresent is the only raiser that returns a result. It
        /// returns a nullable bool, so a caller has to handle true, false and null.
        /// </summary>
        event EventHandler<AskForSaveIfChangesArePresentEventArgs> AskForSaveIfChangesArePresentRequested;

        event EventHandler SolverProcessingCompleted;

        event EventHandler<LegacyImportMessageEventArgs> LegacyImportMessageReceived;

        /// <summary>
        /// LegacyModelImportOptions itself serves as the event data. It arrives here from
        /// RequestLegacyImport.
        /// </summary>
        event EventHandler<LegacyModelImportOptions> LegacyImportRequested;

        event EventHandler CancelLegacyImportRequested;

        /// <summary>
        /// Any holder of the bus can read and set this value, so it is shared by all of them.
        /// </summary>
        bool IsSelectToolEnabled { get; set; }

        void NotifyEditorNodeMoved();

        void RequestToggleTool(IMatsEditorTool tool);

        void NotifySettingsChanged();

        void RequestAnalyticalModelRefresh();

        void RequestTemplateParametersValidation(RequestValidationEventArgs args);

        bool? RequestAskForSaveIfChangesArePresent();

        void RequestEnableSelectionMode();

        void RequestLoadProject(bool isFilePath, string path);

        /// <summary>
        /// Default values are compiled into each call. A call that gives only the model therefore
        /// reports a new project that was not loaded internally.
        /// </summary>
        void NotifyProjectLoaded(MatsModel model, bool isNewProject = true, bool isInternalLoad = false);

        /// <summary>
        /// The grid lines come as an IReadOnlyList, so receivers cannot change the list through it.
        /// </summary>
        void NotifyGridSelectionChanged(IReadOnlyList<GridLineModel> gridLines);

        void NotifySelectGridLineToolEnabled();

        void NotifyColumnSelectionChanged(ColumnDefinitionModel columnDefinition);

        /// <summary>
        /// The shape type travels beside the slab definition.
        /// </summary>
        void NotifySlabSelectionChanged(SlabDefinitionModel slabDefinition, ShapeType slabType);

        void NotifyEditorColumnsSelectionChanged();

        void NotifyEditorSlabsSelectionChanged();

        void NotifyEditorPilesSelectionChanged();

        void NotifyPilesSelectionChanged(PileDefinitionModel pile);

        void NotifyEditorPileMoved();

        void NotifyDefinitionsChanged();

        void NotifyEditorColumnMoved();

        void NotifyMultipleNodesParametersChanged(MultipleNodesType addType, int nodesCount, double nodesSpacing);

        void NotifyEditorNodesSelectionChanged();

        void RequestDeleteSelectedObjects();

        void NotifySolverProcessingCompleted();

        /// <summary>
        /// The name stands as written. It pairs with ActivateScopeRequested, whose args hold the
        /// ScopeType.
        /// </summary>
        void ActiveteScope(ScopeType scope);

        void NotifyLegacyImportMessageReceived(LegacyImportMessageEventArgs message);

        void RequestLegacyImport(LegacyModelImportOptions importOptions);

        void RequestCancelLegacyImport();

        void NotifyEditorSelectionChanged();
    }
}
