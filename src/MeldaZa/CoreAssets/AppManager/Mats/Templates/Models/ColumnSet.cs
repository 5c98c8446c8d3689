/*
 * Groups column specifications under the design-code and unit-system filters inherited from
 * DependentModelBase. It is written as a Set element with repeated Column children.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("Set", Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class ColumnSet : DependentModelBase
	{
		#region Properties

		[XmlElement("Column")]
		public List<ColumnSpecs> Columns { get; set; } = new List<ColumnSpecs>();

		#endregion
		#region Constructors

		public ColumnSet()
		{
		}

		public ColumnSet(DesignCodeSpecs designCodes, UnitSystemSpecs unitSystems)
			: base(designCodes, unitSystems)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Same as Columns.Add, so the column is appended as given and duplicates are kept.
		/// </summary>
		public void Add(ColumnSpecs column)
		{
			Columns.Add(column);
		}

		#endregion
	}
}
