using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Reinforcement definition.
	/// </summary>
	[DataContract(Name = "ReinforcementDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class ReinforcementDefinition : DefinitionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ReinforcementDefinition"/> class.
		/// </summary>
		/// <param name="label">The label.</param>
		/// <param name="yieldStrength">The yield strength.</param>
		/// <param name="youngModulus">The young modulus.</param>
		/// <param name="isDefault">If set to <c>true</c> indicates this is the default
		/// reinforcement definition.</param>
		public ReinforcementDefinition(string label, double yieldStrength, double youngModulus, bool isDefault) : base(label, isDefault)
		{
			// Both values are stored as given, in psi. No check ties the yield strength to the
			// modulus, and neither can be set again except through deserialization.
			YieldStrength = yieldStrength;
			YoungModulus = youngModulus;
		}

		/// <summary>
		/// Gets the yield strength in <b>psi</b>.
		/// </summary>
		/// <value>
		/// The yield strength.
		/// </value>
		[DataMember(Name = "YieldStrength", IsRequired = true)]
		public double YieldStrength { get; private set; }

		/// <summary>
		/// Gets the Young's modulus in <b>psi</b>.
		/// </summary>
		/// <value>
		/// The young modulus.
		/// </value>
		[DataMember(Name = "YoungModulus", IsRequired = true)]
		public double YoungModulus { get; private set; }
	}
}
