/*
 * Describes one point load for XML as a load case label, a case name and the Pz, Mx and My values,
 * all written as attributes of the element.
 */
using System;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class PointLoadSpecs
	{
		#region Constructors

		public PointLoadSpecs(string loadCaseLabel, string @case, Double pz, Double mx, Double my)
		{
			LoadCaseLabel = loadCaseLabel;
			Case = @case;
			Pz = pz;
			Mx = mx;
			My = my;
		}

		/// <summary>
		///   For serialization only
		/// </summary>
		public PointLoadSpecs()
		{
		}

		#endregion
		#region Properties

		/// <summary>
		/// The attribute name comes from nameof, so renaming the property also renames the
		/// attribute in the XML.
		/// </summary>
		[XmlAttribute(nameof(LoadCaseLabel))]
		public String LoadCaseLabel { get; set; }

		[XmlAttribute]
		public String Case { get; set; }

		[XmlAttribute]
		public Double Pz { get; set; }

		[XmlAttribute]
		public Double Mx { get; set; }

		[XmlAttribute]
		public Double My { get; set; }

		#endregion
	}
}
