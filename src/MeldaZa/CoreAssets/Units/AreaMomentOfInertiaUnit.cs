/*
 * Area moment of inertia units, in inches or millimetres to the fourth power.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum AreaMomentOfInertiaUnit

	public enum AreaMomentOfInertiaUnit
	{
		InchesDoubleSquared,
		MilimetersDoubleSquared
	}

	#endregion enum AreaMomentOfInertiaUnit
}
