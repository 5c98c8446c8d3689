/*
 * Holds a group of area loads plus the design codes and unit systems the group is meant for.
 * DependentModelBase supplies those two filters as the ForCodes and ForUnitSystems attributes, and
 * both default to All. AreaLoadSet adds the loads themselves as repeated Load children.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class AreaLoadSet : DependentModelBase
	{
		#region Properties

		/// <summary>
		/// There is no wrapper element, so each load is written directly under the set as its own
		/// Load element.
		/// </summary>
		[XmlElement("Load")]
		public List<AreaLoadSpecs> Loads { get; set; } = new List<AreaLoadSpecs>();

		#endregion
		#region Constructors

		public AreaLoadSet()
		{
		}

		public AreaLoadSet(DesignCodeSpecs designCodes, UnitSystemSpecs unitSystems)
			: base(designCodes, unitSystems)
		{
		}

		public AreaLoadSet(UnitSystemSpecs unitSystems)
			: base(unitSystems)
		{
		}

		#endregion
	}
	[XmlRoot]
	public abstract class DependentModelBase : ModelBase
	{
		#region Properties

		[XmlAttribute("ForCodes")]
		public DesignCodeSpecs DesignCodes { get; set; } = DesignCodeSpecs.All;

		[XmlAttribute("ForUnitSystems")]
		public UnitSystemSpecs UnitSystems { get; set; } = UnitSystemSpecs.All;

		#endregion
		#region Constructors

		protected DependentModelBase()
		{
		}

		/// <summary>
		/// This constructor sets only the unit systems, so DesignCodes keeps its All default.
		/// </summary>
		protected DependentModelBase(UnitSystemSpecs unitSystems)
		{
			UnitSystems = unitSystems;
		}

		protected DependentModelBase(DesignCodeSpecs designCodes, UnitSystemSpecs unitSystems)
		{
			DesignCodes = designCodes;
			UnitSystems = unitSystems;
		}

		#endregion
	}
}
