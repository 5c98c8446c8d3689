namespace ResultTables
{
	/// <summary>
	/// Explicit numbers keep each member's value when members are reordered.
	/// </summary>
	public enum TableKind : int
	{
		Kind0 = 0,
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
		Kind5 = 5,
		Kind6 = 6,
		Kind7 = 7,
		Kind8 = 8,
		Kind9 = 9,
		Kind10 = 10,
		Kind11 = 11,
		Kind12 = 12,
		Kind13 = 13,
	}

	public enum ResultKind : int
	{
		Change0 = 0,
		Change1 = 1,
		Change2 = 2,
	}

	public enum AffectedItemKind : int
	{
		Level0 = 0,
		Level1 = 1,
		Level2 = 2,
	}
}
