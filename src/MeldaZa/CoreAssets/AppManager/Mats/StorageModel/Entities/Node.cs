/*
 * Holds one point of the storage model: its type, its location, and the column, pile, spring,
 * load, slaving and restraint data assigned to it. A node is built either from a location and a
 * type, with empty lists, or as a copy of another node that gets its own lists and its own load
 * objects. HasAssignedData tells whether anything beyond position and identity is attached.
 * IsEqual compares two nodes field by field.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using MeldaZa.CoreAssets.GUI.Framework.Core;

#endregion

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities {
    public class Node {
        private int id;
        private Infrastructure.Data.Point location;
        private readonly NodeType nodeType;
        private string columnLabel;
        private int columnId;
        private string pileLabel;
        private string nodalSpringLabel;
        /// <summary>
        /// These lists are readonly and exposed by reference through their properties, so callers
        /// fill and clear them in place; they are never replaced after construction.
        /// </summary>
        private readonly List<PointLoadAssignment> concentratedLoads;
        private readonly List<string> slavedNodes;
        private readonly List<RestraintType> restraints;

        private int pileId;

        public Node(Infrastructure.Data.Point location, NodeType nodeType) {
            this.Location = location;
            this.nodeType = nodeType;
            this.concentratedLoads = new List<PointLoadAssignment>();
            this.slavedNodes = new List<string>();
            this.restraints = new List<RestraintType>();
        }
        public Node(Node other) {
            if (other == null)
                throw new ArgumentNullException(nameof(other));

            this.Id = other.Id;
            this.Location = other.Location;
            this.nodeType = other.NodeType;
            this.columnLabel = other.ColumnLabel;
            this.columnId = other.ColumnId;
            this.pileLabel = other.PileLabel;
            this.nodalSpringLabel = other.NodalSpringLabel;
            // Each load is cloned, so editing a copy's loads leaves the source node's loads
            // untouched; slaved node names and restraints go into new lists holding the same
            // elements.
            this.concentratedLoads = other.ConcentratedLoads.Select(a => new PointLoadAssignment(a)).ToList();
            this.slavedNodes = other.SlavedNodes.ToList();
            this.restraints = other.Restraints.ToList();
            this.PileId = other.PileId;
        }

        public int Id { get => id; set => id = value; }

        public Infrastructure.Data.Point Location { get => location; set => location = value; }

        public NodeType NodeType => nodeType;

        public string ColumnLabel { get => columnLabel; set => columnLabel = value; }

        public int ColumnId { get => columnId; set => columnId = value; }

        public string PileLabel { get => pileLabel; set => pileLabel = value; }

        public string NodalSpringLabel { get => nodalSpringLabel; set => nodalSpringLabel = value; }

        public List<PointLoadAssignment> ConcentratedLoads => concentratedLoads;

        public List<string> SlavedNodes => slavedNodes;

        public List<RestraintType> Restraints => restraints;

        public int PileId { get => pileId; set => pileId = value; }

        /// <summary>
        /// Only labels with non-whitespace text and non-empty lists count. Id, Location, ColumnId
        /// and PileId are ignored, so a node with ColumnId 5 but a blank ColumnLabel returns false.
        /// </summary>
        public bool HasAssignedData() =>
            !string.IsNullOrWhiteSpace(this.ColumnLabel) ||
            !string.IsNullOrWhiteSpace(this.PileLabel) ||
            !string.IsNullOrWhiteSpace(this.NodalSpringLabel) ||
            this.ConcentratedLoads.Any() ||
            this.SlavedNodes.Any() ||
            this.Restraints.Any();

        /// <summary>
        /// Runtime types must match exactly, so a Node never equals an instance of a subclass. Null
        /// is rejected here because the typed comparison below does no null check.
        /// </summary>
        public bool IsEqual(object other) {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (other.GetType() != this.GetType()) return false;
            return this.Equals((Node)other);
        }
        protected bool Equals(Node other) {
            // Labels use string.Equals, which is case-sensitive and treats two nulls as equal.
            // Only NodalSpringLabel maps null to empty, so a null and an empty spring label match
            // while a null and an empty ColumnLabel do not. Loads are matched with
            // PointLoadAssignment.IsEqual, not Equals.
            return
                this.Id == other.Id &&
                this.Location.Equals(other.Location) &&
                this.NodeType == other.NodeType &&
                string.Equals(this.ColumnLabel, other.ColumnLabel) &&
                this.ColumnId == other.ColumnId &&
                string.Equals(this.PileLabel, other.PileLabel) &&
                string.Equals(this.NodalSpringLabel ?? string.Empty, other.NodalSpringLabel ?? string.Empty) &&
                CollectionsComparer.AreEqual<PointLoadAssignment>((IList<PointLoadAssignment>)this.ConcentratedLoads, other.ConcentratedLoads, (b, c) => b.IsEqual(c)) &&
                CollectionsComparer.AreListsEqual<string>((IList<string>)this.SlavedNodes, other.SlavedNodes) &&
                CollectionsComparer.AreListsEqual<RestraintType>((IList<RestraintType>)this.Restraints, other.Restraints) &&
                this.PileId == other.PileId;

        }
    }
}
