/*
 * A section listing column sets, written as a ColumnSets wrapper with one Set element per
 * ColumnSet, plus the IsVisible flag from BaseSection.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("Columns", Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class ColumnsSection : BaseSection
	{
		#region Properties

		[XmlArray("ColumnSets")]
		[XmlArrayItem("Set")]
		public List<ColumnSet> ColumnsSets { get; set; } = new List<ColumnSet>();

		#endregion
		#region Constructors

		public ColumnsSection()
		{
		}

		#endregion
	}
}
