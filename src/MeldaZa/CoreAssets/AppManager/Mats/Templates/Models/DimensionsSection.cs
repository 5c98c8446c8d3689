/*
 * A section holding the template's dimension parameters, written as a Parameters wrapper with one
 * Parameter element per TemplateParameter, plus the inherited IsVisible flag.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("Dimensions", Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class DimensionsSection : BaseSection
	{
		#region Properties

		[XmlArray("Parameters")]
		[XmlArrayItem("Parameter")]
		public List<TemplateParameter> Parameters { get; set; } = new List<TemplateParameter>();

		#endregion
		#region Constructors

		public DimensionsSection()
		{
		}

		#endregion
	}
}
