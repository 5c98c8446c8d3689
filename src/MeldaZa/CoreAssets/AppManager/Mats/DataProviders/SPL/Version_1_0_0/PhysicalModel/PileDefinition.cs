using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Pile definition.
	/// </summary>
	[DataContract(Name = "PileDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class PileDefinition : DefinitionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PileDefinition"/> class.
		/// </summary>
		/// <param name="label">The label.</param>
		/// <param name="isDefault">If set to <c>true</c> indicates this is the default pile definition.</param>
		public PileDefinition(string label, bool isDefault) : base(label, isDefault)
		{
		}

		/// <summary>
		/// Gets or sets the pile type.
		/// </summary>
		/// <value>
		/// The pile type.
		/// </value>
		[DataMember(Name = "Type", IsRequired = true)]
		public PileType Type { get; set; }

		/// <summary>
		/// Gets or sets the value of the dimension A of the pile section in <b>in</b>.
		/// </summary>
		/// <value>
		/// The dimension a.
		/// </value>
		[DataMember(Name = "DimensionA", IsRequired = true)]
		public double DimensionA { get; set; }

		/// <summary>
		/// Gets or sets the value of the dimension B of the pile section in <b>in</b>.
		/// </summary>
		/// <value>
		/// The dimension b.
		/// </value>
		[DataMember(Name = "DimensionB", IsRequired = true)]
		public double DimensionB { get; set; }

		/// <summary>
		/// Gets or sets the value of the dimension C of the pile section in <b>in</b>.
		/// </summary>
		/// <value>
		/// The dimension c.
		/// </value>
		[DataMember(Name = "DimensionC", IsRequired = true)]
		public double DimensionC { get; set; }

		/// <summary>
		/// Gets or sets the value of the dimension D of the pile section in <b>in</b>.
		/// </summary>
		/// <value>
		/// The dimension d.
		/// </value>
		[DataMember(Name = "DimensionD", IsRequired = true)]
		public double DimensionD { get; set; }

		/// <summary>
		/// Gets or sets the pile length in <b>in</b>.
		/// </summary>
		/// <value>
		/// The length.
		/// </value>
		[DataMember(Name = "Length", IsRequired = true)]
		public double Length { get; set; }

		/// <summary>
		/// Gets or sets the pile embedment in <b>in</b>.
		/// </summary>
		/// <value>
		/// The embedment.
		/// </value>
		[DataMember(Name = "Embedment", IsRequired = true)]
		public double Embedment { get; set; }

		/// <summary>
		/// Gets or sets the spring constant in <b>lb/in/in<sup>2</sup></b>.
		/// </summary>
		/// <value>
		/// The spring constant.
		/// </value>
		[DataMember(Name = "SpringConstant", IsRequired = true)]
		public double SpringConstant { get; set; }

		/// <summary>
		/// Gets or sets the type of pile material.
		/// </summary>
		/// <value>
		/// The type of pile material.
		/// </value>
		[DataMember(Name = "PileMaterial", IsRequired = true)]
		public PileMaterialType PileMaterial { get; set; }

		/// <summary>
		/// Gets or sets the modulus of elasticity of the pile material in <b>psi</b>.
		/// </summary>
		/// <value>
		/// The young modulus.
		/// </value>
		[DataMember(Name = "YoungModulus", IsRequired = true)]
		public double YoungModulus { get; set; }

		/// <summary>
		/// Gets or sets the name of the soil which this pile coincides with.
		/// This property is set to <see langword="null"/> if this pile does not
		/// conincide with a soil.
		/// </summary>
		/// <value>
		/// The soil.
		/// </value>
		[DataMember(Name = "Soil", IsRequired = true)]
		public string Soil { get; set; }

		/// <summary>
		/// Returns <see langword="true"/> if the spring is auto calculated, which
		/// is set to <see langword="true"/> if the engine overrides the
		/// input spring constant value for this pile.
		/// </summary>
		/// <value>
		/// <see langword="true" /> if this instance is spring auto calculated; otherwise,
		/// <see langword="false" />.
		/// </value>
		[DataMember(Name = "IsSpringAutoCalculated", IsRequired = true)]
		public bool IsSpringAutoCalculated { get; set; }
	}
}
