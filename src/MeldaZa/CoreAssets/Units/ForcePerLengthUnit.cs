namespace MeldaZa.CoreAssets.Units
{
	#region enum ForcePerLengthUnit

	/// <summary>
	/// Line loads and linear spring stiffness.
	/// </summary>
	public enum ForcePerLengthUnit
	{
		NewtonPerMeter,
		KiloNewtonPerMeter,
		MegaNewtonPerMeter,
		PoundForcePerInch,
		PoundForcePerFoot,
		KiloPoundForcePerInch,
		KiloPoundForcePerFoot
	}

	#endregion enum ForcePerLengthUnit
}
