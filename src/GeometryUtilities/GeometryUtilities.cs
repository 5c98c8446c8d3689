using System.Diagnostics.CodeAnalysis;

namespace GeometryUtilities
{
	public interface ISnapTarget
	{
		bool CanSnapTo(SnapDataOrigin snapDataOrigin);
	}

	public enum SnapMode : int
	{
		Mode0 = 0,
		Mode1 = 1,
	}

	public enum SnapDataOrigin : int
	{
		Origin0 = 0,
		Origin1 = 1,
		Origin2 = 2,
		Origin3 = 3,
		Origin4 = 4,
		Origin5 = 5,
		Origin6 = 6,
		Origin7 = 7,
		Origin8 = 8,
		Origin9 = 9,
	}

	public enum SnapPointOrigin : int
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

	/// <summary>
	/// This has no [Flags] attribute, and Flag3 equals Flag1 | Flag2, so combining members with
	/// bitwise OR would collide with Flag3.
	/// </summary>
	internal enum SnapFlags : int
	{
		Flag0 = 0,
		Flag1 = 1,
		Flag2 = 2,
		Flag3 = 3,
		Flag4 = 4,
	}

	public enum SnapToEdgeOrigin : int
	{
		Type0 = 0,
		Type1 = 1,
		Type2 = 2,
		Type3 = 3,
		Type4 = 4,
		Type5 = 5,
	}

	public enum CoordinatePart : int
	{
		/// <summary>
		/// MessageId names the single-letter token that the spelling rule would otherwise flag.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "X")]
		AxisX = 0,
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Y")]
		AxisY = 1,
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Z")]
		AxisZ = 2,
	}
}
