using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Restraint definition.
	/// </summary>
	[DataContract(Name = "RestraintDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class RestraintDefinition : DefinitionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RestraintDefinition"/> class.
		/// </summary>
		/// <param name="label">The label.</param>
		/// <param name="type">The type.</param>
		/// <param name="isDefault">If set to <c>true</c> indicates this is the default
		/// restraint definition.</param>
		public RestraintDefinition(string label, RestraintType type, bool isDefault) : base(label, isDefault)
		{
			// The type is fixed at construction through a private setter. Only deserialization
			// writes it again.
			Type = type;
		}

		/// <summary>
		/// Gets the type of this restraint.
		/// </summary>
		/// <value>
		/// The type.
		/// </value>
		[DataMember(Name = "Type", IsRequired = true)]
		public RestraintType Type { get; private set; }
	}
}
