/*
 * Owns the current project model and swaps it through SetModel. SetModel raises ModelChanging,
 * replaces Model and raises ModelChanged while IsChangingModel is true, then runs the model
 * post-change action. Replacing the model reinitializes the shared Formatters for the new model's
 * units before PropertyChanged for Model is raised.
 */
using System;

using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal sealed class ProjectContext : NotifyPropertyChangedObjectBase, IProjectContext
    {
        private readonly IStorageModelConverter storageModelConverter;

        private MatsModel model;
        private bool isChangingModel;

        public ProjectContext(
            IEmptyProjectProvider emptyProjectProvider,
            IStorageModelConverter storageModelConverter,
            IUndoManager undoManager)
        {
            if (emptyProjectProvider == null)
            {
                throw new ArgumentNullException(nameof(emptyProjectProvider));
            }

            this.UndoManager = undoManager;
            this.storageModelConverter = storageModelConverter ?? throw new ArgumentNullException(nameof(storageModelConverter));

            // Assigned to the field rather than through the Model setter, so no PropertyChanged is
            // raised and Formatters keep their constructor defaults until the first SetModel.
            this.model = emptyProjectProvider.CreateEmptyProject();
        }

        public event EventHandler<ModelChangedEventArgs> ModelChanged;
        public event EventHandler<ModelChangedEventArgs> ModelChanging;

        public IUndoManager UndoManager { get; }

        public MatsModel Model
        {
            get => model;
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "The model cannot be null".Dot());
                }

                // Passing the current model again changes nothing here and raises no
                // PropertyChanged, although SetModel still raises both of its events.
                if (model != value)
                {
                    model = value;
                    // Formatters are updated before PropertyChanged, so listeners reacting to
                    // Model already see formatters that match the new unit system.
                    Formatters.Initialize(value);
                    RaisePropertyChanged(nameof(Model));
                }
            }
        }

        public bool IsChangingModel
        {
            get => isChangingModel;
            private set
            {
                if (isChangingModel != value)
                {
                    isChangingModel = value;
                    RaisePropertyChanged(nameof(IsChangingModel));
                }
            }
        }

        public bool IsChangingModelExtended { get; set; }

        /// <summary>
        /// True while SetModel is running or while some caller has set IsChangingModelExtended, so
        /// handlers can tell a model swap apart from ordinary edits.
        /// </summary>
        public bool IsModelBeingChanged() => IsChangingModel || IsChangingModelExtended;

        public bool SetModel(MatsModel newModel, bool isUndoRedo)
        {
            if (newModel == null)
            {
                throw new ArgumentNullException(nameof(newModel));
            }

            var oldModel = Model;

            IsChangingModel = true;
            try
            {
                // ModelChanging handlers run while Model still returns the old model.
                OnModelChanging(new ModelChangedEventArgs(oldModel, newModel, isUndoRedo));
                Model = newModel;
                OnModelChanged(new ModelChangedEventArgs(oldModel, newModel, isUndoRedo));
            }
            finally
            {
                // The flag is cleared even when a handler throws, so IsModelBeingChanged does not
                // stay true after a failed swap.
                IsChangingModel = false;
            }

            // Reached only when the swap threw nothing, and after the flag has been cleared.
            MatsModelHelper.PostModelChangeAction(newModel, null);

            return true;
        }

        public ProjectFormatters Formatters { get; } = new ProjectFormatters();

        public TemporaryAssignments TemporaryAssignments { get; } = new TemporaryAssignments();


        protected void OnModelChanged(ModelChangedEventArgs e) => ModelChanged?.Invoke(this, e);

        protected void OnModelChanging(ModelChangedEventArgs e) => ModelChanging?.Invoke(this, e);
    }
}
