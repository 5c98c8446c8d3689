/*
 * Runs the nodal spring definitions panel. Its rows are the project model's
 * NodalSpringDefinitions, and the number of rows is capped by IMatsLimits. A cache maps each
 * definition object to its label as of the last rebuild. When a Label edit arrives through
 * OnItemChanged, UpdateSpringAssignments uses the old label from that cache to find the nodes that
 * pointed at it, moves them to the new label, rebuilds the cache and invalidates the renderer.
 * Panel activation recomputes every IsAssigned flag and rebuilds the cache, so renames are tracked
 * from that moment on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefineNodalSpringPanelViewModel : DefinitionViewModelBase<NodalSpringDefinitionModel, IDefineNodalSpringPanelView>, IDefineNodalSpringPanelViewModel
    {
        /// <summary>
        /// Keyed by the model instance and holding the previous label. This is needed because the
        /// item already carries its new Label by the time the change event arrives.
        /// </summary>
        private readonly Dictionary<NodalSpringDefinitionModel, string> springLabelCache;

        private readonly IMatsLimits matsLimits;


        public DefineNodalSpringPanelViewModel(
            Lazy<IDefineNodalSpringPanelView> view,
            IViewModelServices services,
            IMatsLimits matsLimits)
            : base(view, services)
        {
            this.matsLimits = matsLimits;
            this.springLabelCache = new Dictionary<NodalSpringDefinitionModel, string>();

            // After a new project loads, and only when defaults are not taken from templates, the
            // items are revalidated.
            services.MessageBus.ProjectLoaded += this.MessageBus_ProjectLoaded;
        }

        /// <summary>
        /// Returns null instead of the project collection while ReturnNullItemsData is set.
        /// </summary>
        public override CustomObservableCollection<NodalSpringDefinitionModel> ItemsData
        {
            get
            {
                if (!this.ReturnNullItemsData)
                {
                    return this.Services.ProjectContext.Model.NodalSpringDefinitions;
                }

                return null;
            }
        }

        /// <summary>
        /// Uses a lifted comparison on int?. If ItemsData is null, count is null and the comparison
        /// is false, so adding is disabled. With a limit of 10, a count of 9 allows a new row and a
        /// count of 10 blocks it.
        /// </summary>
        protected override bool CanAddNewRow(object parameter)
        {
            int? count = this.ItemsData?.Count;
            var limit = this.matsLimits.NodalSpringDefinitions;

            return count < limit;
        }

        /// <summary>
        /// Flags and cache are refreshed after the base activation. Label edits made from this
        /// point on can therefore be matched to their old labels.
        /// </summary>
        public override void OnPanelActivated()
        {
            base.OnPanelActivated();

            this.ReloadAssignedStatus();

            this.RebuildSpringLabelsCache();
        }

        /// <summary>
        /// With a row selected, the new row copies that row's spring constant and receives the next
        /// unused label built from NodalSpringDefinition.LabelPrefix. With no selection, the
        /// service default definition is used and its label is made unique against the existing
        /// rows.
        /// </summary>
        protected override NodalSpringDefinitionModel CreateNewRow()
        {
            if (this.SelectedItem != null)
            {
                var nextLabel = UniquenessHelper.GetNextLabel(this.ItemsData.Select(item => item.Label).ToList(), NodalSpringDefinition.LabelPrefix);
                return new NodalSpringDefinitionModel(nextLabel, this.SelectedItem.SpringConstant);
            }

            var newNodalSpring = this.Services.DefaultDefinitions.GetDefaultNodalSpringDefinition();
            MatsModelHelper.EnsureLabelIsUnique(this.ItemsData, newNodalSpring, NodalSpringDefinition.LabelPrefix);
            return newNodalSpring;
        }

        /// <summary>
        /// Reads SelectedItem.Label, so SelectedItem must be non-null here. Labels are matched
        /// through LabelComparer rather than with ==.
        /// </summary>
        protected override bool IsSelectedItemAssigned()
        {
            CustomObservableCollection<NodeModel> nodes = this.Services.ProjectContext.Model.Nodes;
            return nodes.Any(node => LabelComparer.AreEqual(node.Assignments.NodalSpringLabel, this.SelectedItem.Label));
        }

        /// <summary>
        /// The base handling runs first. Only Label changes go on to retarget node assignments.
        /// </summary>
        protected override void OnItemChanged(CollectionItemChangedEventArgs args)
        {
            base.OnItemChanged(args);

            // nameof yields the constant string "Label" and does not read SelectedItem.
            if (args.PropertyName == nameof(this.SelectedItem.Label))
            {
                var nodalSpring = (NodalSpringDefinitionModel)args.Item;
                this.UpdateSpringAssignments(nodalSpring);
            }
        }

        private void MessageBus_ProjectLoaded(object sender, MeldaZa.Products.Mats.Core.API.ProjectLoadedEventArgs e)
        {
            if (e.IsNewProject && !this.Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates)
            {
                this.RefreshItemsValidation();
            }
        }

        /// <summary>
        /// Gathers the distinct non-empty spring labels that nodes reference, and marks as assigned
        /// exactly the definitions whose label is in that set. The matching here uses
        /// List.Contains, which is plain string equality.
        /// </summary>
        private void ReloadAssignedStatus()
        {
            CustomObservableCollection<NodeModel> nodes = this.Services.ProjectContext.Model.Nodes;
            var assignedLabels = nodes
                .Where(node => !string.IsNullOrEmpty(node.Assignments.NodalSpringLabel))
                .Select(node => node.Assignments.NodalSpringLabel).Distinct().ToList();

            var assignedItems = this.Project.Model.NodalSpringDefinitions.Where(item => assignedLabels.Contains(item.Label)).ToList();

            // Every flag is cleared first, so a definition that no node references any more ends
            // up false. The ToList call is needed because ForEach is a List method.
            this.Project.Model.NodalSpringDefinitions.ToList().ForEach(nodalSpring => nodalSpring.IsAssigned = false);
            assignedItems.ForEach(slavedNode => slavedNode.IsAssigned = true);
        }

        private void RebuildSpringLabelsCache()
        {
            this.springLabelCache.Clear();
            // Dictionary.Add throws if the same instance appears twice in the collection.
            this.Project.Model.NodalSpringDefinitions.ToList().ForEach(nodalSpring => this.springLabelCache.Add(nodalSpring, nodalSpring.Label));
        }

        /// <summary>
        /// A definition missing from the cache, such as a row added since the last rebuild, returns
        /// without touching any node.
        /// </summary>
        private void UpdateSpringAssignments(NodalSpringDefinitionModel nodalSpring)
        {
            if (!this.springLabelCache.ContainsKey(nodalSpring))
            {
                return;
            }

            string oldLabel = this.springLabelCache[nodalSpring];
            string newLabel = nodalSpring.Label;

            // For example, when the cache holds "NS1" and the row is renamed to "NS2", every node
            // assigned "NS1" is set to "NS2". ToList materialises the matches before any of them
            // are changed.
            var nodesToUpdate = this.Services.ProjectContext.Model.Nodes.Where(n => LabelComparer.AreEqual(n.Assignments.NodalSpringLabel, oldLabel));
            nodesToUpdate.ToList().ForEach(n => n.Assignments.NodalSpringLabel = newLabel);

            // The rebuild records "NS2" as the current label, so a later rename starts from the
            // right value.
            this.RebuildSpringLabelsCache();

            // Asks the renderer to redraw so the changed node assignments show.
            this.Services.Renderer.Invalidate();
        }
    }
}
