/*
 * Drives the panel that edits the project's slaved-node definitions. Rows are read from the
 * project model's SlavedNodeDefinitions collection. Adding a row is capped by the slaved-node
 * limit. A new row gets the next free label and either the selected row's degree of freedom or DZ.
 * A definition counts as assigned when any node lists it in its SlavedNodes assignments. On
 * activation, every definition's IsAssigned flag is rebuilt from the nodes.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefineSlavedNodePanelViewModel : DefinitionViewModelBase<SlavedNodeDefinitionModel, IDefineSlavedNodePanelView>, IDefineSlavedNodePanelViewModel
    {
        #region Constructor

        private readonly IMatsLimits matsLimits;

        public DefineSlavedNodePanelViewModel(Lazy<IDefineSlavedNodePanelView> view, IViewModelServices services,
            IMatsLimits matsLimits) : base(view, services)
        {
            this.matsLimits = matsLimits;
        }

        #endregion Constructor

        #region Properties

        public override CustomObservableCollection<SlavedNodeDefinitionModel> ItemsData =>
            this.ReturnNullItemsData ? null : this.Services.ProjectContext.Model.SlavedNodeDefinitions;

        #endregion Properties

        #region Commands

        #region AddNewRowCommand

        protected override bool CanAddNewRow(object parameter)
        {
            // A null ItemsData makes the lifted comparison false, which disables adding. Otherwise
            // a row can be added while the count is below the limit.
            return ItemsData?.Count < this.matsLimits.SlavedNodesDefinitions;
        }

        protected override SlavedNodeDefinitionModel CreateNewRow()
        {
            // Both branches build the label the same way. Only the degree of freedom differs
            // between them.
            if (this.SelectedItem != null)
            {
                return new SlavedNodeDefinitionModel(
                    UniquenessHelper.GetNextLabel(
                        this.ItemsData.Select(item => item.Label).ToList(), SlavedNodeDefinition.LabelPrefix), this.SelectedItem.Slave);
            }
            else
            {
                return new SlavedNodeDefinitionModel(
                    UniquenessHelper.GetNextLabel(
                        this.ItemsData.Select(item => item.Label).ToList(), SlavedNodeDefinition.LabelPrefix), DegreeOfFreedom.DZ);
            }
        }

        #endregion AddNewRowCommand

        #endregion Commands

        #region Methods

        protected override bool IsSelectedItemAssigned()
        {
            CustomObservableCollection<NodeModel> nodes = Services.ProjectContext.Model.Nodes;
            // Every node must have non-null Assignments and SlavedNodes, because they are read
            // without null checks.
            return nodes.Any(node => node.Assignments.SlavedNodes.Contains(SelectedItem));
        }

        public override void OnPanelActivated()
        {
            base.OnPanelActivated();
            
            this.ReloadAssignedStatus();
        }

        private void ReloadAssignedStatus()
        {
            CustomObservableCollection<NodeModel> nodes = Services.ProjectContext.Model.Nodes;
            // Distinct keeps a definition shared by several nodes from appearing more than once in
            // the list.
            List<SlavedNodeDefinitionModel> allAssigned = nodes.SelectMany(node => node.Assignments.SlavedNodes).Distinct().ToList();
            // All flags are cleared before the assigned ones are set; reversing the order would
            // leave every flag false. For example, nodes {s1} and {s1, s2} with definitions s1, s2
            // and s3 end with s1 and s2 true and s3 false.
            Project.Model.SlavedNodeDefinitions.ToList().ForEach(slavedNode => slavedNode.IsAssigned = false);
            allAssigned.ForEach(slavedNode => slavedNode.IsAssigned = true);
        }

        #endregion Methods
    }
}
