/*
 * A section listing point load sets, written as a LoadSets wrapper with one Set element per
 * PointLoadsSet. Its XmlRoot name applies only when a section is itself the document root.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("PoointLoads", Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class PointLoadsSection : BaseSection
	{
		#region Properties

		[XmlArray("LoadSets")]
		[XmlArrayItem("Set")]
		public List<PointLoadsSet> LoadSets { get; set; } = new List<PointLoadsSet>();

		#endregion
		#region Constructors

		public PointLoadsSection()
		{
		}

		#endregion
	}
}
