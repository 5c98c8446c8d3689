namespace MeldaZa.CoreAssets.Units
{
	#region enum ForceUnit

	/// <summary>
	/// 1 kN is 1000 N; 1 kip is 1000 lbf.
	/// </summary>
	public enum ForceUnit
	{
		Newton,
		KiloNewton,
		PoundForce,
		KiloPoundForce
	}

	#endregion enum ForceUnit
}
