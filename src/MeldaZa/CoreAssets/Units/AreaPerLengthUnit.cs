/*
 * Area per length units, in two imperial and two metric forms.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum AreaPerLengthUnit

	public enum AreaPerLengthUnit
	{
		InchSquaredPerFoot,
		InchSquaredPerInch,
		CentimeterSquaredPerMeter,
		MillimeterSquaredPerMeter
	}

	#endregion enum AreaPerLengthUnit
}
