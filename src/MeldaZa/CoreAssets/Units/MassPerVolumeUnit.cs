/*
 * Mass-per-volume units; KilogramPerCubicMeter is the only member.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum MassPerVolumeUnit

	/// <summary>
	/// Densities.
	/// </summary>
	public enum MassPerVolumeUnit
	{
		KilogramPerCubicMeter
	}

	#endregion enum MassPerVolumeUnit
}
