/*
 * Runs the ultimate load combinations grid through its own ItemsData field, which is re-pointed at
 * the project's ultimate combination list each time the panel activates so that the grid rebinds.
 * When the view reports that its columns no longer match the load cases, the panel rebuilds them
 * while IsLoading blocks adding, removing and generating, and a callback queued on the application
 * thread clears IsLoading afterwards. Generating converts the project's load cases to storage
 * entities and rejects sets with no Dead case or only Others cases. It asks before replacing
 * existing rows, then refills the collection from the calculator results for the project's design
 * code. The count limits cover service and ultimate combinations together.
 */
#nullable disable

using System;
using System.Linq;
using System.Windows;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Storage;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using MeldaZa.CoreAssets.GUI.Framework.Tools;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefineUltimateLoadCombinationPanelViewModel :
        DefinitionViewModelBase<LoadCombinationDefinitionModel, IDefineUltimateLoadCombinationPanelView>,
        IDefineUltimateLoadCombinationPanelViewModel
    {
        /// <summary>
        /// True from the start of a column rebuild until the queued reset runs.
        /// </summary>
        private bool isLoading;
        private readonly IMatsLimits matsLimits;
        private readonly ILoadCasesContext loadCasesContext;
        /// <summary>
        /// Starts empty rather than null, so ItemsData is non-null until something assigns null.
        /// </summary>
        private CustomObservableCollection<LoadCombinationDefinitionModel> itemsData = new();

        public DefineUltimateLoadCombinationPanelViewModel(Lazy<IDefineUltimateLoadCombinationPanelView> view,
            IViewModelServices services,
            IMatsLimits matsLimits, ILoadCasesContext loadCasesContext)
            : base(view, services)
        {
            this.matsLimits = matsLimits;
            this.loadCasesContext = loadCasesContext;
            // The command's CanExecute reads IsLoading, which is why the IsLoading setter calls
            // InvalidateCommands.
            GenerateCombinationsCommand = new DelegateCommand(ExecuteGenerateCombinationsCommand, CanExecuteGenerateCombinationsCommand);
        }

        public bool IsLoading
        {
            get => isLoading;
            set
            {
                // Assigning the current value raises no events and does not touch the commands.
                if (isLoading != value)
                {
                    // when loading is changed we need te update all command execution
                    RaisePropertyChanging(nameof(IsLoading));
                    isLoading = value;
                    InvalidateCommands();
                    RaisePropertyChanged(nameof(IsLoading));
                }
            }
        }

        public DelegateCommand GenerateCombinationsCommand { get; }

        public override CustomObservableCollection<LoadCombinationDefinitionModel> ItemsData
        {
            get => itemsData;
            set
            {
                // The old collection is unsubscribed before the new one is subscribed, so handlers
                // stay only on the bound collection. Reassigning the same instance is ignored
                // entirely.
                if (ReferenceEquals(itemsData, value))
                    return;
                UnsubscribeItemsDataEvents();
                itemsData = value;
                SubscribeItemsDataEvents(false);
                RaisePropertyChanged(nameof(ItemsData));
            }
        }

        /// <summary>
        /// Example: a limit of 50 with 20 service and 30 ultimate combinations gives 50 &lt; 50,
        /// which is false, so adding is disabled.
        /// </summary>
        protected override bool CanAddNewRow(object parameter)
            => (Project.Model.ServiceLoadCombinationDefinitions.Count + Project.Model.UltimateLoadCombinationDefinitions.Count < matsLimits.TotalLoadCombinations) && !IsLoading;

        protected override bool CanRemoveRow(object parameter) => base.CanRemoveRow(parameter) && !IsLoading;

        protected override void InvalidateCommands()
        {
            GenerateCombinationsCommand.InvalidateCanExecute();
            // It's important to call InvalidateCanExecute after GenerateCombinationsCommand.InvalidateCanExecute(), he performs disable the button
            base.InvalidateCommands();
        }

        protected override void ExecuteAddNewRowCommand(object parameter)
        {
            // A second cap uses MatsGlobalInfo.MaxNumberOfLoadCombinations. With a maximum of 100
            // and 60 ultimate plus 40 service combinations, the user gets an error dialog and no
            // row is added.
            if (Project.Model.UltimateLoadCombinationDefinitions.Count + Project.Model.ServiceLoadCombinationDefinitions.Count >= MatsGlobalInfo.MaxNumberOfLoadCombinations)
            {
                var message = CoreAssets.Localizer.Strings.StringCannotInsertAnyMoreLoadCombinations.Dot(true) + Environment.NewLine +
                               CoreAssets.Localizer.Strings.String0LoadCombinationsServiceAndUltimateAlreadyDefined.FormatText(MatsGlobalInfo.MaxNumberOfLoadCombinations).Dot();

                Services.DialogService.Show(Services.WindowLocator.GetActiveWindow(),
                    message, MatsGlobalInfo.ShortName,
                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK,
                    MessageBoxOptions.None);
                return;
            }
            base.ExecuteAddNewRowCommand(parameter);
        }

        protected override LoadCombinationDefinitionModel CreateNewRow()
        {
            string label = LoadCombinationDefinition.UltimateLabelPrefix;
            // Each coefficient is rebuilt as a new LoadCaseCoefficientModel, so the copied row
            // does not share coefficient objects with the selected row.
            if (SelectedItem != null)
                return new LoadCombinationDefinitionModel(
                    CoreAssets.Infrastructure.Helpers.UniquenessHelper.GetNextLabel(ItemsData.Select(item => item.Label).ToList(), label),
                    SelectedItem.LoadCombinationLevel,
                    SelectedItem.LoadCaseCoefficients.Select(item => new LoadCaseCoefficientModel(item.LoadCase, item.Coefficient)).ToList());

            // Without a selection, the row starts at Ultimate level with one coefficient entry
            // added for each project load case.
            var newItem = new LoadCombinationDefinitionModel(
                CoreAssets.Infrastructure.Helpers.UniquenessHelper.GetNextLabel(ItemsData.Select(item => item.Label).ToList(), label),
                LoadCombinationLevel.Ultimate,
                new List<LoadCaseCoefficientModel>());
            foreach (var loadCaseDefinitionModel in Services.ProjectContext.Model.LoadCaseDefinitions)
            {
                newItem.AddLoadCaseCoefficient(loadCaseDefinitionModel);
            }
            return newItem;
        }

        public override void OnPanelActivated()
        {
            SubscribeItemsDataEvents(false);//local instance evens will not be updated, because after the ReturnProxyOnGetOperation will be changed, otherwise we get unexpected exceptions during normally operations

            if (ItemsData == null)
            {
                // reassign items data from project in order to update proxies
                ItemsData = Project.Model.UltimateLoadCombinationDefinitions;
            }
            loadCasesContext.UltimateLoadCombinationsVisited = true;
            // The view decides from the current load case definitions whether its per-load-case
            // columns must be rebuilt.
            if (View.CheckIfShouldUpdateColumns(Services.ProjectContext.Model.LoadCaseDefinitions))
            {
                IsLoading = true;
                // An empty collection is bound while the columns change, so the grid holds no rows
                // during UpdateColumns. The project list is bound again once the columns exist.
                ItemsData = new CustomObservableCollection<LoadCombinationDefinitionModel>();
                // Tells the view to re-read the selection after its item source was swapped out.
                RaisePropertyChanged(nameof(SelectedItem));
                View.UpdateColumns(Services.ProjectContext.Model.LoadCaseDefinitions);
                ItemsData = Project.Model.UltimateLoadCombinationDefinitions;
                LayoutHelper.BeginInvokeOnApplicationThread(() => Services.DialogService.InvalidateWindow(View.DefinitionGrid.ParentOfType<Window>()));
                // IsLoading is cleared later on the application thread rather than immediately, so
                // the commands stay disabled until that callback runs.
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    IsLoading = false;
                });
            }
            else
            {
                // Going through an empty collection defeats the ReferenceEquals check in the
                // ItemsData setter. Without it, assigning the project list that is already bound
                // would do nothing, and the grid would not rebind or resubscribe.
                ItemsData = new CustomObservableCollection<LoadCombinationDefinitionModel>();
                SelectedItem = null; // Bug: Item is not deselected when ItemsSource changes.
                // reassign items data from project in order to update proxies
                ItemsData = Project.Model.UltimateLoadCombinationDefinitions;
                LayoutHelper.BeginInvokeOnApplicationThread(() => Services.DialogService.InvalidateWindow(View.DefinitionGrid.ParentOfType<Window>()));
            }
        }

        private bool CanExecuteGenerateCombinationsCommand(object obj) => !IsLoading;

        private void ExecuteGenerateCombinationsCommand(object parameter)
        {
            // The collection is captured once, so the confirmation, clearing and refilling all act
            // on this instance.
            var items = ItemsData;
            try
            {
                var loadCaseDefinitions = Services.ProjectContext.Model.LoadCaseDefinitions
                    .Select(StorageConversionHelper.Convert).ToList();
                // All returns true on an empty list, so a project with no load cases gets this
                // message.
                if (loadCaseDefinitions.All(item => item.LoadCaseType == LoadCaseType.Others))
                {
                    string message = $"{CoreAssets.Localizer.Strings.StringCannotUpdateLoadCombinations_COLON}" + Environment.NewLine + Environment.NewLine +
                                      CoreAssets.Localizer.Strings.StringCannotUpdateLoadCombinationsWhenTypeOfAllLoadCasesIsOthers.Dot();

                    Services.DialogService.Show(Services.WindowLocator.GetActiveWindow(),
                        message, MatsGlobalInfo.ShortName,
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK,
                        MessageBoxOptions.None);
                    return;
                }

                // This check is reached only when some case is not Others; it still requires at
                // least one Dead case.
                if (loadCaseDefinitions.All(item => item.LoadCaseType != LoadCaseType.Dead))
                {
                    string message = $"{CoreAssets.Localizer.Strings.StringCannotUpdateLoadCombinations_COLON}" + Environment.NewLine + Environment.NewLine +
                                      CoreAssets.Localizer.Strings.StringCannotUpdateLoadCombinationsWhenLoadCaseTypeDeadIsNotPresent.Dot();

                    Services.DialogService.Show(Services.WindowLocator.GetActiveWindow(),
                        message, MatsGlobalInfo.ShortName,
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK,
                        MessageBoxOptions.None);
                    return;
                }

                // Confirmation is asked only when rows exist. Cancel or closing the dialog leaves
                // the rows untouched.
                if (items.Any() && Services.DialogService.Show(Services.WindowLocator.GetActiveWindow(),
                    CoreAssets.Localizer.Strings.StringAllExistingLoadCombinationsWillBeRemoved.Dot(),
                    MatsGlobalInfo.ShortName, MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.OK,
                    MessageBoxOptions.None) != MessageBoxResult.OK)
                    return;

                var loadCombinationsCalculator =
                    new LoadCombinationsCalculator();
                var result = loadCombinationsCalculator.GenerateUltimateCombinations(loadCaseDefinitions,
                    Services.ProjectContext.Model.ModelInfo.DesignCode);

                // Each generated storage combination is wrapped in a model built against the
                // project's load case definitions.
                items.Clear();
                items.AddRange(result.Select(item => new LoadCombinationDefinitionModel(item, Services.ProjectContext.Model.LoadCaseDefinitions)));
            }
            catch (Exception exception)
            {
                // Failures during conversion, generation or refilling are all reported through the
                // errors handler instead of propagating.
                Services.ErrorsHandler.HandleUnexpectedException(CoreAssets.Localizer.Strings.StringCouldNotGenerateCombinations.Dot(), exception, Services.ApplicationInfo.AppInfo());
            }
        }
    }
}
