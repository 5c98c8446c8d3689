/*
 * Pressure and stress units; KiloNewtonPerSquareMeter comes last with value 8, kept separate from
 * Kilopascal even though the two are physically equal.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum ForcePerAreaUnit

	public enum ForcePerAreaUnit
	{
		Pascal,
		Kilopascal,
		MegaPascal,
		GigaPascal,
		PoundForcePerSquareInch,
		PoundForcePerSquareFoot,
		KiloPoundForcePerSquareInch,
		KiloPoundForcePerSquareFoot,

		KiloNewtonPerSquareMeter
	}

	#endregion enum ForcePerAreaUnit
}
