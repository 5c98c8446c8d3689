/*
 * Defines the snapping vocabulary for geometry. An interface lets a target say whether it accepts
 * a given source of snap data. Enums name the snap modes, the sources of snap data and snap
 * points, edge snap origins, flags, and which coordinate part a value refers to.
 */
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
		Undefined = 0,
		Point = 1,
		Node = 2,
		Member = 3,
		Grid = 4,
		Edge = 5,
		Face = 6,
		Segment = 7,
		Figure = 8,
		Origin9 = 9,
		// Names the callers use for the origins above.
		ShapePoint = Point,
		LinearElementPoint = Member,
		Axis = Grid,
	}

	public enum SnapPointOrigin : int
	{
		Shape = 0,
		Node = 1,
		LinearObject = 2,
		MeshPoint = 3,
		ModelPoint = 4,
		Orthogonal = 5,
		Kind6 = 6,
		Kind7 = 7,
		Kind8 = 8,
		Kind9 = 9,
		Kind10 = 10,
		Kind11 = 11,
		Kind12 = 12,
		Kind13 = 13,
	}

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
		MeshOutline = 0,
		Type1 = 1,
		Type2 = 2,
		Type3 = 3,
		Type4 = 4,
		Type5 = 5,
	}

	public enum CoordinatePart : int
	{
		/// <summary>
		/// The CA1704 spelling rule is suppressed for the single letters X, Y and Z in these names.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "X")]
		AxisX = 0,
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Y")]
		AxisY = 1,
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Z")]
		AxisZ = 2,
		Horizontal = 3,
		Vertical = 4,
	}
}
