/*
 * Groups point loads under the design-code and unit-system filters from DependentModelBase,
 * writing each load as a repeated Load element directly under the set.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("LoadSet", Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class PointLoadsSet : DependentModelBase
	{
		#region Properties

		[XmlElement("Load")]
		public List<PointLoadSpecs> Loads { get; set; } = new List<PointLoadSpecs>();

		#endregion
		#region Constructors

		public PointLoadsSet()
		{
		}

		/// <summary>
		/// DesignCodes keeps its All default here.
		/// </summary>
		public PointLoadsSet(UnitSystemSpecs unitSystems)
			: base(unitSystems)
		{
		}

		public PointLoadsSet(DesignCodeSpecs designCodes, UnitSystemSpecs unitSystems)
			: base(designCodes, unitSystems)
		{
		}

		#endregion
	}
}
