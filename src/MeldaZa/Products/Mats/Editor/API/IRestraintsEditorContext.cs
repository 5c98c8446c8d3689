/*
 * Describes the editing state for node restraints: the selected nodes, the nodal spring chosen
 * from SpringList, and the slaved-node definitions for Dz, Rx and Ry. Each of these has its own
 * enabled flag and empty-text string, and Dz, Rx and Ry also each have a fixed flag. Its methods
 * apply restraints to a node list, clear them from the selected nodes, reset the values and pass
 * binding validation errors from the view. Property changes are announced through
 * INotifyPropertyChanged.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using Telerik.Windows.Data;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IRestraintsEditorContext : System.ComponentModel.INotifyPropertyChanged
    {
        event EventHandler EditionCompleted;
        IReadOnlyList<NodeModel> SelectedNodes { get; }
        NodalSpringDefinitionModel SelectedNodalSpring { get; set; }
        SlavedNodeDefinitionModel Dz { get; set; }
        SlavedNodeDefinitionModel Rx { get; set; }
        SlavedNodeDefinitionModel Ry { get; set; }
        RadObservableCollection<NodalSpringDefinitionModel> SpringList { get; }
        string SelectedNodeId { get; set; }
        int NumberOfSelectedNodes { get; set; }
        bool SpringEnabled { get; set; }
        bool DzEnabled { get; set; }
        bool RxEnabled { get; set; }
        bool RyEnabled { get; set; }
        string SpringEmptyText { get; set; }
        string DzEmptyText { get; set; }
        string RxEmptyText { get; set; }
        string RyEmptyText { get; set; }
        bool FixedDz { get; set; }
        bool FixedRx { get; set; }
        bool FixedRy { get; set; }
        bool ClearRestraintsEnabled { get; set; }
        bool HasNotSelectedAnyPile { get; }
        bool IsValid { get; }
        bool IsEditionDisabled { get; }
        bool ApplyRestraintTo(IList<NodeModel> nodes);
        bool ClearRestraintsOnSelectedNodes();
        void ResetRestraintValues();
        void SetSelection(IList<NodeModel> nodes, bool force = false);
        void SetSelectionMode(bool enable);
        void SetFixedStatus(RestraintType restraintType, bool fixEnabled);
        void ClearSlavedNode(RestraintType restraintType);
        /// <summary>
        /// ApplyRestraintTo needs an IList, while this method accepts an IReadOnlyCollection. A
        /// caller that holds only a read-only collection of nodes can therefore use this
        /// single-type form without copying into a list.
        /// </summary>
        bool ApplySingleRestraintTo(IReadOnlyCollection<NodeModel> nodes, RestraintType restraintType);
        void HandleBindingValidationError(ValidationErrorEventArgs e);
    }
}
