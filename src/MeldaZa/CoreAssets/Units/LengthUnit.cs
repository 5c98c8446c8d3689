namespace MeldaZa.CoreAssets.Units
{
	#region enum LengthUnit

	/// <summary>
	/// 1 m is 1000 mm or 100 cm; 1 ft is 12 in and 1 yd is 3 ft. FootInch is a foot shown as feet and inches; Point is 1/72 in.
	/// </summary>
	public enum LengthUnit
	{
		Millimeter,
		Centimeter,
		Meter,
		Inch,
		Foot,
		FootInch,
		Yard,
		Point
	}

	#endregion enum LengthUnit
}
