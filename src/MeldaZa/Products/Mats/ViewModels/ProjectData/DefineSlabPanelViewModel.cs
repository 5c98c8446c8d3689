/*
 * Drives the panel that edits the project's slab definitions. Rows are read from the project
 * model's SlabDefinitions collection. Adding a row is capped by the slab-definition limit. A new
 * row either copies the selected row under the next free label or takes the default definition
 * with a label made unique. Committing asks the renderer to redraw slabs and their dependencies
 * before the base commit runs. Activating the panel recomputes each definition's IsAssigned from
 * the shapes. When a new project loads without template definitions, item validation is refreshed.
 */
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Model;


namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefineSlabPanelViewModel : DefinitionViewModelBase<SlabDefinitionModel, IDefineSlabPanelView>, IDefineSlabPanelViewModel
    {
        #region Constructor

        private readonly IMatsLimits matsLimits;

        public DefineSlabPanelViewModel(Lazy<IDefineSlabPanelView> view, IViewModelServices services,
            IMessageBus messageBus, IMatsLimits matsLimits) : base(view, services)
        {
            this.matsLimits = matsLimits;
            messageBus.ProjectLoaded += MessageBus_ProjectLoaded;
        }

        #endregion Constructor

        #region Properties

        public override CustomObservableCollection<SlabDefinitionModel> ItemsData =>
            this.ReturnNullItemsData ? null : this.Services.ProjectContext.Model.SlabDefinitions;

        #endregion Properties

        #region Commands

        #region AddNewRowCommand

        protected override bool CanAddNewRow(object parameter)
        {
            // When ItemsData is null, the lifted comparison null < limit is false, so adding is
            // disabled. With a limit of 10, a count of 9 allows one more row and a count of 10
            // blocks it.
            return ItemsData?.Count < this.matsLimits.SlabDefinitions;
        }

        protected override SlabDefinitionModel CreateNewRow()
        {
            if (this.SelectedItem != null)
            {
                // The new row gets the selected row's thickness and the same sub-definition
                // instances, not copies of them. Its offset is left at zero.
                return new SlabDefinitionModel(
                    UniquenessHelper.GetNextLabel(
                        this.ItemsData.Select(item => item.Label).ToList(), SlabDefinition.LabelPrefix), this.SelectedItem.Thickness,
                    this.SelectedItem.Soil,
                    this.SelectedItem.Concrete, this.SelectedItem.Reinforcement, this.SelectedItem.DesignParameters);
            }
            else
            {
                SlabDefinitionModel newSlabDefinitionModel = Services.DefaultDefinitions.GetDefaultSlabDefinition();
                // The default definition's label is checked against the labels already in
                // ItemsData and replaced if it is taken.
                MatsModelHelper.EnsureLabelIsUnique(this.ItemsData, newSlabDefinitionModel, SlabDefinition.LabelPrefix);
                return newSlabDefinitionModel;
            }
        }

        #endregion AddNewRowCommand

        public override SettingsCommitResult CommitChanges()
        {
            // The redraw is requested before the base commit.
            Services.Viewports.Renderer.RedrawSlabsAndDependencies();

            return base.CommitChanges();
        }

        #endregion Commands

        #region Methods

        protected override bool IsSelectedItemAssigned()
        {
            // Shapes whose Assignments or SlabDefinition is null are skipped by the
            // null-conditional chain, and the match uses Equals.
            return Project.Model.Shapes.Any(item => item.Assignments?.SlabDefinition?.Equals(SelectedItem) == true);
        }

        public override void OnPanelActivated()
        {
            base.OnPanelActivated();

            // Here Assignments is read without a null check, so every shape must have one. Every
            // definition's IsAssigned is overwritten, either true or false, so flags from an
            // earlier activation do not linger.
            HashSet<SlabDefinitionModel> assignedDefinitions = Project.Model.Shapes.Select(item => item.Assignments.SlabDefinition).ToHashSet();
            foreach (SlabDefinitionModel definition in Project.Model.SlabDefinitions)
            {
                definition.IsAssigned = assignedDefinitions.Contains(definition);
            }
        }

        private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            // Validation is refreshed only when both conditions hold: the project is new and
            // startup defaults are not loaded from templates.
            if (e.IsNewProject && !this.Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates)
            {
                this.RefreshItemsValidation();
            }
        }

        #endregion Methods
    }
}
