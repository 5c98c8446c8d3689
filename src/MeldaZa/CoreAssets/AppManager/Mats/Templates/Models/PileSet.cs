/*
 * Groups pile specifications under the design-code and unit-system filters inherited from
 * DependentModelBase, writing each pile as a repeated Pile element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class PileSet : DependentModelBase
	{
		#region Properties

		[XmlElement("Pile")]
		public List<PileSpecs> Piles { get; set; } = new List<PileSpecs>();

		#endregion
		#region Constructors

		public PileSet()
		{
		}

		/// <summary>
		/// Only the unit systems are set, so DesignCodes stays All.
		/// </summary>
		public PileSet(UnitSystemSpecs unitSystems)
			: base(unitSystems)
		{
		}

		public PileSet(DesignCodeSpecs designCodes, UnitSystemSpecs unitSystems)
			: base(designCodes, unitSystems)
		{
		}

		#endregion
	}
}
