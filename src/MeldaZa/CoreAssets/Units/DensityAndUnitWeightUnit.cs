/*
 * Density and unit weight units, as metric mass density or imperial force per volume.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum DensityAndUnitWeightUnit

	public enum DensityAndUnitWeightUnit
	{
		KilogramPerCubicMeter,
		PoundForcePerCubicFoot
	}

	#endregion enum DensityAndUnitWeightUnit
}
