using System;
using System.Collections.Generic;
using System.Linq;

using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// Represents node's assignments data.
    /// </summary>
    [MatsUndoManager]
    public sealed class NodeAssignmentsModel : MementoUndoableEx
    {
        #region Fields

        /// <summary>
        /// A dictionary that maps a load case string to <see cref="ConcentratedLoadAssignmentModel"/> item.
        /// </summary>
        private readonly Dictionary<string, ConcentratedLoadAssignmentModel> pointLoads;

        /// <summary>
        /// The column definition's model.
        /// </summary>
        private ColumnDefinitionModel columnDefinition;

        /// <summary>
        /// The column's index that identify column component.
        /// </summary>
        private int columnId;

        /// <summary>
        /// The nodal spring definition label.
        /// </summary>
        private string nodalSpringLabel;

        /// <summary>
        /// The slaved node assigned to the node.
        /// </summary>
        private List<SlavedNodeDefinitionModel> slavedNodes = null;

        /// <summary>
        /// The restraints.
        /// </summary>
        private HashSet<RestraintType> restraints = null;

        /// <summary>
        /// The pile definition's model.
        /// </summary>
        private PileDefinitionModel pileDefinition;

        /// <summary>
        /// The pile's index that identify pile component.
        /// </summary>
        private int pileId;
        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeAssignmentsModel"/> class.
        /// </summary>
        public NodeAssignmentsModel()
        {
            // Point loads are keyed by load-case name, so a node holds at most one load per load
            // case.
            this.pointLoads = new Dictionary<string, ConcentratedLoadAssignmentModel>();
            this.restraints = new HashSet<RestraintType>();
            this.slavedNodes = new List<SlavedNodeDefinitionModel>();
        }

        #region Properties
        /// <summary>
        /// Gets the set of <see cref="RestraintType"/> values.
        /// </summary>
        public ISet<RestraintType> Restraints
        {
            get
            {
                // The live set is returned, so callers can change restraints directly, and such
                // changes bypass undo recording.
                return this.restraints;
            }
        }

        /// <summary>
        /// Gets the list of <see cref="SlavedNodeDefinitionModel"/> values.
        /// </summary>
        public IList<SlavedNodeDefinitionModel> SlavedNodes
        {
            get
            {
                return this.slavedNodes;
            }
        }

        /// <summary>
        /// Gets or sets the nodal spring label.
        /// </summary>
        public string NodalSpringLabel
        {
            get
            {
                return this.nodalSpringLabel;
            }

            set
            {
                if (this.nodalSpringLabel != value)
                {
                    string oldValue = this.nodalSpringLabel;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "NodalSpringLabel");
                    this.nodalSpringLabel = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "NodalSpringLabel");
                }
            }
        }

        /// <summary>
        /// Gets the concentrated loads.
        /// </summary>
        public IReadOnlyList<ConcentratedLoadAssignmentModel> ConcentratedLoads
        {
            get
            {
                // A fresh list is built on each read, so changes to the result do not reach the
                // node, and its order follows the dictionary rather than insertion order.
                return this.pointLoads.Values.ToList();
            }
        }

        /// <summary>
        /// Gets the label of pile definition model.
        /// </summary>
        public string PileLabel
        {
            get
            {
                return this.PileDefinition?.Label;
            }
        }

        /// <summary>
        /// Gets the label of column definition model.
        /// </summary>
        public string ColumnLabel
        {
            get
            {
                return this.ColumnDefinition?.Label;
            }
        }

        /// <summary>
        /// Gets or sets the pile definition.
        /// </summary>
        public PileDefinitionModel PileDefinition
        {
            get
            {
                return this.pileDefinition;
            }

            set
            {
                if (this.pileDefinition != value)
                {
                    PileDefinitionModel oldValue = this.pileDefinition;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "PileDefinition");
                    this.pileDefinition = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "PileDefinition");
                    // PileLabel is derived from the definition, so it is announced separately
                    // after the undoable change.
                    this.RaisePropertyChanged("PileLabel");

                    // Clearing the definition also resets the id to -1, and that reset is recorded
                    // as its own undo step; assigning a new definition leaves the old id in place.
                    if (value == null)
                    {
                        this.PileId = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the column definition.
        /// </summary>
        public ColumnDefinitionModel ColumnDefinition
        {
            get
            {
                return this.columnDefinition;
            }

            set
            {
                if (this.columnDefinition != value)
                {
                    ColumnDefinitionModel oldValue = this.columnDefinition;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "ColumnDefinition");
                    this.columnDefinition = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "ColumnDefinition");
                    this.RaisePropertyChanged("ColumnLabel");

                    if (value == null)
                    {
                        this.ColumnId = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the pile id.
        /// </summary>
        public int PileId
        {
            get
            {
                return this.pileId;
            }

            set
            {
                if (this.pileId != value)
                {
                    int oldValue = this.pileId;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "PileId");
                    this.pileId = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "PileId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the column id.
        /// </summary>
        public int ColumnId
        {
            get
            {
                return this.columnId;
            }

            set
            {
                if (this.columnId != value)
                {
                    int oldValue = this.columnId;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "ColumnId");
                    this.columnId = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "ColumnId");
                }
            }
        }

        /// <summary>
        /// Gets the custom node pile identifier used for displaying purpose.
        /// </summary>
        public string DisplayPileId
        {
            get
            {
                // With no pile assigned the id is -1, so this reads "P-1".
                return $"P{this.PileId}";
            }
        }

        /// <summary>
        /// Gets the custom node column identifier used for displaying purpose.
        /// </summary>
        public string DisplayColumnId
        {
            get
            {
                return $"C{this.ColumnId}";
            }
        }

        /// <summary>
        /// Gets a value indicating whether there any members assignments.
        /// </summary>
        public bool HasAnyAssignments
        {
            get
            {
                // The node counts as empty only when every one of these is empty; a label made
                // only of whitespace counts as no assignment.
                return !(
                    string.IsNullOrWhiteSpace(this.ColumnLabel) &&
                    string.IsNullOrWhiteSpace(this.PileLabel) &&
                    string.IsNullOrWhiteSpace(this.NodalSpringLabel) &&
                    !this.ConcentratedLoads.Any() &&
                    !this.Restraints.Any() &&
                    !this.SlavedNodes.Any());
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Merges this <see cref="NodeAssignmentsModel"/> with another one.
        /// </summary>
        /// <param name="other">The other <see cref="NodeAssignmentsModel"/>.</param>
        public void UnionWith(NodeAssignmentsModel other)
        {
            // A value from other wins only when it is not null, not empty as text and not the
            // type's default, so other's id 0 never replaces this node's id; other's pile id is
            // taken only when other has a pile definition, while a column id of -1 still wins.
            if (other.PileDefinition != null)
            {
                this.PileId = this.GetNewOrOldValue(this.PileId, other.PileId);
            }

            this.ColumnId = this.GetNewOrOldValue(this.ColumnId, other.ColumnId);

            this.PileDefinition = this.GetNewOrOldValue(this.PileDefinition, other.PileDefinition);
            this.ColumnDefinition = this.GetNewOrOldValue(this.ColumnDefinition, other.ColumnDefinition);

            // Loads are replaced as a whole rather than merged: when other has any load, every
            // existing load here is dropped first.
            if (other.ConcentratedLoads.Any())
            {
                this.pointLoads.Clear();

                other.ConcentratedLoads.ForEachItem(load => this.AddConcentratedLoad(load.Clone()));
            }

            // Restraints and slaved nodes are replaced together; if other has either one, both
            // collections here are overwritten, even if other's collection of the other kind is
            // empty.
            if (other.restraints.Any() || other.slavedNodes.Any())
            {
                this.restraints.Clear();
                this.slavedNodes.Clear();

                // Slaved node objects are shared with other here, not cloned, and these edits to
                // the collections bypass undo recording.
                this.restraints.AddRange(other.restraints);
                this.slavedNodes.AddRange(other.slavedNodes);
            }

            this.NodalSpringLabel = this.GetNewOrOldValue(this.NodalSpringLabel, other.NodalSpringLabel);
        }

        /// <summary>
        /// Copies the actual <see cref="NodeAssignmentsModel" /> from the specified model.
        /// </summary>
        /// <param name="nodeAssignments">The source model.</param>
        public void CopyFrom(object nodeAssignments)
        {
            // A non-matching or null argument clears every assignment, because each step below
            // then falls back to null or an empty collection.
            NodeAssignmentsModel sourceModel = nodeAssignments as NodeAssignmentsModel;

            // PileId and ColumnId are not copied, apart from the reset to -1 the setters make when
            // a definition becomes null.
            this.ColumnDefinition = sourceModel?.ColumnDefinition;
            this.PileDefinition = sourceModel?.PileDefinition;
            this.pointLoads.Clear();

            if (sourceModel != null)
            {
                foreach (ConcentratedLoadAssignmentModel load in sourceModel.ConcentratedLoads)
                {
                    this.AddConcentratedLoad(load.Clone());
                }
            }

            // New collection instances are created, so later edits to the source's sets do not
            // reach this node, but the slaved node objects themselves remain shared.
            this.restraints = sourceModel?.restraints.ToHashSet() ?? new HashSet<RestraintType>();
            this.slavedNodes = sourceModel?.slavedNodes.ToList() ?? new List<SlavedNodeDefinitionModel>();

            this.NodalSpringLabel = sourceModel?.NodalSpringLabel;
        }

        /// <summary>
        /// Indicates whether <see cref="NodeAssignmentsModel" /> is strictequals with another one <see cref="NodeAssignmentsModel" />.
        /// </summary>
        /// <param name="nodeAssignments">The other <see cref="NodeAssignmentsModel" /> model.</param>
        /// <returns><see langword="true" /> if the properties are equal; otherwise, <see langword="false" />.</returns>
        public bool IsEqual(object nodeAssignments)
        {
            NodeAssignmentsModel otherModel = nodeAssignments as NodeAssignmentsModel;

            if (otherModel == null)
            {
                return false;
            }

            // Piles and columns are compared by label only, so two different definitions with the
            // same label count as equal; ids are not compared.
            if (this.ColumnLabel == otherModel.ColumnLabel && this.PileLabel == otherModel.PileLabel)
            {
                // Loads are compared in dictionary order, so equal sets of loads stored in a
                // different order may not count as equal.
                if (CollectionsComparer.AreEqual(this.ConcentratedLoads, otherModel.ConcentratedLoads, (c1, c2) => c1.IsEqual(c2)))
                {
                    if (this.Restraints.SetEquals(otherModel.Restraints) && CollectionsComparer.AreEqual(this.SlavedNodes, otherModel.SlavedNodes, (s1, s2) => s1.IsEqual(s2)))
                    {
                        return this.nodalSpringLabel == otherModel.nodalSpringLabel;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Adds the concentrated load.
        /// </summary>
        /// <param name="concentratedLoad">The concentrated load.</param>
        /// <exception cref="System.ArgumentNullException">concentratedLoad</exception>
        public void AddConcentratedLoad(ConcentratedLoadAssignmentModel concentratedLoad)
        {
            if (concentratedLoad == null)
            {
                throw new ArgumentNullException("concentratedLoad");
            }

            // A load for a case already present replaces the earlier one rather than adding a
            // second.
            string key = concentratedLoad.LoadCase.Case;

            this.pointLoads[key] = concentratedLoad;
        }

        /// <summary>
        /// Fixes the loads index.
        /// </summary>
        public void RebuildPointLoads()
        {
          // The dictionary is rebuilt from the stored loads so keys follow each load's current
          // case name after a case has been renamed; if two loads now share a name, the outcome
          // depends on how AddRange handles duplicate keys.
          List<ConcentratedLoadAssignmentModel> tmpLoads = this.pointLoads.Values.ToList();

            this.pointLoads.Clear();
            this.pointLoads.AddRange(tmpLoads, item => item.LoadCase.Case);
        }

        /// <summary>
        /// Removes the point load with specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if item is successfully removed; otherwise, <c>false</c>.</returns>
        public bool RemovePointLoad(string key)
        {
            if (this.pointLoads.Keys.Contains(key))
            {
                this.pointLoads.Remove(key);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether node has any concentrated load assignments.
        /// </summary>
        /// <returns><c>true</c> if node has at least one load assignment; otherwise, <c>false</c>.</returns>
        public bool HasPointLoadsAssigned()
        {
            return this.pointLoads.Any();
        }

        /// <summary>
        /// Tries to get the value associated with the specified load case from the dictionary. Returns <c>null</c> if not found.
        /// </summary>
        /// <param name="key">The key to search for.</param>
        /// <returns>The <see cref="ConcentratedLoadAssignmentModel"/> that was found; otherwise, <c>null</c>.</returns>
        public ConcentratedLoadAssignmentModel GetPointLoad(string key)
        {
            if (this.pointLoads.TryGetValue(key, out var concentratedLoadAssignmentModel))
            {
                return concentratedLoadAssignmentModel;
            }

            return null;
        }

        /// <summary>
        /// Clones this <see cref="NodeAssignmentsModel"/> model.
        /// </summary>
        /// <returns>Deep copy of <see cref="NodeAssignmentsModel"/>.</returns>
        public NodeAssignmentsModel Clone()
        {
            NodeAssignmentsModel model = new NodeAssignmentsModel();
            // CopyFrom does not copy the ids, so the clone has PileId and ColumnId 0, and it
            // shares the slaved node objects.
            model.CopyFrom(this);
            return model;
        }

        /// <summary>
        /// Adds the or replace slaved node.
        /// </summary>
        /// <param name="slavedNode">The slaved node.</param>
        /// <exception cref="System.ArgumentNullException">slavedNode</exception>
        public void AddOrReplaceSlavedNode(SlavedNodeDefinitionModel slavedNode)
        {
            if (slavedNode == null)
            {
                throw new ArgumentNullException("slavedNode");
            }

            // A slaved node is matched by its Slave value; a match is replaced in place so its
            // position in the list is kept.
            SlavedNodeDefinitionModel existingItem = this.slavedNodes.FirstOrDefault(item => item.Slave == slavedNode.Slave);

            if (existingItem != null)
            {
                int index = this.slavedNodes.IndexOf(existingItem);
                this.slavedNodes[index] = slavedNode;
                return;
            }

            // This fallback keeps the same instance from being added twice.
            if (!this.slavedNodes.Contains(slavedNode))
            {
                this.slavedNodes.Add(slavedNode);
            }
        }

        /// <summary>
        /// Removes the slaved node.
        /// </summary>
        /// <param name="label">The slaved node label.</param>
        public void RemoveSlavedNode(string label)
        {
            if (label != null)
            {
                // Only the first slaved node with that label is removed; a slaved node with a null
                // label throws here.
                SlavedNodeDefinitionModel slavedNodeItem = this.slavedNodes.FirstOrDefault(item => item.Label.Equals(label));

                if (slavedNodeItem != null)
                {
                    this.slavedNodes.Remove(slavedNodeItem);
                }
            }
        }

        /// <summary>
        /// Adds a restraint from the set.
        /// </summary>
        /// <param name="restraintType">The <see cref="RestraintType"/> value.</param>
        public void AddRestraint(RestraintType restraintType)
        {
            if (!this.restraints.Contains(restraintType))
            {
                this.restraints.Add(restraintType);
            }
        }

        /// <summary>
        /// Removes a restraint from the set.
        /// </summary>
        /// <param name="restraintType">The <see cref="RestraintType"/> value.</param>
        public void RemoveRestraint(RestraintType restraintType)
        {
            this.restraints.Remove(restraintType);
        }

        /// <summary>
        /// Clears point load assignments.
        /// </summary>
        public void ClearPointLoads()
        {
            this.pointLoads.Clear();
        }

        private T GetNewOrOldValue<T>(T oldValue, T newValue)
        {
            // An item whose text form is empty counts as having no value, so its old value is
            // kept; for int and similar value types the default, such as 0, also counts as no
            // value.
            if (newValue != null && !string.IsNullOrEmpty(newValue.ToString()))
            {
                if (!newValue.Equals(default(T)))
                {
                    return newValue;
                }
            }

            return oldValue;
        }
        #endregion Methods
    }
}
