namespace MeldaZa.CoreAssets.Units
{
	#region enum LengthUnit

	/// <summary>
	/// 1 m is 1000 mm or 100 cm; 1 ft is 12 in and 1 yd is 3 ft. FootInch is a foot shown as feet and inches; Point is 1/72 in.
	/// Millimeter is 2 and Inch is 5, the numbers the minimum mesh size check casts.
	/// </summary>
	public enum LengthUnit
	{
		Meter,
		Centimeter,
		Millimeter,
		FootInch,
		Foot,
		Inch,
		Yard,
		Point
	}

	#endregion enum LengthUnit
}
