/*
 * Keeps a cached analytical model and tracks whether it still matches the project by remembering
 * the sequence numbers of the undo actions that were on top of the undo stack when the model was
 * computed. Calculate converts the project model to a storage model, meshes it, generates the
 * model and records the current top undo sequence as valid. Events from the undo manager feed
 * CheckUndoStack and VerifyIsOutdated, which compare the current top sequence against that set and
 * raise IsOutdatedChanged. While the scope service disables change detection, each new top action
 * joins the valid set, so edits made in that scope keep the model current.
 * DisableIsOutdatedCompletely turns off all of this tracking.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Storage.API;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace MeldaZa.Products.Mats.Core
{
    internal sealed class AnalyticalModelCalculator : IAnalyticalModelCalculator
    {
        private readonly API.IProjectContext project;
        private readonly IUndoManager undoManager;
        private readonly IUndoManagerScopeService scopeService;
        private readonly IStorageModelConverter storageModelConverter;

        /// <summary>
        /// Backing field for IsOutdated; MarkSilentlyAsCalculated writes it directly so that no
        /// IsOutdatedChanged event is raised.
        /// </summary>
        private bool isOutdated;
        /// <summary>
        /// Sequence numbers of the undo actions whose project state the current AnalyticalModel
        /// matches. The value 0 stands for an empty undo stack and is added only when AddTopAction
        /// is called with allowZero.
        /// </summary>
        private readonly HashSet<long> validUndoActions = new HashSet<long>();

        /// <summary>
        /// Gets or sets whether to inform on isOutdated changes asynchronously or not.
        /// </summary>
        public bool InformAsync { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticalModelCalculator"/> class.
        /// </summary>
        public AnalyticalModelCalculator(
            API.IProjectContext project,
            IUndoManager undoManager,
            IUndoManagerScopeService scopeService,
            IStorageModelConverter storageModelConverter)
        {
            this.project = project ?? throw new ArgumentNullException(nameof(project));
            this.undoManager = undoManager ?? throw new ArgumentNullException(nameof(undoManager));
            this.scopeService = scopeService;
            this.storageModelConverter = storageModelConverter;

            // These three subscriptions make every change in the undo history re-evaluate
            // IsOutdated or update the valid set.
            this.undoManager.PropertyChanged += this.UndoManager_PropertyChanged;
            this.undoManager.UndoStackChanged += this.UndoManager_UndoStackChanged;
            this.undoManager.CompositeActionCompleted += this.UndoManagerOnCompositeActionCompleted;
        }

        /// <summary>
        /// Occurs when <see cref="IsOutdated"/> value changed.
        /// </summary>
        public event EventHandler<SelectedItemChangedEventArgs<bool>> IsOutdatedChanged;

        /// <summary>
        /// Gets whether the calculation model is outdated.
        /// </summary>
        public bool IsOutdated
        {
            get => this.isOutdated;
            // The event is raised on every assignment, even when the value does not change, so
            // listeners can receive equal old and new values.
            private set
            {
                bool oldValue = this.isOutdated;
                if (this.isOutdated != value)
                {
                    this.isOutdated = value;
                }

                this.OnIsOutdatedChanged(new SelectedItemChangedEventArgs<bool>(oldValue, value));
            }
        }

        /// <summary>
        /// Gets the calculation model.
        /// </summary>
        public AnalyticalModel AnalyticalModel { get; private set; }

        /// <summary>
        /// Gets or sets whether to completely disable "IsOutdated" flag checking and
        /// computation of <see cref="AnalyticalModel"/>.
        /// </summary>
        public bool DisableIsOutdatedCompletely { get; set; }

        /// <summary>
        /// Removes <see cref="AnalyticalModel"/>.
        /// </summary>
        /// <remarks>
        /// This API should be used only from project's infrastructure classes that hold the API's instances.
        /// </remarks>
        public void HandleNewProjectLoaded()
        {
            // Clearing the set stops any undo sequence left from the previous project from
            // counting as current; IsOutdated itself is not re-evaluated here.
            this.AnalyticalModel = null;
            this.validUndoActions.Clear();
        }

        /// <summary>
        /// Computes a new <see cref="AnalyticalModel"/>.
        /// </summary>
        public void Calculate(ICancellationToken cancellationToken)
        {
            // The old model is cleared first, so if conversion or meshing throws, for example on
            // cancellation, no stale model remains; the token reaches only BuildMeshParameters.
            this.AnalyticalModel = null;
            MainStorageModel storageModel = this.storageModelConverter.Convert(this.project.Model);
            MeshUtilities.MeshParameters meshResult = AnalyticalModelGenerator.BuildMeshParameters(storageModel, cancellationToken);
            AnalyticalModelGenerator generator = new AnalyticalModelGenerator();
            AnalyticalModel analyticalModel = generator.Generate(meshResult);
            // In the asynchronous path the state is updated at once without an event, and a fixed
            // true-to-false change is then posted to the application thread. The synchronous path
            // goes through MarkAsCalculated, which re-verifies and raises the event on the calling
            // thread.
            if (this.InformAsync)
            {
                this.MarkSilentlyAsCalculated(analyticalModel);
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    this.OnIsOutdatedChanged(new SelectedItemChangedEventArgs<bool>(true, false));
                });
            }
            else
            {
                this.MarkAsCalculated(analyticalModel);
            }
        }

        /// <summary>
        /// Remembers the state of project that corresponds to the specified <see cref="AnalyticalModel"/>.
        /// </summary>
        public void MarkAsCalculated(AnalyticalModel analyticalModel)
        {
            this.AnalyticalModel = analyticalModel;
            this.validUndoActions.Clear();
            // allowZero records an empty undo stack as sequence 0, which matches the 0 that
            // VerifyIsOutdated uses when there is no undo action.
            this.AddTopAction(allowZero: true);
            // Passing false means the valid set is kept even if the check still finds the model
            // outdated.
            this.CheckUndoStack(isCompletion: false);
        }

        /// <summary>
        /// Checkes if <see cref="AnalyticalModel"/> is outdated.
        /// </summary>
        public void VerifyIsCurrent()
        {
            this.VerifyIsOutdated(false);
        }

        /// <summary>
        /// Resets the analytical model.
        /// </summary>
        public void ResetModel()
        {
            // Only the model is dropped; the valid set and IsOutdated stay as they are until the
            // next verification.
            this.AnalyticalModel = null;
        }

        protected void OnIsOutdatedChanged(SelectedItemChangedEventArgs<bool> e)
        {
            this.IsOutdatedChanged?.Invoke(this, e);
        }

        private void UndoManagerOnCompositeActionCompleted(object sender, EventArgs e)
        {
            // A finished composite action verifies with isCompletion true, so an outdated result
            // also empties the valid set. After that, undoing back to the computed state no longer
            // makes the model current.
            this.CheckUndoStack(isCompletion: true);
        }

        private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.CheckUndoStack(isCompletion: false);
        }

        private void UndoManager_UndoStackChanged(object sender, ActionsStackChangedEventArgs e)
        {
            if (this.DisableIsOutdatedCompletely)
            {
                return;
            }

            // While detection is disabled, the new top action is treated as valid instead of being
            // examined.
            if (this.scopeService.IsAnalyticalChangesDetectionDisabled)
            {
                this.AddTopAction();
            }
            else
            {
                switch (e.Type)
                {
                    case ActionsStackChangedEventArgs.ActionType.Clear:
                        // After a Clear no sequence is valid, so the model counts as outdated
                        // unless both the model and the drawing are empty.
                        this.validUndoActions.Clear();
                        break;

                    case ActionsStackChangedEventArgs.ActionType.Remove:
                        // Removing an action that is not recorded as valid, unless it is flagged
                        // as Discard, drops the model. The verification below then sees
                        // nothingDrawn.
                        if (!this.validUndoActions.Contains(e.Action.Sequence) && !e.Discard)
                        {
                            this.AnalyticalModel = null;
                        }

                        break;
                }
            }

            // Add events are not verified here; every other stack change re-evaluates IsOutdated
            // without clearing the valid set.
            if (e.Type != ActionsStackChangedEventArgs.ActionType.Add)
            {
                this.VerifyIsOutdated(false);
            }
        }

        /// <summary>
        /// Does the same as MarkAsCalculated but skips both the verification and the event;
        /// Calculate raises the event itself afterwards.
        /// </summary>
        private void MarkSilentlyAsCalculated(AnalyticalModel model)
        {
            this.AnalyticalModel = model;
            this.validUndoActions.Clear();
            this.AddTopAction(allowZero: true);
            this.isOutdated = false;
        }

        private void CheckUndoStack(bool isCompletion)
        {
            if (this.DisableIsOutdatedCompletely)
            {
                return;
            }

            if (this.scopeService.IsAnalyticalChangesDetectionDisabled)
            {
                this.AddTopAction();
            }
            else
            {
                this.VerifyIsOutdated(isCompletion);
            }
        }

        private void VerifyIsOutdated(bool isCompletion)
        {
            if (this.DisableIsOutdatedCompletely)
            {
                return;
            }

            bool nothingDrawn = this.AnalyticalModel == null || this.AnalyticalModel.NumberOfElements <= 0;
            bool isEmptyDrawing = !this.project.Model.Shapes.Any();
            IEditingAction lastUndoAction = this.undoManager.UndoActions.FirstOrDefault();
            // When there is no model (or it has no elements) and there are no shapes, the model is
            // never outdated, whatever the undo state.
            if (nothingDrawn & isEmptyDrawing)
            {
                this.IsOutdated = false;
            }
            else
            {
                long lastUndoActionSequence = lastUndoAction != null ? lastUndoAction.Sequence : 0;
                // The model is outdated when only one side is empty, or when the top undo sequence
                // is not in the valid set. Example: a model computed at top sequence 5 gives {5};
                // a new edit with sequence 6 makes it outdated, and undoing back to 5 makes it
                // current again.
                this.IsOutdated = (nothingDrawn != isEmptyDrawing) || !this.validUndoActions.Contains(lastUndoActionSequence);
            }

            // The valid set is reset only on composite completion, so an outdated state reached
            // that way cannot later be reversed by undo.
            if (this.IsOutdated & isCompletion)
            {
                this.validUndoActions.Clear();
            }
        }

        /// <summary>
        /// By default an empty undo stack adds nothing; only the calculation paths pass allowZero.
        /// </summary>
        private void AddTopAction(bool allowZero = false)
        {
            if (this.DisableIsOutdatedCompletely)
            {
                return;
            }

            IEditingAction lastUndoAction = this.undoManager.UndoActions.FirstOrDefault();
            if (lastUndoAction != null)
            {
                this.validUndoActions.Add(lastUndoAction.Sequence);
            }
            else if (allowZero)
            {
                this.validUndoActions.Add(0);
            }
        }
    }
}
