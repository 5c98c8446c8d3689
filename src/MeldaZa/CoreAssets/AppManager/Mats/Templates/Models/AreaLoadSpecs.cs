/*
 * Describes one area load for XML as a load case label, a case name and a Wz value, all written as
 * attributes of the element.
 */
using System;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class AreaLoadSpecs
	{
		#region Constructors

		public AreaLoadSpecs(string loadCaseLabel, string @case, Double wz)
		{
			LoadCaseLabel = loadCaseLabel;
			Case = @case;
			Wz = wz;
		}

		/// <summary>
		///   For serialization only
		/// </summary>
		public AreaLoadSpecs()
		{
		}

		#endregion
		#region Properties

		/// <summary>
		/// The attribute name comes from the property name through nameof, so renaming the property
		/// also renames the XML attribute.
		/// </summary>
		[XmlAttribute(nameof(LoadCaseLabel))]
		public String LoadCaseLabel { get; set; }

		[XmlAttribute]
		public String Case { get; set; }

		[XmlAttribute]
		public Double Wz { get; set; }

		#endregion
	}
}
