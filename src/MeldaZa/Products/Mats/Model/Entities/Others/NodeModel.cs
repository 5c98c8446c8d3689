using System.Diagnostics;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using MeldaZa.CoreAssets.Infrastructure.Data;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// Represents a node on the project workspace.
    /// </summary>
    [MatsUndoManager]
    [DebuggerDisplay("{DisplayId}, {Location}")]
    public sealed class NodeModel : UndoableBaseEx
    {
        #region Fields
        /// <summary>
        /// The actual location of the member's node.
        /// </summary>
        private Point location;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the actual location of the member's node.
        /// </summary>
        public Point Location
        {
            get
            {
                return this.location;
            }

            set
            {
                // Point is recreated from the location so the devDept point always matches it; Z
                // is left at zero, and neither field is recorded for undo.
                if (this.location != value)
                {
                    this.location = value;
                    this.Point = new Point3D(value.X, value.Y);
                }
            }
        }

        /// <summary>
        /// Gets or sets control identifier.
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the custom node identifier used for displaying purpose.
        /// </summary>
        public string DisplayId
        {
            get
            {
                // For example, Id 12 is shown as "N12".
                return $"N{this.Id}";
            }
        }
        #endregion Properties

        /// <summary>
        /// Clones this <see cref="NodeModel"/> model.
        /// </summary>
        /// <returns>Deep copy <see cref="NodeModel"/>.</returns>
        public NodeModel Clone()
        {
            NodeModel clonedModel = new NodeModel();
            // Assignments are copied before Location, and Id is set last; CopyFrom leaves the pile
            // and column ids unset, so the clone's assignment ids are 0.
            clonedModel.Assignments.CopyFrom(this.Assignments);
            clonedModel.Location = this.Location;
            clonedModel.Id = this.Id;

            return clonedModel;
        }

        /// <summary>
        /// Gets the node assignments.
        /// </summary>
        public NodeAssignmentsModel Assignments { get; } = new NodeAssignmentsModel();

        /// <summary>
        /// Gets the devDept point instance.
        /// </summary>
        public Point3D Point { get; private set; } = new Point3D();
    }
}
