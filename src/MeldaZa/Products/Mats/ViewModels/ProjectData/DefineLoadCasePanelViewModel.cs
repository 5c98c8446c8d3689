/*
 * Backs the load case definition panel: it exposes the project's load case list as grid rows and
 * the six load case types for selection. It also keeps load combinations and assignment flags in
 * step with edits. Adding a row creates a case with a code derived from the existing ones and a
 * zero coefficient in every service and ultimate combination. Removing an unassigned row deletes
 * its coefficients, renames later cases to close the gap and rebuilds node and shape load lookups.
 * Row additions, those removals and type changes mark the shared loadCasesContext as modified, and
 * assignment flags are recomputed on panel activation or by the refresh command.
 */
namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    using System;
    using System.Linq;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.Framework.Collections;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.Products.Mats.Views.API;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using ReportFormatting;

    internal sealed class DefineLoadCasePanelViewModel
        : DefinitionViewModelBase<LoadCaseDefinitionModel, IDefineLoadCasePanelView>,
            IDefineLoadCasePanelViewModel,
            IProjectDataPanel
    {
        #region Fields

        /// <summary>
        /// Supplies the maximum number of load cases; CanAddNewRow compares the row count against
        /// it.
        /// </summary>
        private readonly IMatsLimits matsLimits;
        private readonly ILoadCasesContext loadCasesContext;

        #endregion

        #region Constructors

        public DefineLoadCasePanelViewModel(
            Lazy<IDefineLoadCasePanelView> view,
            IViewModelServices services,
            IMatsLimits matsLimits,
            ILoadCasesContext loadCasesContext)
            : base(view, services)
        {
            // Fixed order Dead, Live, Snow, Wind, EQ, Others, each paired with its text from
            // EnumLabels, the same source the model uses for LoadCaseTypeDisplayValue.
            LoadCaseTypes = new RadObservableCollection<ComboItem<LoadCaseType>>
            {
                new ComboItem<LoadCaseType>(LoadCaseType.Dead, EnumLabels.LoadCaseTypeLabel(LoadCaseType.Dead)),
                new ComboItem<LoadCaseType>(LoadCaseType.Live, EnumLabels.LoadCaseTypeLabel(LoadCaseType.Live)),
                new ComboItem<LoadCaseType>(LoadCaseType.Snow, EnumLabels.LoadCaseTypeLabel(LoadCaseType.Snow)),
                new ComboItem<LoadCaseType>(LoadCaseType.Wind, EnumLabels.LoadCaseTypeLabel(LoadCaseType.Wind)),
                new ComboItem<LoadCaseType>(LoadCaseType.EQ, EnumLabels.LoadCaseTypeLabel(LoadCaseType.EQ)),
                new ComboItem<LoadCaseType>(LoadCaseType.Others, EnumLabels.LoadCaseTypeLabel(LoadCaseType.Others)),
            };

            this.matsLimits = matsLimits;
            this.loadCasesContext = loadCasesContext;
            this.RefreshAssignedStatusCommand = new DelegateCommand(this.MyExecuteRefreshAssignedStatusCommand);

            #region Subscribing events
            services.MessageBus.ProjectLoaded += this.MessageBus_ProjectLoaded;
            #endregion
        }
        #endregion

        #region Properties

        public DelegateCommand RefreshAssignedStatusCommand { get; }

        public RadObservableCollection<ComboItem<LoadCaseType>> LoadCaseTypes { get; }

        public override CustomObservableCollection<LoadCaseDefinitionModel> ItemsData
        {
            get
            {
                // The base class can ask for null here; otherwise the rows are the project's own
                // LoadCaseDefinitions collection, so grid edits change the project model directly.
                if (!ReturnNullItemsData)
                {
                    return this.Services.ProjectContext.Model.LoadCaseDefinitions;
                }

                return null;
            }
        }

        #endregion

        #region Methods

        protected override LoadCaseDefinitionModel CreateNewRow()
        {
            #region Implementation

            // The new code is derived from the cases already listed; the label is empty,
            // self-weight is off and the type is Others, so IsSelfWeightEnabled starts true.
            var newLoadCase = new LoadCaseDefinitionModel(UniquenessHelper.GetNextCase(this.ItemsData.Select(item => item.Case).ToList()), "", false, LoadCaseType.Others);
            // Each existing service and ultimate combination gets a coefficient of 0 for the new
            // case, so every combination holds an entry for it.
            this.AddNewLoadCaseToLoadCombinations(newLoadCase);

            this.loadCasesContext.MarkAsModified();

            return newLoadCase;
            #endregion
        }

        protected override void RemoveRow(object parameter)
        {
            #region Implementation
            // All four values are read before base.RemoveRow, so the later steps work from the
            // row, its assignment state and its position as they were when removal started.
            var selectedLoadCase = this.SelectedItem;

            var isSelectedItemAssigned = this.IsSelectedItemAssigned();
            var isFirstLoadCase = ItemsData.First() == selectedLoadCase;
            var selfWeightState = selectedLoadCase.IsSelfWeightIncluded;

            base.RemoveRow(parameter);

            // For a load case that loads still reference, the method stops here: combinations,
            // case codes and the modified flag are left untouched.
            if (isSelectedItemAssigned)
            {
                return;
            }

            this.RemoveLoadCaseFromLoadCombinations(selectedLoadCase);
            this.RefreshLoadCasesAfterRemove(selectedLoadCase.Case);

            this.loadCasesContext.MarkAsModified();

            // When the first row was removed, its self-weight flag moves to the new first row;
            // RefreshSelfWeight then clears it again if that row's type is not Dead or Others.
            if (isFirstLoadCase)
            {
                ItemsData[0].IsSelfWeightIncluded = selfWeightState;
                ItemsData[0].RefreshSelfWeight();
            }
            #endregion
        }

        protected override bool CanAddNewRow(object parameter)
        {
            // A null ItemsData makes the lifted comparison false, so adding is disabled; with a
            // limit of 10, rows can be added while there are 0 to 9.
            var addNewRowAvailable = this.ItemsData?.Count < this.matsLimits.LoadCases;
            return addNewRowAvailable;
        }

        protected override bool IsSelectedItemAssigned()
        {
            // Checks node concentrated loads and shape surface loads only; the self-weight rule in
            // MarkAssignedLoadCases does not count here.
            return
                this.Project.Model.Nodes.Any(item => item.Assignments.ConcentratedLoads.Any(load => load.LoadCase == this.SelectedItem))
                || this.Project.Model.Shapes.Any(item => item.Assignments.SurfaceLoads.Any(load => load.LoadCase == this.SelectedItem));
        }

        public override void OnPanelActivated()
        {
            base.OnPanelActivated();
            // Flags are recomputed on each activation, so they reflect the model as it stands when
            // the panel is shown.
            this.MarkAssignedLoadCases();
        }

        /// <inheritdoc />
        protected override void OnItemChanged(CollectionItemChangedEventArgs args)
        {
            // Only a type change marks the context modified; label, case and self-weight edits
            // pass straight to the base handler.
            if (args.PropertyName == "LoadCaseType")
            {
                this.loadCasesContext.MarkAsModified();
            }

            base.OnItemChanged(args);
        }

        #region Eventhandlers, Overrides & Interface Implementations
        private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            // Only new projects not seeded from template load definitions are revalidated; loaded
            // projects and template-seeded ones are left as they are.
            if (e.IsNewProject && !this.Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates)
            {
                RefreshItemsValidation();
            }
        }
        #endregion

        private void MarkAssignedLoadCases()
        {
            // The case coded "A" counts as assigned when it includes self-weight and the project
            // has at least one shape, even with no explicit loads on it.
            var gammaLoadCase = this.Project.Model.LoadCaseDefinitions.FirstOrDefault(loadCase => loadCase.Case == "A");
            var hasShapes = this.Project.Model.Shapes.Any();

            // The hash set keeps each load case once, however many loads reference it. Example:
            // definitions A with self-weight, B and C, plus one shape whose surface load uses C
            // and no node loads, give A and C assigned and B not.
            var assignedLoadCases =
                this.Project.Model.Nodes
                    .SelectMany(item => item.Assignments.ConcentratedLoads.Select(load => load.LoadCase))
                    .ToHashSet();

            assignedLoadCases.AddRange(this.Project.Model.Shapes.SelectMany(item => item.Assignments.SurfaceLoads.Select(load => load.LoadCase)));
            if (gammaLoadCase?.IsSelfWeightIncluded == true && hasShapes)
            {
                assignedLoadCases.Add(gammaLoadCase);
            }

            // Every definition is overwritten, so a case that lost its last load goes back to
            // unassigned.
            foreach (var loadCaseDefinition in this.Project.Model.LoadCaseDefinitions)
            {
                loadCaseDefinition.IsAssigned = assignedLoadCases.Contains(loadCaseDefinition);
            }
        }

        private void AddNewLoadCaseToLoadCombinations(LoadCaseDefinitionModel newLoadCase)
        {
            foreach (var sls in this.Services.ProjectContext.Model.ServiceLoadCombinationDefinitions)
            {
                sls.LoadCaseCoefficients.Add(new LoadCaseCoefficientModel(newLoadCase, 0d));
            }

            foreach (var uls in this.Services.ProjectContext.Model.UltimateLoadCombinationDefinitions)
            {
                uls.LoadCaseCoefficients.Add(new LoadCaseCoefficientModel(newLoadCase, 0d));
            }
        }

        private void RemoveLoadCaseFromLoadCombinations(LoadCaseDefinitionModel selectedLoadCase)
        {
            foreach (var sls in this.Services.ProjectContext.Model.ServiceLoadCombinationDefinitions)
            {
                // Matches are copied to a list first, so the coefficient collection is not
                // modified while it is being enumerated.
                var loadCaseCoefficients = sls.LoadCaseCoefficients.Where(item => item.LoadCase.Equals(selectedLoadCase)).ToList();
                for (int i = 0; i < loadCaseCoefficients.Count; i++)
                {
                    sls.LoadCaseCoefficients.Remove(loadCaseCoefficients[i]);
                }
            }

            foreach (var uls in this.Services.ProjectContext.Model.UltimateLoadCombinationDefinitions)
            {
                var loadCaseCoefficients = uls.LoadCaseCoefficients.Where(item => item.LoadCase.Equals(selectedLoadCase)).ToList();
                for (int i = 0; i < loadCaseCoefficients.Count; i++)
                {
                    uls.LoadCaseCoefficients.Remove(loadCaseCoefficients[i]);
                }
            }
        }

        private void RefreshLoadCasesAfterRemove(string removedLoadCase)
        {
            // Case codes are compared by the code point of their first character. Example: with
            // cases A, B, C and D, removing B leaves C and D as the greater ones, and they are
            // renamed in list order to B and C, closing the gap.
            var removedLoadCaseNumber = char.ConvertToUtf32(removedLoadCase, 0);
            var loadCasesWithGreaterCase = this.ItemsData.Where(item => char.ConvertToUtf32(item.Case, 0) > removedLoadCaseNumber).ToList();
            // The n-th greater case in ItemsData order gets the removed code plus n; each Case
            // setter also refreshes that row's display strings.
            for (int index = 0; index < loadCasesWithGreaterCase.Count; index++)
            {
                var newCase = char.ConvertFromUtf32(removedLoadCaseNumber + index);

                loadCasesWithGreaterCase[index].Case = newCase;
            }

            // Node point loads and shape surface loads are re-keyed only when some case letter changed.
            if (loadCasesWithGreaterCase.Any())
            {
                // Runs only after all renames finish, so the rebuilt lookups are taken from the
                // final codes.
                foreach (var node in this.Project.Model.Nodes)
                {
                    node.Assignments.RebuildPointLoads();
                }

                foreach (var shape in this.Project.Model.Shapes)
                {
                    shape.Assignments.UpdateDictionary();
                }
            }
        }
        /// <summary>
        /// Handler for RefreshAssignedStatusCommand; the parameter is ignored.
        /// </summary>
        private void MyExecuteRefreshAssignedStatusCommand(object parameter)
        {
            this.MarkAssignedLoadCases();
        }

        #endregion
    }
}
