namespace MeldaZa.CoreAssets.Units
{
	#region enum UnitSystem

	/// <summary>
	/// The two systems a model is kept in.
	/// </summary>
	public enum UnitSystem
	{
		SIMetric,
		USCustomary
	}

	#endregion enum UnitSystem
}
