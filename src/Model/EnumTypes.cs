namespace Model
{
	/// <summary>
	/// Casting any int to this type succeeds, so values from outside can fall outside the declared
	/// members.
	/// </summary>
	public enum DesignStatus : int
	{
		Mode0 = 0,
		Mode1 = 1,
		Mode2 = 2,
		Mode3 = 3,
	}

	internal enum ReactionKind : int
	{
		Style0 = 0,
		Style1 = 1,
		Style2 = 2,
		Style3 = 3,
		Style4 = 4,
		Style5 = 5,
		Style6 = 6,
		Style7 = 7,
		Style8 = 8,
	}
}
