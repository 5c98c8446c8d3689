namespace MeldaZa.CoreAssets.Units
{
	#region enum MomentPerLengthUnit

	/// <summary>
	/// Moments per unit width; Newton and KiloNewton read as N·m/m and kN·m/m.
	/// </summary>
	public enum MomentPerLengthUnit
	{
		Newton,
		KiloNewton,
		NewtonMeterPerMeter,
		KiloNewtonMeterPerMeter,
		PoundForce,
		KiloPoundForce,
		InchPoundForcePerInch,
		FootKiloPoundForcePerFoot
	}

	#endregion enum MomentPerLengthUnit
}
