namespace MeldaZa.CoreAssets.Units
{
	#region enum MomentUnit

	/// <summary>
	/// Force times lever arm.
	/// </summary>
	public enum MomentUnit
	{
		NewtonMillimeter,
		NewtonMeter,
		KiloNewtonMeter,
		InchPoundForce,
		InchKiloPoundForce,
		FootPoundForce,
		FootKiloPoundForce
	}

	#endregion enum MomentUnit
}
