using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Node
	/// </summary>
	[DataContract(Name = "Node", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	[KnownType(typeof(Point))]
	internal sealed class Node
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Node"/> class.
		/// </summary>
		/// <param name="location">The node location.</param>
		/// <param name="nodeType">The node type.</param>
		/// <param name="columnLabel">The column label.</param>
		/// <param name="columnId">The column ID.</param>
		/// <param name="pileLabel">The pile label.</param>
		/// <param name="nodalSpringLabel">The nodal spring label.</param>
		/// <param name="concentratedLoads">The concentrated loads.</param>
		/// <param name="slavedNodesLabels">The slaved nodes labels.</param>
		/// <param name="restraints">The restraints.</param>
		public Node(Point location, NodeType nodeType, string columnLabel, int columnId, string pileLabel, string nodalSpringLabel, IEnumerable<PointLoadAssignmentPM> concentratedLoads, IEnumerable<string> slavedNodesLabels, IEnumerable<RestraintType> restraints)
		{
			// Label properties are kept exactly as passed, so null means no column, pile or spring
			// is assigned. ColumnId is stored with them and is not required on read.
			Location = location;
			NodeType = nodeType;
			ColumnLabel = columnLabel;
			ColumnId = columnId;
			PileLabel = pileLabel;
			NodalSpringLabel = nodalSpringLabel;
            // Each list is created new and filled by copying, so a null argument yields an empty
            // list rather than a null member. Later changes to the caller's sequences do not reach
            // the node.
            ConcentratedLoads = new List<PointLoadAssignmentPM>();
            SlavedNodesLabels = new List<string>();
            Restraints = new List<RestraintType>();
			// A null sequence is skipped rather than rejected. Duplicates are kept as given and no
			// labels are checked against definitions here.
			if (concentratedLoads != null)
            {
				ConcentratedLoads.AddRange(concentratedLoads);
            }
			if (slavedNodesLabels != null)
            {
				SlavedNodesLabels.AddRange(slavedNodesLabels);
            }
			// Restraints are appended in input order without removing repeats, so one restraint
			// type can appear more than once.
			if (restraints != null)
            {
				Restraints.AddRange(restraints);
            }
		}

		/// <summary>
		/// Gets the location of the node in <b>inch-radian</b>.
		/// </summary>
		/// <value>
		/// The location.
		/// </value>
		[DataMember(Name = "Location", IsRequired = true)]
		public Point Location { get; private set; }

		/// <summary>
		/// Gets the type of the node.
		/// </summary>
		/// <value>
		/// The type of the node.
		/// </value>
		[DataMember(Name = "NodeType", IsRequired = true)]
		public NodeType NodeType { get; private set; }

		/// <summary>
		/// Gets or sets the column label.
		/// </summary>
		/// <value>
		/// The column label.
		/// </value>
		[DataMember(Name = "ColumnLabel", IsRequired = true)]
		public string ColumnLabel { get; set; }

		/// <summary>
		/// Gets or sets the pile label.
		/// </summary>
		/// <value>
		/// The pile label.
		/// </value>
		[DataMember(Name = "PileLabel", IsRequired = true)]
		public string PileLabel { get; set; }

		/// <summary>
		/// Gets or sets the nodal spring label.
		/// </summary>
		/// <value>
		/// The nodal spring label.
		/// </value>
		[DataMember(Name = "NodalSpringLabel", IsRequired = true)]
		public string NodalSpringLabel { get; set; }

		/// <summary>
		/// Gets the concentrated loads.
		/// </summary>
		/// <value>
		/// The concentrated loads.
		/// </value>
		[DataMember(Name = "ConcentratedLoads", IsRequired = true)]
        public List<PointLoadAssignmentPM> ConcentratedLoads { get; private set; }

		/// <summary>
		/// Gets the labels of the slaved nodes.
		/// </summary>
		/// <value>
		/// The slaved nodes.
		/// </value>
		[DataMember(Name = "SlavedNodes", IsRequired = true)]
        public List<string> SlavedNodesLabels { get; private set; }

		/// <summary>
		/// Gets the restraints.
		/// </summary>
		/// <value>
		/// The restraints.
		/// </value>
		[DataMember(Name = "Restraints", IsRequired = true)]
        public List<RestraintType> Restraints { get; private set; }

		/// <summary>
		/// Gets or sets the ID of this node.
		/// </summary>
		/// <value>
		/// The ID of this node.
		/// </value>
		[DataMember(Name = "ID", IsRequired = false)]
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the column id.
		/// </summary>
		/// <value>
		/// The column id.
		/// </value>
		[DataMember(Name = "ColumnId", IsRequired = false)]
		public int ColumnId { get; set; }

		/// <summary>
		/// Gets or sets the pile id.
		/// </summary>
		/// <value>
		/// The pile id.
		/// </value>
		[DataMember(Name = "PileId", IsRequired = false)]
		public int PileId { get; set; }
	}
}
