namespace MeldaZa.CoreAssets.Units
{
	#region enum MassPerLengthUnit

	/// <summary>
	/// Mass per unit length of bars.
	/// </summary>
	public enum MassPerLengthUnit
	{
		KilogramPerMeter,
		PoundPerLinearFoot
	}

	#endregion enum MassPerLengthUnit
}
