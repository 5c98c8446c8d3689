/*
 * Drives the design-parameters panel: a grid of DesignParametersDefinitionModel items from the
 * current project plus a separate form view model bound to the selected row. Each panel activation
 * creates a new form, keeps the previous form's expanded state, and recomputes each definition's
 * IsAssigned flag from the slab definitions that reference it. Grid changes, activation and
 * form-state refreshes all call EnableDisablePanel, which tells the form whether any items exist.
 * New rows either copy the selected row's numbers under the next free label or start from the
 * default definition, and their count is capped by IMatsLimits.
 */
using System;
using System.Linq;

using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Views.API;

using MeldaZa.Products.Mats.Model.Validation.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    /// <seealso cref="T:MeldaZa.Products.Mats.ViewModels.Core.API.IViewModel{MeldaZa.Products.Mats.Views.API.IDefineDesignParametersPanelView}" />
    /// <seealso cref="T:MeldaZa.Products.Mats.ViewModels.ProjectData.Core.DefinitionViewModelBase{MeldaZa.Products.Mats.Model.Entities.DesignParametersDefinitionModel, MeldaZa.Products.Mats.Views.API.IDefineDesignParametersPanelView}" />
    /// <seealso cref="T:MeldaZa.Products.Mats.ViewModels.ProjectData.API.IDefineDesignParametersPanelViewModel" />
    internal sealed class DefineDesignParametersPanelViewModel : DefinitionViewModelBase<DesignParametersDefinitionModel, IDefineDesignParametersPanelView>,
                                                                 IDefineDesignParametersPanelViewModel, IDefinitionPanelWithFormViewModel
    {
        #region Fields

        /// <summary>
        /// The form paired with the grid; it is replaced on each panel activation and may be null
        /// before the first one.
        /// </summary>
        private IFormViewModel formViewModel;
        /// <summary>
        /// Supplies the maximum number of design parameter definitions that CanAddNewRow allows.
        /// </summary>
        private readonly IMatsLimits matsLimits;

        #endregion

        #region Constructors

        public DefineDesignParametersPanelViewModel(Lazy<IDefineDesignParametersPanelView> view, IViewModelServices services, IMatsLimits matsLimits)
            : base(view, services)
        {
            this.matsLimits = matsLimits;
            this.FormCollapsedCommand = new DelegateCommand(this.ChangeLayoutOnFormCollapsed);
            // The ProjectLoaded subscription lets new projects revalidate their items (see
            // MessageBus_ProjectLoaded).
            services.MessageBus.ProjectLoaded += this.MessageBus_ProjectLoaded;
        }

        #endregion

        #region IDefineDesignParametersPanelViewModel Members

        public IFormViewModel FormViewModel
        {
            get => this.formViewModel;
            set
            {
                // Only a different reference triggers the form refresh and change notification, so
                // assigning the same form again does nothing.
                if (this.formViewModel != value)
                {
                    this.formViewModel = value;
                    this.UpdateForm();
                    this.RaisePropertyChanged(nameof(this.FormViewModel));
                }
            }
        }

        public DelegateCommand FormCollapsedCommand { get; set; }

        #endregion

        #region Overridden

        /// <summary>
        /// Yields null while ReturnNullItemsData is set, so callers in this class guard it with ?.
        /// where a null is possible.
        /// </summary>
        public override CustomObservableCollection<DesignParametersDefinitionModel> ItemsData => this.ReturnNullItemsData
                   ? null
                   : this.Services.ProjectContext.Model.DesignParametersDefinitions;

        protected override string DefinitionIsUsedOrAssignedMessage =>
            $"{Strings.StringDefinitionUsedInTheModelOrOtherDefinitionSCannotBeDeleted.Dot()}";

        protected override void RefreshFormState()
        {
            base.RefreshFormState();
            this.EnableDisablePanel();
        }

        protected override bool CanAddNewRow(object parameter)
        {
            // When ItemsData is null, the lifted comparison of a null count against the limit is
            // false, so no row can be added. With a limit of 10, nine rows allow adding and ten
            // rows do not.
            return this.ItemsData?.Count < this.matsLimits.DesignParameterDefinitions;
        }

        public override bool CheckHasErrors()
        {
            var baseResult = base.CheckHasErrors();
            // A missing form counts as having no errors; otherwise either validation or binding
            // errors on the form make the panel report errors.
            var formResult = (this.FormViewModel?.HasErrors ?? false) || (this.FormViewModel?.HasBindingErrors ?? false);
            return baseResult || formResult;
        }

        public override void OnPanelActivated()
        {
            base.OnPanelActivated();
            // The previous form's expanded state is read before it is discarded, and a first
            // activation with no form defaults to expanded.
            var isFormExpanded = this.FormViewModel?.IsFormExpanded;
            (this.FormViewModel as DefineDesignParametersPanelFormViewModel)?.UnsubscribeAllEvents();
            // Clearing the property first raises a change notification for null before the new
            // form is assigned.
            this.FormViewModel = null;
            this.FormViewModel = new DefineDesignParametersPanelFormViewModel(this, this.View.FormView) { IsFormExpanded = isFormExpanded ?? true};
            //Ensure IsAssigned
            var assignedDesignParameters = this.Project.Model.SlabDefinitions
                                               .Select(item => item.DesignParameters)
                                               .ToHashSet();
            // Flags every definition that at least one slab definition references, and clears the
            // flag on the rest.
            foreach (var item in this.Project.Model.DesignParametersDefinitions)
            {
                item.IsAssigned = assignedDesignParameters.Contains(item);
            }
            // Runs after the IsAssigned refresh so the form reflects the new flags.
            this.UpdateForm();
            this.EnableDisablePanel();
        }

        protected override DesignParametersDefinitionModel CreateNewRow()
        {
            // With a selected row, the new row copies its five numbers and takes the next label
            // after the existing labels with the definition prefix.
            if (this.SelectedItem != null)
            {
                return new DesignParametersDefinitionModel(
                    this.ItemsData.Select(item => item.Label).ToList().GetNextLabel(DesignParametersDefinition.LabelPrefix),
                    this.SelectedItem.Ratio, this.SelectedItem.TopLayerX, this.SelectedItem.TopLayerY,
                    this.SelectedItem.BottomLayerX, this.SelectedItem.BottomLayerY);
            }
            // Without a selection, the default definition is used and its label is adjusted
            // against the existing items so it does not collide.
            var result = this.Services.DefaultDefinitions.GetDefaultDesignParametersDefinition();
            MatsModelHelper.EnsureLabelIsUnique(this.ItemsData, result, DesignParametersDefinition.LabelPrefix);
            return result;
        }

        protected override void InvalidateCommands()
        {
            // The form-collapse command is re-evaluated before the base class commands.
            this.FormCollapsedCommand.InvalidateCanExecute();
            base.InvalidateCommands();
        }

        protected override void UpdateForm()
        {
            this.FormViewModel?.UpdateForm();
        }

        protected override void OnItemsCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            base.OnItemsCollectionChanged(args);
            // Adding or removing rows can change whether any items exist, so the form's controls
            // are updated after each change.
            this.EnableDisablePanel();
        }

        protected override void OnViewInitialized(IDefineDesignParametersPanelView view)
        {
            base.OnViewInitialized(view);
            // An existing selection is kept; otherwise the last item is selected, and an empty
            // list leaves the selection null.
            this.SelectedItem = this.SelectedItem ?? this.ItemsData.LastOrDefault();
            if (this.SelectedItem != null)
            {
                this.Grid.ScrollIntoView(this.SelectedItem);
            }

            this.UpdateForm();
        }

        protected override bool IsSelectedItemAssigned()
        {
            // Uses the same slab-reference test as the IsAssigned loop in OnPanelActivated, but
            // only for the selected item.
            return this.Project.Model.SlabDefinitions.Select(item => item.DesignParameters).Contains(this.SelectedItem);
        }

        #endregion

        #region Ps

        private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            // Revalidates only for newly created projects whose definitions are not loaded from
            // templates at startup.
            if (e.IsNewProject && !this.Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates)
            {
                this.RefreshItemsValidation();
            }
        }

        /// <summary>
        /// Scrolls the selected row into view, then asks the form to toggle its visibility.
        /// </summary>
        private void ChangeLayoutOnFormCollapsed(object parameter)
        {
            if (this.SelectedItem != null)
            {
                this.Grid.ScrollIntoView(this.SelectedItem);
            }

            this.FormViewModel?.ChangeFormVisibility();
        }

        private void EnableDisablePanel()
        {
            // Passes true when there are no items, including when ItemsData is null.
            this.FormViewModel?.ChangeControlsVisibility((this.ItemsData?.Count ?? 0) <= 0);
        }

        #endregion
    }
}
