/*
 * Describes one pile for XML, storing its shape, four dimensions, length, embedment, material,
 * soil and spring settings each as an attribute. It also converts itself into the storage-model
 * PileDefinition. The parameterless constructor serves XmlSerializer, which fills the properties
 * through their setters, and the full constructor serves code that builds templates directly.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

using System;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("Pile", Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class PileSpecs
	{
		#region Constructors

		/// <summary>
		///   For serialization only
		/// </summary>
		public PileSpecs()
		{
		}

		/// <summary>
		/// Positional arguments must follow this parameter order, which differs from the assignment
		/// order below. For example, isSpringAutoCalculated comes before soil, springConstant and
		/// youngModulus, and swapping two of the Double arguments would still compile.
		/// </summary>
		public PileSpecs(String label, TemplatePileType type, Double dimensionA, Double dimensionB, Double dimensionC, Double dimensionD, Double length, Double embedment, TemplatePileMaterialType pileMaterial, Boolean isSpringAutoCalculated, String soil, Double springConstant, Double youngModulus)
		{
			Label = label;
			Type = type;
			DimensionA = dimensionA;
			DimensionB = dimensionB;
			DimensionC = dimensionC;
			DimensionD = dimensionD;
			Length = length;
			Embedment = embedment;
			SpringConstant = springConstant;
			PileMaterial = pileMaterial;
			YoungModulus = youngModulus;
			Soil = soil;
			IsSpringAutoCalculated = isSpringAutoCalculated;
		}

		#endregion
		#region Properties

		[XmlAttribute]
		public String Label { get; set; }

		[XmlAttribute]
		public TemplatePileType Type { get; set; }

		[XmlAttribute]
		public Double DimensionA { get; set; }

		[XmlAttribute]
		public Double DimensionB { get; set; }

		[XmlAttribute]
		public Double DimensionC { get; set; }

		[XmlAttribute]
		public Double DimensionD { get; set; }

		[XmlAttribute]
		public Double Length { get; set; }

		[XmlAttribute]
		public Double Embedment { get; set; }

		[XmlAttribute]
		public Double SpringConstant { get; set; }

		[XmlAttribute]
		public TemplatePileMaterialType PileMaterial { get; set; }

		[XmlAttribute]
		public Double YoungModulus { get; set; }

		[XmlAttribute]
		public String Soil { get; set; }

		[XmlAttribute]
		public Boolean IsSpringAutoCalculated { get; set; }
		#endregion
		#region Methods

		public PileDefinition ToDefinition()
		{
			// Label and the default flag go to the constructor and are then set again by the
			// initializer, which runs afterwards. Type and PileMaterial are cast by numeric value,
			// so the template enums must keep the same numbers as PileType and PileMaterialType.
			return new PileDefinition(Label, false)
			{
				Length = Length,
				Type = (PileType)Type,
				DimensionA = DimensionA,
				DimensionB = DimensionB,
				DimensionC = DimensionC,
				DimensionD = DimensionD,
				Embedment = Embedment,
				IsDefault = false,
				IsSpringAutoCalculated = IsSpringAutoCalculated,
				Label = Label,
				PileMaterial = (PileMaterialType)PileMaterial,
				Soil = Soil,
				SpringConstant = SpringConstant,
				YoungModulus = YoungModulus,
			};
		}

		#endregion
	}
}
