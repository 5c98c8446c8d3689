using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Nodal spring definition.
	/// </summary>
	[DataContract(Name = "NodalSpringDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class NodalSpringDefinition : DefinitionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NodalSpringDefinition"/> class.
		/// </summary>
		/// <param name="label">The label.</param>
		/// <param name="springConstant">The spring constant.</param>
		/// <param name="isDefault">If set to <c>true</c> indicates this is the default
		/// nodal spring definition.</param>
		public NodalSpringDefinition(string label, double springConstant, bool isDefault) : base(label, isDefault)
		{
			// Stored as given, with no range check; the value is in lb/in/in². Being a DataMember
			// with a private setter, it is fixed after construction and only changed again when
			// the object is deserialized.
			SpringConstant = springConstant;
		}

		/// <summary>
		/// Gets the spring constant in <b>lb/in/in<sup>2</sup></b>.
		/// </summary>
		/// <value>
		/// The spring constant.
		/// </value>
		[DataMember(Name = "SpringConstant", IsRequired = true)]
		public double SpringConstant { get; private set; }
	}
}
