/*
 * Holds plain data for per-node reaction results. ReactionEnvelopesDto ties a node id to three
 * lists: one of SoilSpringReaction and two of RestraintReaction. The Model types carry nullable
 * force and moment values, each paired with a string field. ElementDzQz pairs an optional element
 * number with left and right NodalCheck values, and SoilPressureSample is a flat record. No type
 * here validates or copies anything: each property stores and returns the given value or
 * reference, so a list read back is the same instance that was assigned.
 */
using System.Collections.Generic;

using Model;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Results
{
	public sealed class ReactionEnvelopesDto
	{
		private int nodeId;
		/// <summary>
		/// All three lists start null until a caller assigns them, so readers must check for null.
		/// Restraints and SlavedNodes share the RestraintReaction shape.
		/// </summary>
		private List<SoilSpringReaction> soilSpringsPiles;
		private List<RestraintReaction> restraints;
		private List<RestraintReaction> slavedNodes;

		public int NodeId
		{
			get
			{
				return nodeId;
			}
			set
			{
				nodeId = value;
			}
		}

		public List<SoilSpringReaction> SoilSpringsPiles
		{
			get
			{
				return soilSpringsPiles;
			}
			set
			{
				soilSpringsPiles = value;
			}
		}

		public List<RestraintReaction> Restraints
		{
			get
			{
				return restraints;
			}
			set
			{
				restraints = value;
			}
		}

		public List<RestraintReaction> SlavedNodes
		{
			get
			{
				return slavedNodes;
			}
			set
			{
				slavedNodes = value;
			}
		}
	}
}
namespace Model
{
	public sealed class RestraintReaction
	{
		/// <summary>
		/// Null means no value was stored for that component. Each nullable double pairs with the
		/// string field after it, and the two are set independently, so a null value can sit beside
		/// a non-null string.
		/// </summary>
		private double? restraintsFz;
		private string restraintsFzLdComb;
		private double? restraintsMx;
		private string restraintsMxLdComb;
		private double? restraintsMy;
		private string restraintsMyLdComb;

		public double? RestraintsFz
		{
			get
			{
				return restraintsFz;
			}
			set
			{
				restraintsFz = value;
			}
		}

		public string RestraintsFzLdComb
		{
			get
			{
				return restraintsFzLdComb;
			}
			set
			{
				restraintsFzLdComb = value;
			}
		}

		public double? RestraintsMx
		{
			get
			{
				return restraintsMx;
			}
			set
			{
				restraintsMx = value;
			}
		}

		public string RestraintsMxLdComb
		{
			get
			{
				return restraintsMxLdComb;
			}
			set
			{
				restraintsMxLdComb = value;
			}
		}

		public double? RestraintsMy
		{
			get
			{
				return restraintsMy;
			}
			set
			{
				restraintsMy = value;
			}
		}

		public string RestraintsMyLdComb
		{
			get
			{
				return restraintsMyLdComb;
			}
			set
			{
				restraintsMyLdComb = value;
			}
		}
	}
	public sealed class ElementDzQz
	{
		/// <summary>
		/// Nullable, so an ElementDzQz can exist without an element number; both NodalCheck fields
		/// also start null.
		/// </summary>
		private int? element;
		private NodalCheck leftDzQz;
		private NodalCheck rightDzQz;

		public int? Element
		{
			get
			{
				return element;
			}
			set
			{
				element = value;
			}
		}

		public NodalCheck LeftDzQz
		{
			get
			{
				return leftDzQz;
			}
			set
			{
				leftDzQz = value;
			}
		}

		public NodalCheck RightDzQz
		{
			get
			{
				return rightDzQz;
			}
			set
			{
				rightDzQz = value;
			}
		}
	}
	public sealed class SoilPressureSample
	{
		public int ElementId { get; set; }
		/// <summary>
		/// Unlike the nullable values elsewhere in this file, these doubles read 0 when never set,
		/// so an unset value cannot be told apart from a real zero.
		/// </summary>
		public double CompressionDz { get; set; }
		public ExceedanceCheck CompressionQz { get; set; }
		public int CompressionNode { get; set; }
		public string LdComb { get; set; }
		public double TensionDz { get; set; }
	}
	public sealed class SoilSpringReaction
	{
		/// <summary>
		/// Same nullable-value-plus-string pairing as RestraintReaction, repeated for soil, springs
		/// and pile.
		/// </summary>
		private double? soilFz;
		private string soilLdComb;
		private double? springsFz;
		private string springsLdComb;
		private double? pileFz;
		private string pileLdComb;

		public double? SoilFz
		{
			get
			{
				return soilFz;
			}
			set
			{
				soilFz = value;
			}
		}

		public string SoilLdComb
		{
			get
			{
				return soilLdComb;
			}
			set
			{
				soilLdComb = value;
			}
		}

		public double? SpringsFz
		{
			get
			{
				return springsFz;
			}
			set
			{
				springsFz = value;
			}
		}

		public string SpringsLdComb
		{
			get
			{
				return springsLdComb;
			}
			set
			{
				springsLdComb = value;
			}
		}

		public double? PileFz
		{
			get
			{
				return pileFz;
			}
			set
			{
				pileFz = value;
			}
		}

		public string PileLdComb
		{
			get
			{
				return pileLdComb;
			}
			set
			{
				pileLdComb = value;
			}
		}
	}
}
