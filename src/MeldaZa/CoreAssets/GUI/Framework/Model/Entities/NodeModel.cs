/*
 * Represents a node of the model: a location plus a NodeType, with edits tracked for undo through
 * MementoUndoableBase. The Location and NodeType setters wrap each change in undoable changing and
 * changed notifications; LocationX and LocationY never touch the field themselves but build a new
 * point and go through Location, so editing one coordinate yields one undoable Location change.
 * FromPoints turns a point list into nodes and Clone copies a node, both building through the
 * constructor, which writes the fields directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Entities
{
    [System.Diagnostics.DebuggerDisplay("Location: {Location} | Type: {NodeType}")]
    public sealed class NodeModel : MementoUndoableBase
    {
        #region Private Fields

        private Point location;

        private NodeType nodeType;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Null when the node was built without a factory, and in any clone whose source had no
        /// assignments.
        /// </summary>
        public INodeAssignments Assignments { get; private set; }

        public NodeType NodeType
        {
            get
            {
                return nodeType;
            }
            set
            {
                if (nodeType != value)
                {
                    var oldType = nodeType;
                    RaiseUndoablePropertyChanging(oldType, value);
                    nodeType = value;
                    RaiseUndoablePropertyChanged(oldType, value);
                }
            }
        }

        public Point Location
        {
            get
            {
                return location;
            }
            set
            {
                if (location != value)
                {
                    var oldLocation = location;
                    RaiseUndoablePropertyChanging(oldLocation, value);
                    location = value;
                    RaiseUndoablePropertyChanged(oldLocation, value);
                    // After the undoable notification, plain notifications follow for Location and
                    // both coordinate properties, so views bound to LocationX or LocationY refresh
                    // too.
                    RaisePropertyChanged("Location");
                    RaisePropertyChanged(() => LocationX);
                    RaisePropertyChanged(() => LocationY);
                }
            }
        }

        public double LocationX
        {
            get
            {
                return Location.X;
            }
            set
            {
                // Example: with Location at (3, 7), setting LocationX to 5 builds (5, 7) and
                // assigns it to Location, whose setter carries the undo record; the LocationX
                // notifications raised here are plain ones.
                if (Location.X != value)
                {
                    RaisePropertyChanging("LocationX");
                    Location = new Point(value, Location.Y);
                    RaisePropertyChanged("LocationX");
                }
            }
        }

        public double LocationY
        {
            get
            {
                return Location.Y;
            }
            set
            {
                if (Location.Y != value)
                {
                    RaisePropertyChanging("LocationY");
                    Location = new Point(Location.X, value);
                    RaisePropertyChanged("LocationY");
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        public NodeModel(IUndoManager undoManager, IAssignmentsFactory assignmentsFactory, Point location, NodeType nodeType)
            : base(undoManager)
        {
            this.location = location;
            this.nodeType = nodeType;

            if (assignmentsFactory != null)
            {
                Assignments = assignmentsFactory.CreateNodeAssignments(UndoManager, this);
            }
        }

        #endregion Constructors

        #region Methods

        public static IList<NodeModel> FromPoints(IList<Point> points, IUndoManager undoManager, IAssignmentsFactory assignmentsFactory = null)
        {
            ValidationHelper.IsNotNull(points, "points", Component.GUIFramework, "{8840E794-F3E8-4893-87C5-D688039FFFAF}");
            ValidationHelper.IsNotNull(undoManager, "undoManager", Component.GUIFramework, "{DF143EC4-94E6-4AF5-B7E4-A0C67EC18A88}");

            // Distinct drops duplicate points by Point equality, so three inputs with two equal
            // points give two nodes; each node has UndoEnabled set to false and gets Assignments
            // only if a factory is passed.
            return points.Distinct().Select(item => new NodeModel(undoManager, assignmentsFactory, item, NodeType.Free) { UndoEnabled = false }).ToList();
        }

        public NodeModel Clone()
        {
            // Passing a null factory keeps the constructor from creating new assignments, which
            // are then replaced by a clone of this node's Assignments; the copy shares this node's
            // UndoManager.
            return new NodeModel(UndoManager, null, location, nodeType)
            {
                Assignments = Assignments != null ? Assignments.Clone() : null
            };
        }

        public override String ToString()
        {
            return "X = {0}, Y = {1}".FormatText(LocationX, LocationY);
        }

        #endregion Methods
    }
}
