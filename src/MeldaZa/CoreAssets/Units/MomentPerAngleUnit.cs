/*
 * Four rotational stiffness units, metric first; with no explicit values they number 0 to 3.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum MomentPerAngleUnit

	/// <summary>
	/// Rotational spring stiffness.
	/// </summary>
	public enum MomentPerAngleUnit
	{
		KiloNewtonMeterPerRadian,
		MegaNewtonMeterPerRadian,
		InchPoundForcePerRadian,
		FootKiloPoundForcePerRadian
	}

	#endregion enum MomentPerAngleUnit
}
