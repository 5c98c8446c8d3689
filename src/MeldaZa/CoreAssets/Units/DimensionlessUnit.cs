/*
 * Dimensionless units: a plain value, percent or per mille.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum DimensionlessUnit

	public enum DimensionlessUnit
	{
		ConstantValue,
		Percent,
		PerMille
	}

	#endregion enum DimensionlessUnit
}
