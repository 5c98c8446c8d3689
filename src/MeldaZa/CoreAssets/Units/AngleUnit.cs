/*
 * Angle units, in degrees or radians.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum AngleUnit

	public enum AngleUnit
	{
		Degree,
		Radian
	}

	#endregion enum AngleUnit
}
