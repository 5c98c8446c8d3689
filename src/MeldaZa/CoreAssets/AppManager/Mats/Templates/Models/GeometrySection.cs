/*
 * A section holding one CodeItem, written under the element name GeometryGenerationCode, plus the
 * inherited IsVisible flag.
 */
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class GeometrySection : BaseSection
	{
		#region Properties

		[XmlElement("GeometryGenerationCode")]
		public CodeItem Code { get; set; } = new CodeItem();

		#endregion
		#region Constructors

		public GeometrySection()
		{
		}

		#endregion
	}
}
