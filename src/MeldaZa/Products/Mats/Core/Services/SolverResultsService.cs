/*
 * Holds the solver results, input, analytical model and interop for the current project and tracks
 * whether they still match the model by watching the undo manager. While change detection is
 * disabled, the sequence numbers of top undo actions are recorded as valid. A later check marks
 * the state Outdated when the top action's sequence is not recorded, or when the analytical model
 * and the project shapes disagree about being present. Entering Outdated deletes the results. A
 * contour drawing cache is kept alongside, trimmed from its oldest item by an estimated size in
 * megabytes. DisableIsOutdatedCompletely switches all of this tracking off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;

namespace MeldaZa.Products.Mats.Core.Services
{
    internal sealed class SolverResultsService : ISolverResultsService
    {
        private readonly IUndoManager undoManager;
        private readonly IUndoManagerScopeService scopeService;
        private readonly IProjectContext project;
        private readonly IMatsReporterSettingsManager settingsManager;

        /// <summary>
        /// Sequences of undo actions that keep results current. The set is emptied on a new
        /// project, on Clear, on an undo stack clear, and after a composite action completes while
        /// the state is not SolveCompleted.
        /// </summary>
        private readonly HashSet<long> validUndoActions = new HashSet<long>();
        /// <summary>
        /// Ordered oldest first; AddOrReplaceContour evicts from index 0.
        /// </summary>
        private readonly List<ContoursDataCacheItem> contoursCache = new List<ContoursDataCacheItem>();

        private SolverStateEnum state;

        public SolverResultsService(
            IUndoManager undoManager,
            IUndoManagerScopeService scopeService,
            IProjectContext project,
            IMatsReporterSettingsManager settingsManager)
        {
            this.undoManager = undoManager;
            this.scopeService = scopeService;
            this.project = project;
            this.settingsManager = settingsManager;

            // All three undo manager events feed the outdated check below.
            this.undoManager.PropertyChanged += this.UndoManager_PropertyChanged;
            this.undoManager.UndoStackChanged += this.UndoManager_UndoStackChanged;
            this.undoManager.CompositeActionCompleted += this.UndoManagerOnCompositeActionCompleted;
        }

        public event EventHandler StateChanged;

        /// <summary>
        /// Detection is off only when the scope service disables analytical change detection and
        /// the current scope does not affect the solver.
        /// </summary>
        private bool ChangesDetectionDisabled => this.scopeService.IsAnalyticalChangesDetectionDisabled && !this.scopeService.ScopeAffectSolver;

        public SolverResultsModel Results { get; set; }

        public AnalyticalModel AnalyticalModel { get; set; }

        public MainStorageModel Input { get; set; }

        public SolverInterop Interop { get; set; }

        public SolverStateEnum State
        {
            get => this.state;
            set
            {
                // Setting the same state again raises no event and deletes nothing.
                if (this.state != value)
                {
                    this.state = value;
                    // Entering Outdated clears the results, drops the analytical model and deletes
                    // result files before listeners are notified.
                    if (value == SolverStateEnum.Outdated)
                    {
                        this.DeleteResults();
                    }

                    this.OnStateChanged();
                }
            }
        }

        public bool DisableIsOutdatedCompletely { get; set; }

        public void AddOrReplaceContour(ContoursDataCacheItem cacheItem)
        {
            // Eviction runs before the new item is added, so the cache can end above the limit.
            // With a 10 MB limit and three 4 MB items (12 MB), the oldest is removed, leaving 8
            // MB, and adding the new one makes 12 MB again.
            while (this.GetContoursCacheSize() > this.settingsManager.MaxContoursCacheInMegaBytes)
            {
                this.contoursCache.RemoveAt(0);
            }

            // An item with an equal key is replaced in place, keeping its position in the eviction
            // order.
            var cachedItem = this.GetCachedContour(cacheItem.Key);
            if (cachedItem != null)
            {
                var index = this.contoursCache.IndexOf(cachedItem);
                if (index >= 0)
                {
                    this.contoursCache[index] = cacheItem;
                    return;
                }
            }

            this.contoursCache.Add(cacheItem);
        }

        public ContoursDataCacheItem GetCachedContour(ContoursDrawingParameters parameters)
        {
            // Keys match when CompareTo returns 0, not by reference.
            return this.contoursCache.FirstOrDefault(item => item.Key.CompareTo(parameters) == 0);
        }

        /// <summary>
        /// Unlike Clear, this keeps the results, input, interop, contour cache and state.
        /// </summary>
        public void HandleNewProjectLoaded()
        {
            this.AnalyticalModel = null;
            this.validUndoActions.Clear();
        }

        public void Clear()
        {
            this.validUndoActions.Clear();
            this.contoursCache.Clear();
            this.ClearResults();
            this.AnalyticalModel = null;
            this.Input = null;
            this.Interop = null;
            // Set last, so StateChanged listeners see the already cleared fields; no event fires
            // if the state was already NotSolved.
            this.State = SolverStateEnum.NotSolved;
        }

        protected void OnStateChanged()
        {
            this.StateChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool? DeleteResults()
        {
            this.ClearResults();
            this.AnalyticalModel = null;
            // Returns null when there is no interop, otherwise the outcome of deleting the result
            // files.
            return this.Interop?.SolverFiles.DeleteResults();
        }

        public void VerifyIsCurrent()
        {
            this.CheckUndoStack(false);
        }

        /// <summary>
        /// A completion check also empties the valid set when the state is not SolveCompleted.
        /// </summary>
        private void UndoManagerOnCompositeActionCompleted(object sender, EventArgs e)
        {
            if (!this.ChangesDetectionDisabled && !this.DisableIsOutdatedCompletely)
            {
                this.CheckUndoStack(true);
            }
        }

        private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to the IsEnabled property do not trigger a check.
            if (!this.ChangesDetectionDisabled && !string.Equals(e.PropertyName, "IsEnabled", StringComparison.Ordinal))
            {
                this.CheckUndoStack(false);
            }
        }

        private void UndoManager_UndoStackChanged(object sender, ActionsStackChangedEventArgs e)
        {
            if (!this.undoManager.IsEnabled || this.DisableIsOutdatedCompletely)
            {
                return;
            }

            // While detection is disabled, each stack change records the new top action as valid
            // instead of checking.
            if (this.ChangesDetectionDisabled)
            {
                this.AddTopAction();
                return;
            }

            if (e.Type == ActionsStackChangedEventArgs.ActionType.Remove)
            {
                // Removing an action that is not recorded as valid drops the analytical model,
                // unless the removal is a discard.
                if (!this.validUndoActions.Contains(e.Action.Sequence) && !e.Discard)
                {
                    this.AnalyticalModel = null;
                }
            }
            else if (e.Type == ActionsStackChangedEventArgs.ActionType.Clear)
            {
                // Clear valid stack
                this.validUndoActions.Clear();
            }

            // Removals and clears are verified here; additions are not.
            if (e.Type != ActionsStackChangedEventArgs.ActionType.Add)
            {
                this.VerifyIsOutdated(false);
            }
        }

        private void ClearResults()
        {
            var results = this.Results;
            if (results != null)
            {
                results.Clear();
                results.SolvedSuccessfuly = false;
            }
        }

        private double GetSizeInMB(ContoursDrawingData data)
        {
            // Estimated at 296 bytes per element. For example, 100,000 elements give 29,600,000
            // bytes, about 28.2 MB.
            return data.Elements.Count * 296d / 1024d / 1024d;
        }

        private double GetContoursCacheSize()
        {
            return this.contoursCache.Sum(item => this.GetSizeInMB(item.DrawingData));
        }

        private void CheckUndoStack(bool isCompletion)
        {
            if (this.DisableIsOutdatedCompletely)
            {
                return;
            }

            if (this.ChangesDetectionDisabled)
            {
                this.AddTopAction();
                return;
            }

            this.VerifyIsOutdated(isCompletion);
        }

        private void VerifyIsOutdated(bool isCompletion)
        {
            if (this.DisableIsOutdatedCompletely)
            {
                return;
            }

            // An analytical model with zero elements counts as no model.
            var hasModel = this.AnalyticalModel != null && this.AnalyticalModel.NumberOfElements > 0;
            var hasShapes = this.project.Model.Shapes.Any();
            var lastAction = this.undoManager.UndoActions.FirstOrDefault();

            // With neither a model nor shapes the state resets to NotSolved. A NotSolved state
            // with shapes present stays NotSolved, since the next branch skips it.
            if (!hasModel && !hasShapes)
            {
                this.State = SolverStateEnum.NotSolved;
            }
            else if (this.State != SolverStateEnum.NotSolved)
            {
                // An empty undo stack is treated as sequence 0, which is valid only if 0 was
                // recorded.
                var sequence = lastAction != null ? lastAction.Sequence : 0;
                // The state is kept only when model and shapes are both present, or both absent,
                // and the top sequence is recorded. For example, shapes without an analytical
                // model give Outdated even when the sequence is recorded.
                this.State = hasModel == hasShapes && this.validUndoActions.Contains(sequence)
                    ? this.State
                    : SolverStateEnum.Outdated;
            }

            // After a composite action, the valid set is emptied unless results are
            // SolveCompleted, so earlier sequences cannot later count as valid.
            if (this.State != SolverStateEnum.SolveCompleted && isCompletion)
            {
                this.validUndoActions.Clear();
            }
        }

        /// <summary>
        /// Records the top undo action's sequence as valid. With an empty stack nothing is recorded
        /// unless allowZero is true.
        /// </summary>
        private void AddTopAction(bool allowZero = false)
        {
            if (this.DisableIsOutdatedCompletely)
            {
                return;
            }

            var action = this.undoManager.UndoActions.FirstOrDefault();
            if (action != null)
            {
                this.validUndoActions.Add(action.Sequence);
            }
            else if (allowZero)
            {
                this.validUndoActions.Add(0);
            }
        }
    }
}
