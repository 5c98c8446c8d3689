/*
 * Area units, from square millimetre up to square yard.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum AreaUnit

	public enum AreaUnit
	{
		MillimeterSquared,
		CentimeterSquared,
		MeterSquared,
		InchSquared,
		FootSquared,
		YardSquared
	}

	#endregion enum AreaUnit
}
