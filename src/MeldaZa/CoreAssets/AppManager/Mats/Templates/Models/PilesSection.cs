/*
 * A section listing pile sets, written as a PilesSets wrapper with one Set element per PileSet,
 * plus the IsVisible flag from BaseSection.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("Piles", Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class PilesSection : BaseSection
	{
		#region Properties

		[XmlArray("PilesSets")]
		[XmlArrayItem("Set")]
		public List<PileSet> PilesSets { get; set; } = new List<PileSet>();

		#endregion
		#region Constructors

		public PilesSection()
		{
		}

		#endregion
	}
}
