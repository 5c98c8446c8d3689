/*
 * View model for the grid that edits a project's service load combinations; ItemsData normally
 * points at the project model's ServiceLoadCombinationDefinitions collection, so grid edits change
 * the project directly. On each activation the panel swaps ItemsData to an empty collection and
 * back. When the view reports that its load case columns are out of date, the columns are rebuilt
 * while the empty collection is shown. The IsLoading flag is set during that rebuild and disables
 * adding, removing and generating rows until a queued callback clears it. The generate command
 * checks the project's load case types, asks before discarding existing rows, and refills the
 * current collection with calculator output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using JetBrains.Annotations;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefineServiceLoadCombinationPanelViewModel : DefinitionViewModelBase<LoadCombinationDefinitionModel, IDefineServiceLoadCombinationPanelView>, ProjectData.API.IDefineServiceLoadCombinationPanelViewModel
    {
        #region Mutable members
        /// <summary>
        /// Starts as an empty collection, so the null check in OnPanelActivated only fires if
        /// ItemsData has been set to null elsewhere.
        /// </summary>
        private CustomObservableCollection<LoadCombinationDefinitionModel> itemsData = new CustomObservableCollection<LoadCombinationDefinitionModel>();
        private bool isLoading;
        private readonly IMatsLimits matsLimits;
        private readonly ILoadCasesContext loadCasesContext;
        #endregion

        public DefineServiceLoadCombinationPanelViewModel([NotNull] Lazy<IDefineServiceLoadCombinationPanelView> view, [NotNull] IViewModelServices services, IMatsLimits matsLimits, [NotNull] ILoadCasesContext loadCasesContext)
            : base(view, services)
        {
            this.matsLimits = matsLimits;
            this.loadCasesContext = loadCasesContext;
            this.GenerateCombinationsCommand = new DelegateCommand(ExecuteGenerateCombinationsCommand, CanExecuteGenerateCombinationsCommand);
        }

        public bool IsLoading
        {
            get
            {
                return this.isLoading;
            }
            set
            {
                if (this.isLoading != value)
                {
                    this.RaisePropertyChanging(nameof(this.IsLoading));
                    this.isLoading = value;
                    // Commands are re-evaluated before the change notification, so their enabled
                    // state already matches the new flag.
                    this.InvalidateCommands();
                    this.RaisePropertyChanged(nameof(this.IsLoading));
                }
            }
        }

        public DelegateCommand GenerateCombinationsCommand { get; private set; }

        public override CustomObservableCollection<LoadCombinationDefinitionModel> ItemsData
        {
            get
            {
                return this.itemsData;
            }
            set
            {
                if (this.itemsData != value)
                {
                    // Event handlers are moved from the old collection to the new one, so the view
                    // model never listens to a collection it no longer shows.
                    this.UnsubscribeItemsDataEvents();
                    this.itemsData = value;
                    this.SubscribeItemsDataEvents(false);
                    this.RaisePropertyChanged(nameof(this.ItemsData));
                }
            }
        }

        protected override void InvalidateCommands()
        {
            // Adds the generate command to the set of commands the base class re-evaluates.
            this.GenerateCombinationsCommand.InvalidateCanExecute();
            base.InvalidateCommands();
        }

        protected override void ExecuteAddNewRowCommand(object parameter)
        {
            // checked limits
            if (this.Project.Model.UltimateLoadCombinationDefinitions.Count + this.Project.Model.ServiceLoadCombinationDefinitions.Count >= MatsGlobalInfo.MaxNumberOfLoadCombinations)
            {
                string message = Strings.StringCannotInsertAnyMoreLoadCombinations.Dot(true)
                                 + Environment.NewLine + StringExtensions.FormatText(Strings.String0LoadCombinationsServiceAndUltimateAlreadyDefined, MatsGlobalInfo.MaxNumberOfLoadCombinations)
                    .Dot();
                this.Services.DialogService.Show(this.Services.WindowLocator.GetActiveWindow(), message, MatsGlobalInfo.ShortName, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            base.ExecuteAddNewRowCommand(parameter);
        }

        protected override LoadCombinationDefinitionModel CreateNewRow()
        {
            // With a row selected, the new row copies that row's level and coefficients into new
            // coefficient objects, so editing the new row leaves the selected row unchanged.
            if (this.SelectedItem != null)
            {
                return new LoadCombinationDefinitionModel(UniquenessHelper.GetNextLabel(
                        ItemsData.Select(item => item.Label).ToList(),
                        LoadCombinationDefinition.ServiceLabelPrefix),
                    this.SelectedItem.LoadCombinationLevel,
                    this.SelectedItem.LoadCaseCoefficients.Select(item => new LoadCaseCoefficientModel(item.LoadCase, item.Coefficient)).ToList());
            }
            else
            {
                var result = new LoadCombinationDefinitionModel(UniquenessHelper.GetNextLabel(
                        ItemsData.Select(item => item.Label).ToList(),
                        LoadCombinationDefinition.ServiceLabelPrefix), LoadCombinationLevel.Service, new List<LoadCaseCoefficientModel>());
                // With no selection, the row starts at the Service level and gets one coefficient
                // per project load case.
                foreach (LoadCaseDefinitionModel loopDef in Services.ProjectContext.Model.LoadCaseDefinitions)
                {
                    result.AddLoadCaseCoefficient(loopDef);
                }
                return result;
            }
        }

        public override void OnPanelActivated()
        {
            // Subscribes before ItemsData can be replaced, since the ItemsData setter unsubscribes
            // from the outgoing collection.
            this.SubscribeItemsDataEvents(false);
            if (ItemsData == null)
            {
                ItemsData = Project.Model.ServiceLoadCombinationDefinitions;
            }
            this.loadCasesContext.ServiceLoadCombinationsVisited = true;
            if (View.CheckIfShouldUpdateColumns(Services.ProjectContext.Model.LoadCaseDefinitions))
            {
                this.IsLoading = true;
                // The grid is given an empty collection while its columns are rebuilt against the
                // current load cases, and the project's collection is reattached afterwards.
                ItemsData = new CustomObservableCollection<LoadCombinationDefinitionModel>();
                this.RaisePropertyChanged(nameof(this.SelectedItem));
                this.View.UpdateColumns(this.Services.ProjectContext.Model.LoadCaseDefinitions);
                ItemsData = this.Project.Model.ServiceLoadCombinationDefinitions;
                LayoutHelper.BeginInvokeOnApplicationThread(() => this.Services.DialogService.InvalidateWindow(View.DefinitionGrid.ParentOfType<Window>()));
                // IsLoading is cleared through a queued callback rather than directly, so commands
                // stay disabled until the queued work runs.
                LayoutHelper.BeginInvokeOnApplicationThread(() => this.IsLoading = false);
            }
            else
            {
                // Even without a column rebuild, the collection is swapped out and back and the
                // selection is cleared, which makes the grid reload its rows.
                ItemsData = new CustomObservableCollection<LoadCombinationDefinitionModel>();
                this.SelectedItem = null;
                ItemsData = this.Project.Model.ServiceLoadCombinationDefinitions;
                LayoutHelper.BeginInvokeOnApplicationThread(() => this.Services.DialogService.InvalidateWindow(View.DefinitionGrid.ParentOfType<Window>()));
            }
        }

        protected override bool CanAddNewRow(object parameter)
        {
            int count = this.Project.Model.ServiceLoadCombinationDefinitions.Count + this.Project.Model.UltimateLoadCombinationDefinitions.Count;
            // Uses matsLimits.TotalLoadCombinations, not the MatsGlobalInfo limit checked in
            // ExecuteAddNewRowCommand, and is always false while loading.
            return count < this.matsLimits.TotalLoadCombinations && !IsLoading;
        }

        protected override bool CanRemoveRow(object parameter)
        {
            return base.CanRemoveRow(parameter) && !IsLoading;
        }

        private bool CanExecuteGenerateCombinationsCommand(object obj)
        {
            return !IsLoading;
        }

        private void ExecuteGenerateCombinationsCommand(object parameter)
        {
            // Keeps a reference to the shown collection, so the results replace its contents in
            // place rather than replacing the collection.
            var currentCombinations = ItemsData;
            try
            {
                // The calculator works on storage-model load cases, so each definition model is
                // converted first.
                List<LoadCaseDefinition> loadCases =
                    Services.ProjectContext.Model.LoadCaseDefinitions.Select(StorageConversionHelper.Convert).ToList();
                // Generation needs at least one load case typed Dead and at least one not typed
                // Others; an empty load case list fails the first check, because All is true on an
                // empty sequence.
                if (loadCases.All(item => item.LoadCaseType == LoadCaseType.Others))
                {
                    string message =
                        $"{Strings.StringCannotUpdateLoadCombinations_COLON}{Environment.NewLine}{Environment.NewLine}{Strings.StringCannotUpdateLoadCombinationsWhenTypeOfAllLoadCasesIsOthers.Dot()}";
                    Services.DialogService.Show(Services.WindowLocator.GetActiveWindow(), message,
                        MatsGlobalInfo.ShortName, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK,
                        MessageBoxOptions.None);
                    return;
                }

                if (loadCases.All(item => item.LoadCaseType != LoadCaseType.Dead))
                {
                    string message =
                        $"{Strings.StringCannotUpdateLoadCombinations_COLON}{Environment.NewLine}{Environment.NewLine}{Strings.StringCannotUpdateLoadCombinationsWhenLoadCaseTypeDeadIsNotPresent.Dot()}";
                    Services.DialogService.Show(Services.WindowLocator.GetActiveWindow(), message,
                        MatsGlobalInfo.ShortName, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK,
                        MessageBoxOptions.None);
                    return;
                }

                // Confirmation is requested only when rows exist; any answer other than OK leaves
                // them untouched.
                if (currentCombinations.Any() && (Services.DialogService.Show(
                    Services.WindowLocator.GetActiveWindow(), Strings.StringAllExistingLoadCombinationsWillBeRemoved.Dot(),
                    MatsGlobalInfo.ShortName, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK) != MessageBoxResult.OK))
                {
                    return;
                }

                var calculator = new LoadCombinationsCalculator();
                // The calculator receives the load cases and the project's design code.
                var combinations = calculator.GenerateServiceCombinations(loadCases, Services.ProjectContext.Model.ModelInfo.DesignCode);

                currentCombinations.Clear();
                // Each generated combination is mapped back to the project's definition models
                // through the internal constructor, which drops any coefficient whose load case
                // has no matching model.
                currentCombinations.AddRange(combinations.Select(item =>
                    new LoadCombinationDefinitionModel(item, Services.ProjectContext.Model.LoadCaseDefinitions)));
            }
            catch (Exception ex)
            {
                // Any exception from the checks, the calculation or the refill is reported here
                // instead of propagating to the command.
                Services.ErrorsHandler.HandleUnexpectedException(
                    Strings.StringCouldNotGenerateCombinations.Dot(), ex,
                    Services.ApplicationInfo.AppInfo());
            }
        }

    }
}
