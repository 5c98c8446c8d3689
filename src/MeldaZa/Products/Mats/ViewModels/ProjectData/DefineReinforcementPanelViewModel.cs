/*
 * Drives the reinforcement definitions grid, which reads and edits the project model's
 * reinforcement list directly rather than a local copy. New rows either copy the selected row's
 * yield strength and Young's modulus or start from the default reinforcement definition, and in
 * both cases get a label that is unique within the grid under the reinforcement label prefix. A
 * definition counts as assigned when some slab definition references it; that check blocks
 * deletion and sets each item's IsAssigned flag when the panel opens. Loading a new project that
 * does not take its definitions from templates triggers revalidation of the items.
 */
#nullable disable

using System;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.CoreAssets.AppManager.Mats.Core;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefineReinforcementPanelViewModel : DefinitionViewModelBase<ReinforcementDefinitionModel, IDefineReinforcementPanelView>,
        IDefineReinforcementPanelViewModel
    {
        /// <summary>
        /// Supplies the maximum number of reinforcement definitions that CanAddNewRow enforces.
        /// </summary>
        private readonly IMatsLimits matsLimits;

        public DefineReinforcementPanelViewModel(Lazy<IDefineReinforcementPanelView> view, IViewModelServices services, IMatsLimits matsLimits)
            : base(view, services)
        {
            this.matsLimits = matsLimits;
            services.MessageBus.ProjectLoaded += MessageBus_ProjectLoaded;
        }

        public override CoreAssets.GUI.Framework.Collections.CustomObservableCollection<ReinforcementDefinitionModel> ItemsData
        {
            // When ReturnNullItemsData is set the grid sees null, and CanAddNewRow then returns
            // false.
            get => ReturnNullItemsData ? null : Services.ProjectContext.Model.ReinforcementDefinitions;
        }

        protected override string DefinitionIsUsedOrAssignedMessage =>
            CoreAssets.Localizer.Strings.StringDefinitionUsedInTheModelOrOtherDefinitionSCannotBeDeleted.Dot();

        /// <summary>
        /// If ItemsData is null, null &lt; limit evaluates to false. With a limit of 10 and 10
        /// rows, 10 &lt; 10 is false, so adding is disabled.
        /// </summary>
        protected override bool CanAddNewRow(object parameter) => ItemsData?.Count < matsLimits.ReinforcementDefinitions;

        protected override ReinforcementDefinitionModel CreateNewRow()
        {
            // The label comes from the existing labels, so a copied row never takes the selected
            // row's label.
            if (SelectedItem != null)
                return new ReinforcementDefinitionModel(
                    CoreAssets.Infrastructure.Helpers.UniquenessHelper.GetNextLabel(
                        ItemsData.Select(item => item.Label).ToList(),
                        ReinforcementDefinition.LabelPrefix),
                    SelectedItem.YieldStrength,
                    SelectedItem.YoungModulus);

            var reinforcementDefinitionModel = Services.DefaultDefinitions.GetDefaultReinforcementDefinition();
            // Default definitions also pass through the uniqueness helper, which checks them
            // against the labels already in the grid.
            MatsModelHelper.EnsureLabelIsUnique(ItemsData, reinforcementDefinitionModel, ReinforcementDefinition.LabelPrefix);
            return reinforcementDefinitionModel;
        }

        protected override bool IsSelectedItemAssigned()
        {
            // Membership uses the default equality of ReinforcementDefinitionModel against each
            // slab's Reinforcement.
            return Project.Model.SlabDefinitions.Select(item => item.Reinforcement).Contains(SelectedItem);
        }

        public override void OnPanelActivated()
        {
            base.OnPanelActivated();
            // The set is built once, so each definition costs one lookup rather than a rescan of
            // every slab definition.
            var assignedReinforcements = Project.Model.SlabDefinitions
                .Select(item => item.Reinforcement)
                .ToHashSet();

            foreach (var item in Project.Model.ReinforcementDefinitions)
            {
                item.IsAssigned = assignedReinforcements.Contains(item);
            }
        }

        private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            if (e.IsNewProject && !Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates)
            {
                RefreshItemsValidation();
            }
        }
    }
}
