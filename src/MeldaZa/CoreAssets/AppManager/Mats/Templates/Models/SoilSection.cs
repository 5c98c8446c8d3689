/*
 * A section listing soils, written as a Soils wrapper with one Soil element per SoilSpecs.
 * TemplateDefinition uses this type for two separate sections.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class SoilSection : BaseSection
	{
		#region Properties

		[XmlArray("Soils")]
		[XmlArrayItem("Soil")]
		public List<SoilSpecs> Soils { get; set; } = new List<SoilSpecs>();

		#endregion
		#region Constructors

		public SoilSection()
		{
		}

		#endregion
	}
}
