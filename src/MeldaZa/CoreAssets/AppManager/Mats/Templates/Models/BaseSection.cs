/*
 * The base of the template section classes, giving each one an IsVisible attribute that reads as
 * false when the XML leaves it out.
 */
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("Section", Namespace = "http://vendor.example/Mats/Templates")]
	public class BaseSection
	{
		#region Properties

		[XmlAttribute("IsVisible")]
		public bool IsVisible { get; set; }

		#endregion
		#region Constructors

		public BaseSection()
		{
		}

		#endregion
	}
}
