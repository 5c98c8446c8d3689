/*
 * Backs a restraints editor for nodes. It holds the editor's chosen nodal spring, the slaved-node
 * entries for DZ, RX and RY, and the fixed flags for those restraints, and raises change
 * notifications for binding. SetSelection loads these values from the selected nodes, with writes
 * switched off while it does so. After that, property setters call TryEditSpringForSelectedNodes
 * or TryEditRestraintForSelectedNodes, which check IsEditionDisabled and then run the change
 * through UndoAction.Run. Apply paths compare each node's converted form before and after the
 * change to report whether anything changed. ApplyRestraintTo and ClearRestraintsOnSelectedNodes
 * apply or wipe every restraint at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using UndoAction = MeldaZa.CoreAssets.GUI.Framework.UndoRedo.UndoAction;

namespace MeldaZa.Products.Mats.Editor.Restraints
{
    internal class RestraintsEditorContext : NotifyPropertyChangedObjectWithValidation, INotifyPropertyChanged, IRestraintsEditorContext
    {
        private readonly IUndoManager undoManager;
        
        private readonly IProjectContext project;

        public event EventHandler EditionCompleted;

        #region Fields
        /// <summary>
        /// Placeholder texts for empty pickers: NoneText means no value, VarText means several
        /// selected nodes disagree, and FixText means the restraint is fixed rather than slaved.
        /// </summary>
        private const string NoneText = "- none -";
        private const string VarText = "- var -";
        private const string FixText = "- Fix -";

        /// <summary>
        /// Set only through SetSelectionMode. While it is false, IsEditionDisabled is true, so
        /// setters never write to nodes.
        /// </summary>
        private bool selectionMode;
        private int numberOfSelectedNodes;

        private NodalSpringDefinitionModel selectedNodalSpring;
        private SlavedNodeDefinitionModel dz;
        private SlavedNodeDefinitionModel rx;
        private SlavedNodeDefinitionModel ry;

        /// <summary>
        /// Raised to true at the start of SetSelection so that loading values into the setters does
        /// not write them back to the nodes. It is lowered again only when the new selection is
        /// non-empty.
        /// </summary>
        private bool disableEdition;
        private string selectedNodeId = NoneText;

        private bool springEnabled = true;
        private bool dzEnabled = true;
        private bool rxEnabled = true;
        private bool ryEnabled = true;

        private string springEmptyText = NoneText;
        private string dzEmptyText = NoneText;
        private string rxEmptyText = NoneText;
        private string ryEmptyText = NoneText;

        private bool fixedDz;
        private bool fixedRx;
        private bool fixedRy;
        private bool clearRestraintsEnabled = true;
        private bool hasNotSelectedAnyPile = true;

        /// <summary>
        /// Owned by this context, and cleared and refilled by SetSelection and ResetSelection. It
        /// is the target of every setter-driven edit and is exposed read-only through
        /// SelectedNodes.
        /// </summary>
        private readonly List<NodeModel> selectedNodes = new List<NodeModel>();
        #endregion

        #region Properties
        public IReadOnlyList<NodeModel> SelectedNodes => selectedNodes;

        public NodalSpringDefinitionModel SelectedNodalSpring
        {
            get => selectedNodalSpring;
            set
            {
                // The spring is applied to the selected nodes only when the value really changes.
                // The apply is skipped anyway while IsEditionDisabled is true.
                if (selectedNodalSpring != value)
                {
                    selectedNodalSpring = value;
                    TryEditSpringForSelectedNodes();
                    RaisePropertyChanged(nameof(SelectedNodalSpring));
                }
            }
        }

        public SlavedNodeDefinitionModel Dz
        {
            get => dz;
            set
            {
                if (dz != value)
                {
                    dz = value;
                    TryEditRestraintForSelectedNodes(RestraintType.DZ);
                    RaisePropertyChanged(nameof(Dz));
                }

                // Runs even when the value is unchanged. Choosing any slave for DZ clears the
                // fixed flag, because a degree of freedom is either fixed or slaved.
                // SetFixedStatus then issues its own edit attempt.
                if (value != null)
                    SetFixedStatus(RestraintType.DZ, false);
            }
        }

        public SlavedNodeDefinitionModel Rx
        {
            get => rx;
            set
            {
                if (rx != value)
                {
                    rx = value;
                    TryEditRestraintForSelectedNodes(RestraintType.RX);
                    RaisePropertyChanged(nameof(Rx));
                }

                if (value != null)
                    SetFixedStatus(RestraintType.RX, false);
            }
        }

        public SlavedNodeDefinitionModel Ry
        {
            get => ry;
            set
            {
                if (ry != value)
                {
                    ry = value;
                    TryEditRestraintForSelectedNodes(RestraintType.RY);
                    RaisePropertyChanged(nameof(Ry));
                }

                if (value != null)
                    SetFixedStatus(RestraintType.RY, false);
            }
        }

        public RadObservableCollection<NodalSpringDefinitionModel> SpringList { get; } = new RadObservableCollection<NodalSpringDefinitionModel>();

        public string SelectedNodeId
        {
            get => selectedNodeId;
            set
            {
                if (selectedNodeId != value)
                {
                    selectedNodeId = value;
                    RaisePropertyChanged(nameof(SelectedNodeId));
                }    
            }
        }

        public int NumberOfSelectedNodes
        {
            get => numberOfSelectedNodes;
            set
            {
                if (numberOfSelectedNodes != value)
                {
                    numberOfSelectedNodes = value;
                    RaisePropertyChanged(nameof(NumberOfSelectedNodes));
                }
            }
        }

        public bool SpringEnabled
        {
            get => springEnabled;
            set
            {
                if (springEnabled != value)
                {
                    springEnabled = value;
                    RaisePropertyChanged(nameof(SpringEnabled));
                }
            }
        }

        public bool DzEnabled
        {
            get => dzEnabled;
            set
            {
                if (dzEnabled != value)
                {
                    dzEnabled = value;
                    RaisePropertyChanged(nameof(DzEnabled));
                }
            }
        }

        public bool RxEnabled
        {
            get => rxEnabled;
            set
            {
                if (rxEnabled != value)
                {
                    rxEnabled = value;
                    RaisePropertyChanged(nameof(RxEnabled));
                }
            }
        }

        public bool RyEnabled
        {
            get => ryEnabled;
            set
            {
                if (ryEnabled != value)
                {
                    ryEnabled = value;
                    RaisePropertyChanged(nameof(RyEnabled));
                }
            }
        }

        public string SpringEmptyText
        {
            get => springEmptyText;
            set
            {
                if (springEmptyText != value)
                {
                    springEmptyText = value;
                    RaisePropertyChanged(nameof(SpringEmptyText));
                }
            }
        }

        public string DzEmptyText
        {
            get => dzEmptyText;
            set
            {
                if (dzEmptyText != value)
                {
                    dzEmptyText = value;
                    RaisePropertyChanged(nameof(DzEmptyText));
                }
            }
        }

        public string RxEmptyText
        {
            get => rxEmptyText;
            set
            {
                if (rxEmptyText != value)
                {
                    rxEmptyText = value;
                    RaisePropertyChanged(nameof(RxEmptyText));
                }
            }
        }

        public string RyEmptyText
        {
            get => ryEmptyText;
            set
            {

                if (ryEmptyText != value)
                {
                    ryEmptyText = value;
                    RaisePropertyChanged(nameof(RyEmptyText));
                }
            }
        }

        public bool FixedDz
        {
            get => fixedDz;
            set
            {
                if (fixedDz != value)
                {
                    fixedDz = value;
                    RaisePropertyChanged(nameof(FixedDz));
                }
            }
        }

        public bool FixedRx
        {
            get => fixedRx;
            set
            {
                if (fixedRx != value)
                {
                    fixedRx = value;
                    RaisePropertyChanged(nameof(FixedRx));
                }
            }
        }

        public bool FixedRy
        {
            get => fixedRy;
            set
            {
                if (fixedRy != value)
                {
                    fixedRy = value;
                    RaisePropertyChanged(nameof(FixedRy));
                }
            }
        }
        
        public bool ClearRestraintsEnabled
        {
            get => clearRestraintsEnabled;
            set
            {
                if (clearRestraintsEnabled != value)
                {
                    clearRestraintsEnabled = value;
                    RaisePropertyChanged(nameof(ClearRestraintsEnabled));
                }
            }
        }

        /// <summary>
        ///     Gets whether none of the selected nodes has a pile assigned.
        /// </summary>
        public bool HasNotSelectedAnyPile
        {
            get => hasNotSelectedAnyPile;
            // SetProperty is expected to store the value and notify, like the hand-written setters
            // above.
            protected set => SetProperty(ref hasNotSelectedAnyPile, value, nameof(HasNotSelectedAnyPile));
        }
        #endregion

        public RestraintsEditorContext(IUndoManager undoManager, IProjectContext project)
        {
            this.undoManager = undoManager;
            this.project = project;
            // CanExecute always returns true, so the clear-spring command is never disabled by the
            // command itself.
            ClearSpringCommand = new DelegateCommand(MyExecuteClearSpringCommand, MyCanExecuteClearSpringCommand);
        }

        #region Commands
        public DelegateCommand ClearSpringCommand { get; }

        private bool MyCanExecuteClearSpringCommand(object parameter)
        {
            return true;
        }

        private void MyExecuteClearSpringCommand(object parameter)
        {
            // Writes the backing field directly, so the edit runs even when no spring was
            // selected. The setter would skip it on an unchanged null. SpringEmptyText is then
            // reset because a multi-selection may have left it at VarText.
            selectedNodalSpring = null;
            TryEditSpringForSelectedNodes();
            RaisePropertyChanged(nameof(SelectedNodalSpring));
            SpringEmptyText = NoneText;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Get-only and fixed at true. Validation state that blocks editing is read from HasErrors
        /// in IsEditionDisabled instead.
        /// </summary>
        public bool IsValid { get; } = true;

        /// <summary>
        ///   Gets whether UI controls should be enabled or disabled for editing.
        /// </summary>
        public bool IsEditionDisabled => this.disableEdition || !this.selectionMode || !this.selectedNodes.Any() || this.HasErrors || this.project.IsModelBeingChanged();

        public bool ApplyRestraintTo(IList<NodeModel> nodes)
        {
            // Returns false without touching the nodes for an empty list or while the project
            // reports the model is being changed. Otherwise it returns true whether or not any
            // node actually changed.
            if (!nodes.Any() || this.project.IsModelBeingChanged())
                return false;

            UndoAction.Run(this.undoManager, () =>
            {
                var anyNodeModified = false;
                foreach (var node in nodes)
                {
                    // Snapshot of the node before editing. After the spring and all three
                    // restraints are applied, it is compared with a fresh conversion to decide
                    // whether this node changed.
                    Node node_ = node.Convert();
                    this.AssingSpringToNode(node, this.SelectedNodalSpring);
                    Apply(node, RestraintType.DZ, this.FixedDz, this.Dz);
                    Apply(node, RestraintType.RX, this.FixedRx, this.Rx);
                    Apply(node, RestraintType.RY, this.FixedRy, this.Ry);

                    // The apply calls above run for every node before this line, so
                    // short-circuiting here only skips the comparison once a change has been
                    // found.
                    anyNodeModified = anyNodeModified || !node_.IsEqual(node.Convert());
                }

                return anyNodeModified;
            });
            this.OnEditionCompleted();
            return true;
        }

        public bool ClearRestraintsOnSelectedNodes()
        {
            // Returns false for an empty selection. Otherwise the editor values are reset first
            // and then every selected node is cleared. The lambda reports the RunAll result to the
            // undo action.
            if (!this.selectedNodes.Any())
                return false;
            UndoAction.Run(this.undoManager, () =>
                {
                    this.ResetRestraintValues();
                    return this.selectedNodes.RunAll(this.ClearRestraintsOnNode);
                }
            );
            return true;
        }

        public void ResetRestraintValues()
        {
            // Goes through the setters, so any edit they trigger is skipped unless editing is
            // currently enabled. SetSelection sets disableEdition beforehand so these resets never
            // reach the nodes there.
            this.SelectedNodalSpring = null;
            this.Dz = null;
            this.Rx = null;
            this.Ry = null;

            this.SetFixedStatus(RestraintType.DZ, false);
            this.SetFixedStatus(RestraintType.RX, false);
            this.SetFixedStatus(RestraintType.RY, false);

            // Raises a change notification named after this method, then clears validation errors
            // so HasErrors no longer blocks editing.
            this.RaisePropertyChanged(nameof(this.ResetRestraintValues));
            this.ClearErrors();
        }

        public void SetSelection(IList<NodeModel> nodes, bool force = false)
        {
            // Blocks writes while the editor is being filled from the nodes. Every setter below
            // would otherwise push its value back into the selection.
            this.disableEdition = true;
            this.SelectedNodeId = NoneText;
            
            ClearRestraintsEnabled = nodes.Any();
            this.selectedNodes.Clear();

            this.ResetRestraintValues();

            this.NumberOfSelectedNodes = nodes.Count;

            // True when no node has a non-empty PileLabel. For example, three nodes with labels
            // "", null and "" give a count of 0, so the result is true. An empty list also gives
            // true.
            this.HasNotSelectedAnyPile = nodes.Count(n => !string.IsNullOrEmpty(n.Assignments.PileLabel)) == 0;

            // Always locks and blanks the controls first. A non-empty selection then re-enables
            // them, and an empty one leaves them locked.
            this.LockRestraintControls();
            
            if (nodes.Any())
            {
                this.DzEnabled = true;
                this.RxEnabled = true;
                this.RyEnabled = true;
                this.SpringEnabled = true;

                this.selectedNodes.AddRange(nodes);
                this.SelectedNodeId = nodes.Count == 1 ? nodes[0].DisplayId : VarText;

                // A single node shows its own values. The spring is taken from SpringList by label
                // and is left unselected if no spring in the list has that label.
                if (nodes.Count == 1)
                {
                    NodeModel node = nodes.First();

                    NodalSpringDefinitionModel spring = GetSpringWithLabel(node.Assignments.NodalSpringLabel);
                    if (spring != null)
                        this.SelectedNodalSpring = spring;

                    // Unlocked before the slaves and fixed flags are set, because it resets the
                    // empty texts. The SetFixedStatus calls after it then set each text to FixText
                    // or NoneText.
                    this.UnlockRestraintControls();
                    this.Dz = node.Assignments.SlavedNodes.FirstOrDefault(n => n.Slave == DegreeOfFreedom.DZ);
                    this.Rx = node.Assignments.SlavedNodes.FirstOrDefault(n => n.Slave == DegreeOfFreedom.RX);
                    this.Ry = node.Assignments.SlavedNodes.FirstOrDefault(n => n.Slave == DegreeOfFreedom.RY);

                    this.SetFixedStatus(RestraintType.DZ, node.Assignments.Restraints.Contains(RestraintType.DZ));
                    this.SetFixedStatus(RestraintType.RX, node.Assignments.Restraints.Contains(RestraintType.RX));
                    this.SetFixedStatus(RestraintType.RY, node.Assignments.Restraints.Contains(RestraintType.RY));
                }
                else if (nodes.Count > 1)
                {
                    // The first slave of each degree across all nodes is shown only when the
                    // checks below confirm every node agrees for that degree.
                    List<SlavedNodeDefinitionModel> slaved = nodes.SelectMany(node => node.Assignments.SlavedNodes).ToList();
                    
                    var dzSlaved = slaved.FirstOrDefault(n => n.Slave == DegreeOfFreedom.DZ);
                    var rxSlaved = slaved.FirstOrDefault(n => n.Slave == DegreeOfFreedom.RX);
                    var ryslaved = slaved.FirstOrDefault(n => n.Slave == DegreeOfFreedom.RY);

                    // VarText stays unless every node carries the same spring label. For example,
                    // two nodes with "S1" and "S2" show "- var -", while two nodes both with ""
                    // show "- none -" and no spring.
                    SpringEmptyText = VarText;

                    if (this.NodesHasSameSpringAssigned(nodes))
                    {
                        string springLabel =
                            nodes.Select(node => node.Assignments.NodalSpringLabel).FirstOrDefault();

                        if (springLabel != string.Empty)
                        {
                            SelectedNodalSpring = GetSpringWithLabel(springLabel);
                        }

                        SpringEmptyText = NoneText;
                        
                        this.SpringEnabled = true;
                    }

                    DzEmptyText = VarText;
                    // Both the slaved entry and the fixed flag must agree across all nodes. For
                    // example, two nodes both fixed in DZ with no DZ slave give Dz = null, FixedDz
                    // = true and DzEmptyText = FixText. One fixed and one free node keep
                    // DzEmptyText at VarText.
                    if (this.NodesHasSameSlavedAssignment(nodes, DegreeOfFreedom.DZ) && this.NodesHasSameFixedStatus(nodes, RestraintType.DZ))
                    {
                        this.Dz = dzSlaved;
                        // Set after Dz because a non-null Dz clears the fixed flag through its
                        // setter. This line restores the flag from the first node, which matches
                        // the others.
                        this.FixedDz = nodes.First().Assignments.Restraints.Contains(RestraintType.DZ);
                        DzEmptyText = this.FixedDz ? FixText : NoneText;
                    }

                    RxEmptyText = VarText;
                    if (this.NodesHasSameSlavedAssignment(nodes, DegreeOfFreedom.RX) && this.NodesHasSameFixedStatus(nodes, RestraintType.RX))
                    {
                        this.Rx = rxSlaved;
                        this.FixedRx = nodes.First().Assignments.Restraints.Contains(RestraintType.RX);
                        RxEmptyText = this.FixedRx ? FixText : NoneText;
                    }

                    RyEmptyText = VarText;
                    if (this.NodesHasSameSlavedAssignment(nodes, DegreeOfFreedom.RY) && this.NodesHasSameFixedStatus(nodes, RestraintType.RY))
                    {
                        this.Ry = ryslaved;
                        this.FixedRy = nodes.First().Assignments.Restraints.Contains(RestraintType.RY);
                        RyEmptyText = this.FixedRy ? FixText : NoneText;
                    }
                }
                else
                {
                    ResetEmptyTexts();
                }

                // Editing is re-enabled only here, so an empty selection leaves disableEdition
                // set. IsEditionDisabled is also true then, because selectedNodes is empty.
                this.disableEdition = false;
            }
        }

        public void ResetSelection()
        {
            this.ClearRestraintsEnabled = false;
            this.SelectedNodeId = NoneText;
            this.NumberOfSelectedNodes = 0;
            this.HasNotSelectedAnyPile = true;
            this.selectedNodes.Clear();

            this.ResetRestraintValues();

            // In selection mode, an empty selection means nothing to edit, so the controls are
            // locked. Outside selection mode they are unlocked and Clear stays enabled, although
            // IsEditionDisabled still blocks setter writes.
            if (this.selectionMode)
            {
                this.LockRestraintControls();
                this.ResetEmptyTexts();
            }
            else
            {
                this.UnlockRestraintControls();
                this.ClearRestraintsEnabled = true;
            }
        }

        public void SetSelectionMode(bool enable)
        {
            // The flag must be stored before ResetSelection, which picks locked or unlocked
            // controls from it.
            this.selectionMode = enable;
            ResetSelection();
        }

        public void SetFixedStatus(RestraintType restraintType, bool fixEnabled)
        {
            switch (restraintType)
            {
                case RestraintType.DZ:
                    // Fixing a degree drops its slave by writing the backing field directly. This
                    // bypasses the slave setter, so only the fixed flag and empty text raise
                    // notifications. The single edit call at the end applies the result to the
                    // nodes.
                    this.dz = fixEnabled ? null : this.dz;
                    this.FixedDz = fixEnabled;
                    this.DzEmptyText = fixEnabled ? FixText : NoneText;
                    break;
                case RestraintType.RX:
                    this.rx = fixEnabled ? null : this.rx;
                    this.FixedRx = fixEnabled;
                    this.RxEmptyText = fixEnabled ? FixText : NoneText;
                    break;
                case RestraintType.RY:
                    this.ry = fixEnabled ? null : this.ry;
                    this.FixedRy = fixEnabled;
                    this.RyEmptyText = fixEnabled ? FixText : NoneText;
                    break;
            }
            
            // Applies only this restraint type to the selected nodes, and only if editing is
            // enabled.
            this.TryEditRestraintForSelectedNodes(restraintType);
        }

        public void ClearSlavedNode(RestraintType restraintType)
        {
            switch (restraintType)
            {
                case RestraintType.DZ:
                    this.Dz = null;
                    break;
                case RestraintType.RX:
                    this.Rx = null;
                    break;
                case RestraintType.RY:
                    this.Ry = null;
                    break;
            }
            
            // Runs the edit for this type even when the slave was already null, since the setter
            // edits only on a change.
            this.TryEditRestraintForSelectedNodes(restraintType);
        }
        #endregion

        #region Private Methods

        private void Apply(NodeModel node, RestraintType type, bool isFixed, SlavedNodeDefinitionModel slave)
        {
            // A fixed degree removes every slaved entry for that degree and adds the restraint. A
            // free degree removes the restraint and replaces the slaved entries with the given
            // slave, or none when it is null.
            if (isFixed)
            {
                this.ResetSlavedOfType(node, type);
                this.ApplyFixedOfType(node, true, type);
            }
            else
            {
                node.Assignments.Restraints.Remove(type);
                this.ApplySlavedOfType(node, slave, type);
            }
        }

        private bool GetSelectedFixedStatus(RestraintType type)
        {
            switch (type)
            {
                case RestraintType.DZ:
                    return this.FixedDz;
                case RestraintType.RX:
                    return this.FixedRx;
                case RestraintType.RY:
                    return this.FixedRy;
                default:
                    // Only DZ, RX and RY are editable. Any other RestraintType throws.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
        
        private SlavedNodeDefinitionModel GetSelectedSlave(RestraintType type)
        {
            switch (type)
            {
                case RestraintType.DZ:
                    return this.Dz;
                case RestraintType.RX:
                    return this.Rx;
                case RestraintType.RY:
                    return this.Ry;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
        
        /// <summary>
        /// Reads the editor's current fixed flag and slave for one restraint type and applies them
        /// to each node. It returns whether any node's converted form changed, and raises
        /// EditionCompleted even when none did.
        /// </summary>
        public bool ApplySingleRestraintTo(IReadOnlyCollection<NodeModel> nodes, RestraintType restraintType)
        {
            var anyNodeModified = false;
            foreach (var node in nodes)
            {
                Node node_ = node.Convert();

                bool fixedEnabled = GetSelectedFixedStatus(restraintType);
                var slave = GetSelectedSlave(restraintType);
                
                this.Apply(node, restraintType, fixedEnabled, slave);

                Node node2 = node.Convert();
                anyNodeModified = anyNodeModified || !node2.IsEqual(node_);
            }
            this.OnEditionCompleted();
            return anyNodeModified;
        }

        protected virtual void OnEditionCompleted()
        {
            this.EditionCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes all restraints, the spring label and all slaved entries. It returns true only if
        /// the converted node differs from its snapshot, so an already-bare node reports no change.
        /// </summary>
        private bool ClearRestraintsOnNode(NodeModel node)
        {
            Node node_ = node.Convert();
            node.Assignments.Restraints.Clear();
            node.Assignments.NodalSpringLabel = string.Empty;
            node.Assignments.SlavedNodes.Clear();
            node.Assignments.Restraints.Clear();
            return !node_.IsEqual(node.Convert());
        }

        private void UnlockRestraintControls()
        {
            this.SpringEnabled = true;
            this.DzEnabled = true;
            this.RxEnabled = true;
            this.RyEnabled = true;
            this.ResetEmptyTexts();
        }

        /// <summary>
        /// Unlike UnlockRestraintControls, this also disables the four pickers. Both paths reset
        /// every empty text to NoneText.
        /// </summary>
        private void LockRestraintControls()
        {
            this.SpringEnabled = false;
            this.DzEnabled = false;
            this.RxEnabled = false;
            this.RyEnabled = false;
            this.SpringEmptyText = NoneText;
            this.RxEmptyText = NoneText;
            this.RyEmptyText = NoneText;
            this.DzEmptyText = NoneText;
        }

        private void ResetEmptyTexts()
        {
            this.SpringEmptyText = NoneText;
            this.DzEmptyText = NoneText;
            this.RxEmptyText = NoneText;
            this.RyEmptyText = NoneText;
        }

        private void TryEditSpringForSelectedNodes()
        {
            // Editing is disabled if any of these holds: the editor is loading a selection,
            // selection mode is off, no nodes are selected, validation errors exist, or the
            // project is mid-change.
            if (this.IsEditionDisabled)
                return;

            UndoAction.Run(this.undoManager, () => this.ApplySpringTo(this.selectedNodes));
        }

        private void TryEditRestraintForSelectedNodes(RestraintType restraintType)
        {
            if (this.IsEditionDisabled)
                return;

            UndoAction.Run(this.undoManager, () => this.ApplySingleRestraintTo(this.selectedNodes, restraintType));
        }

        private bool ApplySpringTo(IList<NodeModel> nodes)
        {
            var anyNodeModified = false;
            foreach (var node in nodes)
                anyNodeModified = this.AssingSpringToNode(node, this.SelectedNodalSpring) || anyNodeModified;
            this.OnEditionCompleted();
            return anyNodeModified;
        }

        private void ResetSlavedOfType(NodeModel node, RestraintType restraintType)
        {
            IList<SlavedNodeDefinitionModel> slaves = node.Assignments.SlavedNodes;
            var toRemove = new List<SlavedNodeDefinitionModel>();
            switch (restraintType)
            {
                case RestraintType.DZ:
                    // Matches are copied into a list first, so the SlavedNodes collection is not
                    // altered while the Where query is still reading it.
                    List<SlavedNodeDefinitionModel> dz = slaves.Where(n => n.Slave == DegreeOfFreedom.DZ).ToList();
                    toRemove.AddRange(dz);
                    break;
                case RestraintType.RX:
                    List<SlavedNodeDefinitionModel> rx = slaves.Where(n => n.Slave == DegreeOfFreedom.RX).ToList();
                    toRemove.AddRange(rx);
                    break;
                case RestraintType.RY:
                    List<SlavedNodeDefinitionModel> ry = slaves.Where(n => n.Slave == DegreeOfFreedom.RY).ToList();
                    toRemove.AddRange(ry);
                    break;
            }

            node.Assignments.SlavedNodes.Remove(toRemove);
        }

        private void ApplySlavedOfType(NodeModel node, SlavedNodeDefinitionModel slaved, RestraintType restraintType)
        {
            // Existing entries for this degree are always removed first, so a node ends with at
            // most the one given slave for the degree, or none when slaved is null.
            this.ResetSlavedOfType(node, restraintType);
            if (slaved == null) 
                return;
            node.Assignments.AddOrReplaceSlavedNode(slaved);
        }

        private void ApplyFixedOfType(NodeModel node, bool fixedEnabled, RestraintType restraintType)
        {
            // Only Apply calls this, and always with true. The false branch removes the restraint.
            if (fixedEnabled)
            {
                node.Assignments.Restraints.Add(restraintType);
            }
            else
            {
                node.Assignments.Restraints.Remove(restraintType);
            }
        }

        private bool NodesHasSameSlavedAssignment(IList<NodeModel> nodes, DegreeOfFreedom degree)
        {
            List<SlavedNodeDefinitionModel> slavedNodes = nodes.SelectMany(node => node.Assignments.SlavedNodes).Where(node => node.Slave == degree).ToList();
            // A quick rejection: if the number of matching entries is not a multiple of the node
            // count, the nodes cannot all hold the same entries. For example, 3 nodes with 2 DZ
            // slaves give 2 % 3 = 2, which returns false. Three nodes with 3 DZ slaves give 0 and
            // go on to the comparison.
            if(slavedNodes.Count % nodes.Count != 0)
                return false;

            var firstSlaved = slavedNodes.FirstOrDefault();
            // Every entry must be == to the first. With no entries at all, firstSlaved is null,
            // All over an empty list is true, and the nodes count as agreeing on having no slave.
            return slavedNodes.All(slaved => slaved == firstSlaved);
        }

        /// <summary>
        ///   Gets whether restraint fix status is the same for all nodes.
        /// </summary>
        private bool NodesHasSameFixedStatus(IList<NodeModel> nodes, RestraintType restraintType)
        {
            // An empty list returns false. Otherwise it returns true when every node has the
            // restraint or every node lacks it. For example, {DZ} and {} give false, while {} and
            // {} give true.
            if (nodes.Count == 0)
                return false;

            switch (restraintType)
            {
                case RestraintType.DZ:
                    if (nodes.All(node => node.Assignments.Restraints.Contains(RestraintType.DZ)))
                        return true;
                    if (nodes.All(node => !node.Assignments.Restraints.Contains(RestraintType.DZ)))
                        return true;
                    return false;

                case RestraintType.RX:
                    if (nodes.All(node => node.Assignments.Restraints.Contains(RestraintType.RX)))
                        return true;
                    if (nodes.All(node => !node.Assignments.Restraints.Contains(RestraintType.RX)))
                        return true;
                    return false;

                case RestraintType.RY:
                    if (nodes.All(node => node.Assignments.Restraints.Contains(RestraintType.RY)))
                        return true;
                    if (nodes.All(node => !node.Assignments.Restraints.Contains(RestraintType.RY)))
                        return true;
                    return false;
                default:
                    return false;
            }
        }

        private void ResetSpringOnNode(NodeModel node)
        {
            node.Assignments.NodalSpringLabel = string.Empty;
        }

        /// <summary>
        /// Returns whether the label changed. For example, previous "S1" with spring S1 gives
        /// false, previous "S1" with null gives true, and previous "" with null gives false. The
        /// label is blanked first so a null spring leaves the node without one.
        /// </summary>
        private bool AssingSpringToNode(NodeModel node, NodalSpringDefinitionModel spring)
        {
            string previousLabel = node.Assignments.NodalSpringLabel;
            this.ResetSpringOnNode(node);
            if (spring == null)
                return !string.IsNullOrWhiteSpace(previousLabel);
            node.Assignments.NodalSpringLabel = spring.Label;
            // Assigning a spring clears the node's pile definition and id through
            // RemovePileFromNode, so a node does not keep both.
            this.RemovePileFromNode(node);
            return !string.Equals(previousLabel, spring.Label, StringComparison.Ordinal);
        }

        private NodalSpringDefinitionModel GetSpringWithLabel(string label)
        {
            // The first spring in SpringList whose label matches exactly. It returns null when
            // none matches, and callers then leave the selection unset.
            return SpringList.FirstOrDefault(spring => spring.Label == label);
        }

        private bool NodesHasSameSpringAssigned(IList<NodeModel> nodes)
        {
            NodeModel firstNode = nodes.FirstOrDefault();
            if(firstNode == null)
                return false;
            // Compares labels with string.Equals against the first node. An empty list returns
            // false, and all-empty labels count as the same spring.
            return nodes.All(node => string.Equals(node.Assignments.NodalSpringLabel, firstNode.Assignments.NodalSpringLabel));
        }

        private void RemovePileFromNode(NodeModel node)
        {
            node.Assignments.PileDefinition = null;
            node.Assignments.PileId = 0;
        }
        #endregion
        /// <summary>
        /// Explicit interface member that forwards binding validation errors to the base class
        /// handler, which feeds HasErrors.
        /// </summary>
        void IRestraintsEditorContext.HandleBindingValidationError(ValidationErrorEventArgs e)
        {
            HandleBindingValidationError(e);
        }
    }
}
