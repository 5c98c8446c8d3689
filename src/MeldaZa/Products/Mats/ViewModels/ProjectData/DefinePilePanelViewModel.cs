/*
 * Runs the pile definition panel: it shows the project's pile definitions as grid rows, creates
 * new rows by copying the selected pile or taking a default one, and keeps a companion form view
 * model in step with the grid. When a pile's Type changes, it applies default dimensions and
 * refreshes the form. When a property that feeds the spring constant changes on a pile with
 * auto-calculation on and a soil set, it recomputes the constant through
 * PileSpringConstantCalculator. Each panel activation rebuilds the form view model, recalculates
 * auto-calculated constants for every pile that has a soil, and marks which piles are assigned to
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using Telerik.Windows.Controls;

using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefinePilePanelViewModel : DefinitionViewModelBase<PileDefinitionModel, IDefinePilePanelView>, IDefinePilePanelViewModel, IDefinitionPanelWithFormViewModel
    {
        #region Fields

        private IDefinePilePanelFormViewModel _formViewModel;
        readonly IMatsLimits _matsLimits;

        #endregion

        #region Constructors

        public DefinePilePanelViewModel(Lazy<IDefinePilePanelView> view, IViewModelServices services, IMatsLimits matsLimits)
            : base(view, services)
        {
            _matsLimits = matsLimits;
            FormCollapsedCommand = new DelegateCommand(ChangeLayoutOnFormCollapsed);
            services.MessageBus.ProjectLoaded += MessageBus_ProjectLoaded;
        }

        #endregion
        public IFormViewModel FormViewModel
        {
            get { return _formViewModel; }
            set
            {
                if (_formViewModel != value)
                {
                    // The "as" cast means a form view model that is not an
                    // IDefinePilePanelFormViewModel is stored as null, so the getter then returns
                    // null.
                    _formViewModel = value as IDefinePilePanelFormViewModel;
                    UpdateForm();
                    RaisePropertyChanged();
                }
            }
        }

        public DelegateCommand FormCollapsedCommand { get; set; }

        /// <summary>
        /// When ReturnNullItemsData is set, the grid gets null; otherwise it is bound to the pile
        /// definitions of the current project model.
        /// </summary>
        public override CustomObservableCollection<PileDefinitionModel> ItemsData => ReturnNullItemsData ? null : Services.ProjectContext.Model.PileDefinitions;

        protected override void RefreshFormState()
        {
            base.RefreshFormState();
            EnableDisablePanel();
        }

        protected override bool CanAddNewRow(object parameter)
        {
            // A null ItemsData makes the lifted comparison false, so no row can be added; with a
            // limit of 10 and 10 rows the result is also false.
            return ItemsData?.Count < _matsLimits.PileDefinitions;
        }

        protected override PileDefinitionModel CreateNewRow()
        {
            if (SelectedItem != null)
            {
                // Copies every value of the selected pile under the next free label; PileGeometry
                // builds a fresh geometry object, and the copy is never marked as default.
                return new PileDefinitionModel(
                    UniquenessHelper.GetNextLabel(ItemsData.Select(item => item.Label).ToList(), PileDefinition.LabelPrefix),
                    SelectedItem.PileGeometry,
                    SelectedItem.SpringConstant,
                    SelectedItem.PileMaterial,                    
                    SelectedItem.Soil,
                    SelectedItem.YoungModulus,
                    SelectedItem.IsSpringAutoCalculated,
                    false);
            }
            // With nothing selected, the default definition is used and its label is made unique
            // against the existing rows.
            var newItem = Services.DefaultDefinitions.GetDefaultPileDefinition();
            MatsModelHelper.EnsureLabelIsUnique(ItemsData, newItem, PileDefinition.LabelPrefix);
            return newItem;
        }

        protected override void InvalidateCommands()
        {
            FormCollapsedCommand.InvalidateCanExecute();
            base.InvalidateCommands();
        }

        protected override void UpdateForm()
        {
            FormViewModel?.UpdateForm();
        }

        public override bool CheckHasErrors()
        {
            // A missing form view model counts as having no errors, so only the base check
            // decides.
            return base.CheckHasErrors() || (FormViewModel?.HasErrors ?? false) || (FormViewModel?.HasBindingErrors ?? false);
        }

        protected override void OnItemChanged(CollectionItemChangedEventArgs args)
        {
            base.OnItemChanged(args);
            if (args.PropertyName == nameof(PileDefinitionModel.Type))
            {
                // While the selection itself is changing, the Type notification must not overwrite
                // the dimensions of the newly selected pile with defaults.
                if (!ChangingSelectedItem)
                {
                    MatsModelDefaults.ApplyDefaultPileDimensions(SelectedItem, Project.Model);
                }

                UpdateForm();
                Grid.CancelEdit();
            }
            else if (CheckIfChangedPropertyAffectingSpringConstant(args) && CheckIfCanCalculateSpringConstant())
            {
                if (SelectedItem.IsSpringAutoCalculated)
                {
                    var invalidProperties = SelectedItem.GetValidationErrors();
                    // Recalculates only when the pile has no validation errors, or when its only
                    // error is keyed "SpringConstant", since that value is about to be replaced;
                    // otherwise it returns without refreshing the form.
                    if (invalidProperties.Any() == false || (invalidProperties.Count == 1 && invalidProperties.ContainsKey("SpringConstant")))
                    {
                        CalculatePileSpringConstant(SelectedItem);
                    }
                    else
                    {
                        return;
                    }
                }

                // Passing true asks the form for a refresh after a spring constant recalculation.
                _formViewModel?.UpdateForm(true);
            }
        }

        protected override void OnItemsCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnItemsCollectionChanged(args);
            EnableDisablePanel();
        }

        public override void OnPanelActivated()
        {
            base.OnPanelActivated();

            // Keeps the old form's expanded state and detaches its event handlers before the form
            // is replaced; a panel with no earlier form starts expanded.
            bool? isFormExpanded = FormViewModel?.IsFormExpanded;
            (FormViewModel as DefinePilePanelFormViewModel)?.UnsubscribeAllEvents();
            FormViewModel = null;

            FormViewModel = new DefinePilePanelFormViewModel(this, View.FormView)
            {
                IsFormExpanded = isFormExpanded ?? true
            };

            EnableDisablePanel();

            // Labels referenced by any node's assignments; each pile's IsAssigned flag is set by
            // whether its label is in this set.
            HashSet<string> assignedLabels = Project.Model.Nodes.Select(item => item.Assignments.PileLabel).ToHashSet();
            foreach (var pile in Project.Model.PileDefinitions)
            {
                // Only piles with auto-calculation on and a soil set are recalculated, the same
                // conditions that CheckIfCanCalculateSpringConstant requires for the selected
                // item.
                if (pile.IsSpringAutoCalculated && pile.Soil != null)
                {
                    CalculatePileSpringConstant(pile);
                }

                pile.IsAssigned = assignedLabels.Contains(pile.Label);
                pile.RefreshAllProperties();
            }

            UpdateForm();
        }

        protected override void OnViewInitialized(IDefinePilePanelView view)
        {
            base.OnViewInitialized(view);

            // Keeps the current selection, or selects the last row; an empty collection leaves the
            // selection null.
            SelectedItem = SelectedItem ?? ItemsData.LastOrDefault();

            if (SelectedItem != null)
            {
                Grid.ScrollIntoView(SelectedItem);
            }

            UpdateForm();
        }

        protected override bool IsSelectedItemAssigned()
        {
            var result = Project.Model.Nodes.Any(item => string.Equals(SelectedItem.Label, item.Assignments?.PileLabel));
            return result;
        }

        private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            // A new project whose definitions were not loaded from templates gets its items
            // validated again.
            if (e.IsNewProject && Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates == false)
            {
                RefreshItemsValidation();
            }
        }

        private void EnableDisablePanel()
        {
            // Passes true when there are no rows or ItemsData is null, and false otherwise.
            FormViewModel?.ChangeControlsVisibility((ItemsData?.Count ?? 0) <= 0);
        }

        private void ChangeLayoutOnFormCollapsed(object parameter)
        {
            if (SelectedItem != null)
            {
                Grid.ScrollIntoView(SelectedItem);
            }
            FormViewModel?.ChangeFormVisibility();
        }

        private void CalculatePileSpringConstant(PileDefinitionModel pile, MatsModel model = null)
        {
            var springConstantCalculator = new PileSpringConstantCalculator(Project.Model);
            var calculatedConstant = springConstantCalculator.CalculateSpringConstant(pile, model);
            // A value is written only when the calculator returns one that differs by more than
            // 0.01; for example, a stored 100.000 with a calculated 100.005 stays unchanged.
            if (calculatedConstant.HasValue && Math.Abs(calculatedConstant.Value - pile.SpringConstant) > 0.01)
            {
                pile.SpringConstant = calculatedConstant.Value;
            }
        }

        private bool CheckIfChangedPropertyAffectingSpringConstant(CollectionItemChangedEventArgs args)
        {
            // SpringConstant itself is not in this list, so writing it does not start another
            // recalculation; Embedment and PileMaterial are also absent, and Type is handled by
            // its own branch in OnItemChanged.
            return args.PropertyName == nameof(PileDefinitionModel.DimensionA) ||
                   args.PropertyName == nameof(PileDefinitionModel.DimensionB) ||
                   args.PropertyName == nameof(PileDefinitionModel.DimensionC) ||
                   args.PropertyName == nameof(PileDefinitionModel.DimensionD) ||
                   args.PropertyName == nameof(PileDefinitionModel.Length) ||
                   args.PropertyName == nameof(PileDefinitionModel.Soil) ||
                   args.PropertyName == nameof(PileDefinitionModel.YoungModulus) ||
                   args.PropertyName == nameof(PileDefinitionModel.IsSpringAutoCalculated);
        }

        private bool CheckIfCanCalculateSpringConstant()
        {
            return SelectedItem != null && SelectedItem.IsSpringAutoCalculated && SelectedItem.Soil != null;
        }
    }
}
