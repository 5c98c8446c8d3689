/*
 * Drives the soil definition panel, whose grid edits the project's SoilDefinitions collection. New
 * rows copy the selected row's values or take the default soil, and always get a unique label.
 * Adding stops at the count in matsLimits. On activation, each definition is flagged as assigned
 * when a shape, pile definition or slab definition refers to its label. The base class uses that
 * flag through IsSelectedItemAssigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefineSoilPanelViewModel : DefinitionViewModelBase<SoilDefinitionModel, IDefineSoilPanelView>, IDefineSoilPanelViewModel
    {
        private readonly IMatsLimits matsLimits;

        public DefineSoilPanelViewModel(Lazy<IDefineSoilPanelView> view, IViewModelServices services, IMatsLimits matsLimits) : base(view, services)
        {
            this.matsLimits = matsLimits;

            services.MessageBus.ProjectLoaded += MessageBus_ProjectLoaded;
        }

        private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            // Revalidates the items only for a newly created project whose definitions were not
            // loaded from templates.
            if (e.IsNewProject && !this.Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates)
            {
                this.RefreshItemsValidation();
            }
        }

        public override CustomObservableCollection<SoilDefinitionModel> ItemsData => this.ReturnNullItemsData ? null : this.Services.ProjectContext.Model.SoilDefinitions;

        protected override string DefinitionIsUsedOrAssignedMessage => Strings.StringDefinitionUsedInTheModelOrOtherDefinitionSCannotBeDeleted.Dot();

        protected override void RemoveRow(object parameter)
        {
            if (this.SelectedItem is null)
            {
                return;
            }

            base.RemoveRow(parameter);
        }

        protected override bool CanAddNewRow(object parameter)
        {
            // The count is nullable. When ItemsData returns null, the lifted comparison null <
            // limit is false, so adding is disabled. With a limit of 10 and 10 rows it is also
            // false.
            var itemCount = this.ItemsData?.Count;
            
            return itemCount < this.matsLimits.SoilDefinitions;
        }

        protected override SoilDefinitionModel CreateNewRow()
        {
            // The empty property pattern is a non-null test. With a row selected, the new row
            // copies its modulus and pressure under the next free label for the soil prefix.
            if (this.SelectedItem is { } )
            {
                return new SoilDefinitionModel(
                    UniquenessHelper.GetNextLabel(this.ItemsData.Select(item => item.Label).ToList(), SoilDefinition.LabelPrefix),
                    this.SelectedItem.SubgradeModulus,
                    this.SelectedItem.AllowablePressure
                    );
            }
            
            // With nothing selected, the default definition is used, and its label is changed if
            // it clashes with an existing one.
            var insertValues = this.Services.DefaultDefinitions.GetDefaultSoilDefinition();

            MatsModelHelper.EnsureLabelIsUnique(this.ItemsData, insertValues, SoilDefinition.LabelPrefix);
            
            return insertValues;
        }

        protected override bool IsSelectedItemAssigned()
        {
            return this.SelectedItem.IsAssigned;
        }

        public override void OnPanelActivated()
        {
            base.OnPanelActivated();

            // Collects every soil label in use into one set. Blank labels from shapes and null or
            // whitespace labels from piles and slabs (including those with no Soil) are dropped.
            var allSoilLabels =
                new HashSet<string>(
                this.Project.Model.Shapes.Where(item => !string.IsNullOrEmpty(item.Assignments.SoilLabel)).Select(item => item.Assignments.SoilLabel));

            allSoilLabels.AddRange(this.Project.Model.PileDefinitions.Select(item => item.Soil?.Label).Where(item => !string.IsNullOrWhiteSpace(item)));
            allSoilLabels.AddRange(this.Project.Model.SlabDefinitions.Select(item => item.Soil?.Label).Where(item => !string.IsNullOrWhiteSpace(item)));

            foreach (var definition in this.Project.Model.SoilDefinitions)
            {
                // Matching uses the set's default comparer, which is ordinal and case-sensitive,
                // so "S1" does not mark a definition labelled "s1".
                definition.IsAssigned = allSoilLabels.Contains(definition.Label);
            }
        }
    }
}
