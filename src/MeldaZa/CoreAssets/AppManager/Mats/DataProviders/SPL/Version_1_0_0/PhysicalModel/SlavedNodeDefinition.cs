using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Slaved node definition.
	/// </summary>
	[DataContract(Name = "SlavedNodeDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class SlavedNodeDefinition : DefinitionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SlavedNodeDefinition"/> class.
		/// </summary>
		/// <param name="label">The label.</param>
		/// <param name="degreeOfFreedom">The degree of freedom.</param>
		/// <param name="isDefault">If set to <c>true</c> indicates this is the default
		/// slaved node definition.</param>
		public SlavedNodeDefinition(string label, DegreeOfFreedom degreeOfFreedom, bool isDefault) : base(label, isDefault)
		{
			// The degree of freedom is fixed at construction through a private setter, and it is
			// serialized as a required member.
			DegreeOfFreedom = degreeOfFreedom;
		}

		/// <summary>
		/// Gets the degree of freedom.
		/// </summary>
		/// <value>
		/// The degree of freedom.
		/// </value>
		[DataMember(Name = "DegreeOfFreedom", IsRequired = true)]
		public DegreeOfFreedom DegreeOfFreedom { get; private set; }
	}
}
