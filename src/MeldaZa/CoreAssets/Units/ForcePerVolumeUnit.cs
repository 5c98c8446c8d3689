namespace MeldaZa.CoreAssets.Units
{
	#region enum ForcePerVolumeUnit

	/// <summary>
	/// Unit weights and subgrade moduli.
	/// </summary>
	public enum ForcePerVolumeUnit
	{
		KiloNewtonPerCubicMeter,
		MegaNewtonPerCubicMeter,
		PoundForcePerCubicFoot,
		KiloPoundForcePerCubicFoot
	}

	#endregion enum ForcePerVolumeUnit
}
