/*
 * Describes one soil by its label, subgrade modulus and allowable pressure, all as attributes.
 * Each soil carries its own design-code and unit-system filters from DependentModelBase, and it
 * converts itself into the storage-model SoilDefinition.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

using System;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class SoilSpecs : DependentModelBase
	{
		public SoilSpecs(DesignCodeSpecs designCodes, UnitSystemSpecs unitSystems, String label, Double subgradeModulus, Double allowablePressure)
			: base(designCodes, unitSystems)
		{
			Label = label;
			SubgradeModulus = subgradeModulus;
			AllowablePressure = allowablePressure;
		}

		/// <summary>
		/// This constructor leaves DesignCodes at its All default.
		/// </summary>
		public SoilSpecs(UnitSystemSpecs unitSystems, String label, Double subgradeModulus, Double allowablePressure)
			: base(unitSystems)
		{
			Label = label;
			SubgradeModulus = subgradeModulus;
			AllowablePressure = allowablePressure;
		}

		public SoilSpecs()
		{
		}

		#region Properties

		[XmlAttribute]
		public String Label { get; set; }

		[XmlAttribute]
		public Double SubgradeModulus { get; set; }

		[XmlAttribute]
		public Double AllowablePressure { get; set; }

		#endregion
		#region Methods

		public SoilDefinition ToDefinition()
		{
			// Arguments are passed by position with a fixed false last, so the two Double values
			// must stay in this order.
			return new SoilDefinition(Label, SubgradeModulus, AllowablePressure, false);
		}

		#endregion
	}
}
