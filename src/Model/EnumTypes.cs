/*
 * Defines the design outcome states, whose second group of names are aliases with the same values,
 * and the kinds of support that produce reactions.
 */
namespace Model
{
	public enum DesignStatus : int
	{
		Normal = 0,
		Minimum = 1,
		Failed = 2,
		ExceedsMaximum = 3,
		OkInRange = Normal,
		OkLesserThanMinimum = Minimum,
		CannotComputeWrong = Failed,
		MoreThanMaximum = ExceedsMaximum,
	}

	internal enum ReactionKind : int
	{
		Soil = 0,
		Springs = 1,
		Piles = 2,
		Restraints = 3,
		RestraintsMx = 4,
		RestraintsMy = 5,
		Slaved = 6,
		SlavedMx = 7,
		SlavedMy = 8,
	}
}
