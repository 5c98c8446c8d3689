namespace ValidationCodes
{
	/// <summary>
	/// Explicit numbers keep each member's value when members are reordered.
	/// </summary>
	public enum LayerRole : int
	{
		Code0 = 0,
		Code1 = 1,
		Code2 = 2,
		Code3 = 3,
		Code4 = 4,
		Code5 = 5,
		Code6 = 6,
		Code7 = 7,
	}
}
