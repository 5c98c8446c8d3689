/*
 * Bracket shapes, round or square.
 */
namespace MeldaZa.CoreAssets.Units
{
	#region enum BracketType

	public enum BracketType
	{
		Round,
		Square
	}

	#endregion enum BracketType
}
