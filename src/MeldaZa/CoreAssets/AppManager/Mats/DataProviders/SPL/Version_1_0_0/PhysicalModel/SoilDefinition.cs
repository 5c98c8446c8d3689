using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Soil definition.
	/// </summary>
	[DataContract(Name = "SoilDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class SoilDefinition : DefinitionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SoilDefinition"/> class.
		/// </summary>
		/// <param name="label">The label.</param>
		/// <param name="subgradeModulus">The subgrade modulus.</param>
		/// <param name="allowablePressure">The allowable pressure.</param>
		/// <param name="isDefault">If set to <c>true</c> indicates this is the default
		/// soil definition.</param>
		public SoilDefinition(string label, double subgradeModulus, double allowablePressure, bool isDefault) : base(label, isDefault)
		{
			// Stored unchecked: the subgrade modulus is in lb/in³ and the allowable pressure in
			// lb/in². A zero or negative value passes through here unchanged.
			SubgradeModulus = subgradeModulus;
			AllowablePressure = allowablePressure;
		}

		/// <summary>
		/// Gets the subgrade modulus in <b>lb/in<sup>3</sup></b>.
		/// </summary>
		/// <value>
		/// The subgrade modulus.
		/// </value>
		[DataMember(Name = "SubgradeModulus", IsRequired = true)]
		public double SubgradeModulus { get; private set; }

		/// <summary>
		/// Gets the allowable pressure in <b>lb/in<sup>2</sup></b>.
		/// </summary>
		/// <value>
		/// The allowable pressure.
		/// </value>
		[DataMember(Name = "AllowablePressure", IsRequired = true)]
		public double AllowablePressure { get; private set; }
	}
}
