namespace MeldaZa.CoreAssets.Units
{
	#region enum UnitSystem

	/// <summary>
	/// The two systems a model is kept in. The numbers are those the code casts and compares:
	/// 0 is US customary, as in ReporterUnitsSystem, the legacy files and the template scripts.
	/// </summary>
	public enum UnitSystem
	{
		USCustomary,
		SIMetric
	}

	#endregion enum UnitSystem
}
