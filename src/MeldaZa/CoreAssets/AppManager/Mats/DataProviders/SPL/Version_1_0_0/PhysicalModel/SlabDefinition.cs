using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Slab definition.
	/// </summary>
	[DataContract(Name = "SlabDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class SlabDefinition : DefinitionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SlabDefinition"/> class.
		/// </summary>
		/// <param name="label">The label.</param>
		/// <param name="thickness">The thickness.</param>
		/// <param name="offset">The offset.</param>
		/// <param name="isDefault">If set to <c>true</c> indicates this is the default
		/// slab definition.</param>
		/// <param name="soil">The soil label.</param>
		/// <param name="concrete">The concrete label.</param>
		/// <param name="reinforcement">The reinforcement label.</param>
		/// <param name="designParameters">The design parameters label.</param>
		public SlabDefinition(string label, double thickness, double offset, bool isDefault, string soil, string concrete, string reinforcement, string designParameters) : base(label, isDefault)
		{
			// The soil, concrete, reinforcement and design-parameter entries are labels pointing
			// at other definitions, not objects. They are not resolved or validated here, so a
			// label that matches nothing is still accepted and serialized.
			Offset = offset;
			Thickness = thickness;
			Soil = soil;
			Concrete = concrete;
			Reinforcement = reinforcement;
			DesignParameters = designParameters;
		}

		/// <summary>
		/// Gets the slab thickness in <b>in</b>.
		/// </summary>
		/// <value>
		/// The thickness.
		/// </value>
		[DataMember(Name = "Thickness", IsRequired = true)]
		public double Thickness { get; private set; }

		/// <summary>
		/// Gets the offset of slab surface in <b>in</b>.
		/// </summary>
		/// <value>
		/// The offset.
		/// </value>
		[DataMember(Name = "Offset", IsRequired = true)]
		public double Offset { get; private set; }

		/// <summary>
		/// Gets the label of the soil assigned to this slab.
		/// </summary>
		/// <value>
		/// The soil label.
		/// </value>
		[DataMember(Name = "Soil", IsRequired = true)]
		public string Soil { get; private set; }

		/// <summary>
		/// Gets the label of the concrete assigned to this slab.
		/// </summary>
		/// <value>
		/// The concrete label.
		/// </value>
		[DataMember(Name = "Concrete", IsRequired = true)]
		public string Concrete { get; private set; }

		/// <summary>
		/// Gets the label of the reinforcement assigned to this slab.
		/// </summary>
		/// <value>
		/// The reinforcement label.
		/// </value>
		[DataMember(Name = "Reinforcement", IsRequired = true)]
		public string Reinforcement { get; private set; }

		/// <summary>
		/// Gets the label of the design parameters assigned to this slab.
		/// </summary>
		/// <value>
		/// The design parameters label.
		/// </value>
		[DataMember(Name = "DesignParameters", IsRequired = true)]
		public string DesignParameters { get; private set; }
	}
}
