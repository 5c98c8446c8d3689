/*
 * A section that lists area load sets, alongside the IsVisible flag it inherits from BaseSection.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class AreaLoadsSection : BaseSection
	{
		#region Properties

		/// <summary>
		/// Written as a LoadSets wrapper that holds one Set element for each AreaLoadSet.
		/// </summary>
		[XmlArray("LoadSets")]
		[XmlArrayItem("Set")]
		public List<AreaLoadSet> LoadSets { get; set; } = new List<AreaLoadSet>();

		#endregion
		#region Constructors

		public AreaLoadsSection()
		{
		}

		#endregion
	}
}
