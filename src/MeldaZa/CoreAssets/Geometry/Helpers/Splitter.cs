/*
 * Cuts a polygon with a straight line given by two points. The polygon's vertices become
 * SplitterPoints, and InsertIntersections adds a marked point wherever the cutter crosses an edge.
 * MyPerformSplit then keeps peeling off the stretch of outline between two cut points that follow
 * each other along it, and the rest goes on to the next pass. The pieces become polygons through
 * SqlGeometryHelper.SplitIntoPolygons and are accepted only if there are at least two whose areas
 * add up to the original. SplitPolygon tries both cutter directions and both vertex orders and
 * returns the first accepted result or null.
 */
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Component = MeldaZa.CoreAssets.Infrastructure.Exceptions.Component;

namespace MeldaZa.CoreAssets.Geometry.Helpers {
	public static class Splitter {
		private static readonly double _MyTolerance = Tolerance.FineTolerance;

		internal static double Distance(SplitterPoint a, SplitterPoint b) {
			var dx = b.X - a.X;
			var dy = b.Y - a.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		// Checks if point a lies within the bounds of line segment 'bc'
		internal static bool IsPointOnSegment(SplitterPoint a, SplitterPoint b, SplitterPoint c) {
			var minX = Math.Min(b.X, c.X);
			var maxX = Math.Max(b.X, c.X);
			var minY = Math.Min(b.Y, c.Y);
			var maxY = Math.Max(b.Y, c.Y);

			// A vertical or horizontal segment is checked on its varying coordinate only, with no
			// tolerance; a sloped one gets a bounding box widened by the tolerance on every side.
			if (minX == maxX) {
				return minY <= a.Y && a.Y <= maxY;
			}

			if (minY == maxY) {
				return minX <= a.X && a.X <= maxX;
			}

			return minX <= a.X + _MyTolerance && a.X - _MyTolerance <= maxX
				&& minY <= a.Y + _MyTolerance && a.Y - _MyTolerance <= maxY;
		}

		/// <summary>
		/// Walks forward from index1 to index2 inclusive, wrapping past the end. Example: count 5,
		/// index1 3, index2 1 gives index2 6 and returns points 3, 4, 0, 1. Equal indices return
		/// one point.
		/// </summary>
		internal static List<SplitterPoint> GetPoints(IList<SplitterPoint> points, int index1, int index2) {
			var count = points.Count;
			var result = new List<SplitterPoint>();
			if (count <= 0) {
				return result;
			}

			if (index2 < index1) {
				index2 = index2 + count;
			}

			for (var i = index1; i <= index2; i++) {
				result.Add(points[i % count]);
			}

			return result;
		}

		/// <summary>
		/// Scans forward from the slot after index, wrapping, for a+1 steps, so after a full loop
		/// it can return index itself; -1 when the list is empty or nothing is marked.
		/// </summary>
		internal static int FindNextMarkedIndex(IList<SplitterPoint> points, int index) {
			var a = points.Count;
			if (a <= 0) {
				return -1;
			} else {
				for (var i = 0; i <= a; i++) {
					index = (index + 1) % a;
					if (!points[index].Marked) {
						continue;
					} else {
						return index;
					}
				}

				return -1;
			}
		}

		// Find intersection
		internal static SplitterPoint IntersectSegments(SplitterPoint a, SplitterPoint b,
		SplitterPoint c, SplitterPoint d,
		SplitterPoint intersection) {
			// When an edge endpoint matches a cutter endpoint within IsNear, that endpoint is the
			// result and no solving is done.
			if (c.Equals(a) || c.Equals(b)) {
				intersection.X = c.X;
				intersection.Y = c.Y;
				return intersection;
			}

			if (d.Equals(a) || d.Equals(b)) {
				intersection.X = d.X;
				intersection.Y = d.Y;
				return intersection;
			}

			var x1 = a.X;
			var x2 = b.X;
			var x3 = c.X;
			var x4 = d.X;

			var y1 = a.Y;
			var y2 = b.Y;
			var y3 = c.Y;
			var y4 = d.Y;

			// Line-line intersection by determinants. Example: a(0,0) b(2,2) c(0,2) d(2,0) gives
			// detL1 -2, detL2 -2, detL3 -2, detL4 2, detL1andL2 0, detL3andL4 -4, denominator -8,
			// so X = 8/8 = 1 and Y = 8/8 = 1.
			var detL1 = x1 - x2;
			var detL2 = x3 - x4;
			var detL3 = y1 - y2;
			var detL4 = y3 - y4;

			var detL1andL2 = x1 * y2 - x2 * y1;
			var detL3andL4 = x3 * y4 - x4 * y3;

			var denominator = detL1 * detL4 - detL3 * detL2;

			// An exact zero means parallel or collinear lines, which have no single crossing.
			if (denominator == 0) {
				return null;
			}

			// The caller's object is filled in and returned only if the point lies on both the
			// cutter and the edge, so a cutter that stops short of an edge gives null.
			var intersectionPoint = intersection;
			intersectionPoint.X = (detL1andL2 * detL2 - detL1 * detL3andL4) / denominator;
			intersectionPoint.Y = (detL1andL2 * detL4 - detL3 * detL3andL4) / denominator;

			if (IsPointOnSegment(intersectionPoint, a, b) && IsPointOnSegment(intersectionPoint, c, d)) {
				return intersectionPoint;
			}

			return null;
		}

		/// <summary>
		/// Mutates points: each crossing is marked and inserted right after its edge's start, and
		/// the index is stepped past it so the next edge is the original one. pointsCopy keeps the
		/// original vertices. Returns null for fewer than two crossings.
		/// </summary>
		internal static List<SplitterPoint> InsertIntersections(IList<SplitterPoint> points, Point firstPoint, Point secondPoint) {
			ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{2D646CDC-F1A9-480D-8796-067AF6550213}");

			var cutter1 = new SplitterPoint(firstPoint.X, firstPoint.Y);
			var cutter2 = new SplitterPoint(secondPoint.X, secondPoint.Y);
			var intersectionPoints = new List<SplitterPoint>();
			var pointsCopy = new List<SplitterPoint>(points);

			for (var pointIndex = 0; pointIndex < points.Count; pointIndex++) {
				var intersection = new SplitterPoint(0, 0);
				intersection = IntersectSegments(cutter1, cutter2,
					points[pointIndex], points[(pointIndex + 1) % points.Count],
					intersection);
				// Despite their names, previous is the first stored crossing and next the last. A
				// crossing within tolerance of either is dropped, which removes the repeat found
				// when the cutter passes through a vertex shared by two edges.
				var previous = intersectionPoints.FirstOrDefault();
				var next = intersectionPoints.LastOrDefault();
				if ((intersection == null) || ((previous != null) && (Distance(intersection, previous) <= _MyTolerance)) ||
					((next != null) && (Distance(intersection, next) <= _MyTolerance))) {
					continue;
				}

				intersection.Marked = true;
				intersectionPoints.Add(intersection);
				points.Insert(pointIndex + 1, intersection);
				++pointIndex;
			}

			if (intersectionPoints.Count < 2) {
				return null;
			}

			// Sort by distance from first cutter
			Comparison<SplitterPoint> sortByDistance =
				(p, q) => Math.Sign(Distance(cutter1, p) - Distance(cutter1, q));
			// Ascending distance from cutter1 puts crossings in order along the cutter, so
			// consecutive entries form the pairs that MyPerformSplit cuts between.
			intersectionPoints.Sort(sortByDistance);

			// Go backwards and insert points which are on the edge
			// If they are not the cutter
			for (var i = intersectionPoints.Count - 2; i >= 1; --i) {
				// Only interior crossings are visited. One lying on an original vertex gets a copy
				// inserted after that vertex and beside it in the sorted list, so the vertex can
				// end one piece and start the next. Going backwards keeps lower indices valid.
				var intPoint = intersectionPoints[i];
				var oldPoint = pointsCopy.FirstOrDefault(p => p.Equals(intPoint));
				if ((oldPoint == null) || intPoint.Equals(cutter1) || intPoint.Equals(cutter2)) {
					continue;
				}

				var insertIndex = points.IndexOf(oldPoint);
				if (insertIndex < 0) {
					continue;
				}

				var intPointCopy = new SplitterPoint(intPoint);
				points.Insert(insertIndex + 1, intPointCopy);
				intersectionPoints.Insert(i + 1, intPointCopy);
			}

			return intersectionPoints;
		}

		public static IList<PolygonData> SplitPolygon(PolygonData shapePolygon, Point firstPoint, Point secondPoint) {
			ValidationHelper.IsNotNull(shapePolygon, nameof(shapePolygon), Component.Geometry, "{C810FAF2-CC8A-48BB-BBD3-680A43C6975F}");

			IList<PolygonData> newPolygons;

			// Each attempt builds a fresh point list because the split modifies the list it is
			// given. The && chain stops at the first success, and that attempt's pieces are
			// returned.
			if (!MyPerformSplit(shapePolygon, MyGetPoints(shapePolygon, false), firstPoint, secondPoint, out newPolygons) &&
				!MyPerformSplit(shapePolygon, MyGetPoints(shapePolygon, false), secondPoint, firstPoint, out newPolygons) &&
				!MyPerformSplit(shapePolygon, MyGetPoints(shapePolygon, true), firstPoint, secondPoint, out newPolygons) &&
				!MyPerformSplit(shapePolygon, MyGetPoints(shapePolygon, true), secondPoint, firstPoint, out newPolygons)) {
				return null;
			}

			return newPolygons;
		}

		private static List<SplitterPoint> MyGetPoints(PolygonData shapePolygon, bool reverse) {
			// Drops the last entry of Points2D; the closing edge then comes from the index wrap in
			// InsertIntersections.
			var splitterPoints = shapePolygon.Points2D.Take(shapePolygon.Points2DCount - 1)
												.Select(p => new SplitterPoint(p.X, p.Y)).ToList();

			if (reverse) {
				splitterPoints.Reverse();
			}

			return splitterPoints;
		}

		private static bool MyPerformSplit(PolygonData shapePolygon, List<SplitterPoint> points, Point firstPoint, Point secondPoint, out IList<PolygonData> newPolygons) {
			newPolygons = MyPerformSplit(points, firstPoint, secondPoint);

			if (!IsSplitValid(shapePolygon, newPolygons)) {
				return false;
			}

			return true;
		}

		private static bool IsSplitValid(PolygonData shapePolygon, IList<PolygonData> newPolygons) {
			if (newPolygons == null || newPolygons.Count < 2) {
				return false;
			}

			// Example: an original area of 100 with pieces of 60 and 39.5 differs by 0.5 and
			// passes; pieces of 60 and 38 differ by 2 and fail.
			var missingAreaInMm = Math.Abs(shapePolygon.SqlGeometry.STArea().Value - newPolygons.Sum(x => x.SqlGeometry.STArea().Value));

			// An area difference of 1 is tolerated
			const int missingAreaAllowedInMm = 1;
			if (missingAreaInMm > missingAreaAllowedInMm) {
				return false;
			}

			return true;
		}

		private static List<PolygonData> MyPerformSplit(List<SplitterPoint> points, Point firstPoint, Point secondPoint) {
			var cutPoints = InsertIntersections(points, firstPoint, secondPoint);

			if (cutPoints == null) {
				return null;
			}

			var pointsCount = cutPoints.Count;

			if (cutPoints.Count % 2 == 1) {
				// Odd number of intersection points
				return null;
			}

			var newSegments = new List<List<SplitterPoint>>();
			// sign goes down after each cut and up after each failed pairing, which also reverses
			// cutPoints to try pairs from the other end; the loop ends once it exceeds 1.
			var sign = 0;
			while (cutPoints.Count > 0) {
				if (cutPoints.Count < 2) {
					return null;
				}
				var p1 = cutPoints[0];
				var p2 = cutPoints[1];

				// IndexOf matches by reference, because SplitterPoint does not override
				// Equals(object).
				var p1Index = points.IndexOf(p1);
				var p2Index = points.IndexOf(p2);

				var performed = false;
				// A pair is cut only when p2 is the next marked point after p1 along the outline,
				// so the stretch between them holds no other crossing; both orders are tried.
				if (FindNextMarkedIndex(points, p1Index) == p2Index) {
					performed = true;
				} else {
					p1 = cutPoints[1];
					p2 = cutPoints[0];
					p1Index = points.IndexOf(p1);
					p2Index = points.IndexOf(p2);

					if (FindNextMarkedIndex(points, p1Index) == p2Index) {
						performed = true;
					}

					// do not use else here!
				}

				if (performed) {
					--sign;
					// The new piece runs from p1 to p2, and the remainder runs from p2 round to
					// p1, so both keep the cut ends. Unmarking them keeps later passes from
					// finding them as the next marked point.
					var newSegment = GetPoints(points, p1Index, p2Index);
					newSegments.Add(newSegment);
					points = GetPoints(points, p2Index, p1Index);

					p1.Marked = false;
					p2.Marked = false;

					cutPoints.RemoveRange(0, 2);

					// After the last pair, the remaining outline is the final piece.
					if (cutPoints.Count == 0) {
						newSegments.Add(points);
					}
				} else {
					++sign;
					cutPoints.Reverse();
				}

				if (sign > 1) {
					break;
				}
			}

			return MyConvertDwgPoinrListsToPolygons(newSegments, pointsCount);
		}

		private static List<PolygonData> MyConvertDwgPoinrListsToPolygons(IEnumerable<List<SplitterPoint>> polygons, int expectedCount) {
			List<PolygonData> convertedPolygons;
			if (!SqlGeometryHelper.SplitIntoPolygons(polygons.Select(x => new PolygonData(x.Select(y => new Point3D(y.X, y.Y, 0)), PolygonType.Undefined)).ToList(), out convertedPolygons)) {
				return null;
			}

			// k cut points make k/2 cuts, and each cut adds one piece, so k/2+1 polygons are
			// required. Example: a cutter crossing a U shape four times must give three pieces.
			if (convertedPolygons.Count != expectedCount / 2 + 1) {
				return null;
			}

			return convertedPolygons;
		}
	}

	/// <summary>
	/// Mutable point; Marked flags a crossing inserted by the splitter that has not yet been used
	/// as a cut end.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("X = {X}, Y = {Y}, Marked = {Marked}")]
	public sealed class SplitterPoint {
		private double _x;
		private double _y;
		private bool _marked;

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
		public SplitterPoint(double x, double y) {
			X = x;
			Y = y;
			Marked = false;
		}

		public SplitterPoint() {
		}

		/// <summary>
		/// Copies the coordinates and Marked into a separate instance, so reference-based IndexOf
		/// lookups can tell the two apart.
		/// </summary>
		public SplitterPoint(SplitterPoint splitterPoint) {
			ValidationHelper.IsNotNull(splitterPoint, nameof(splitterPoint), Component.Geometry, "{C2D9D1EB-AC16-47BE-B57B-487D752F1F24}");
			X = splitterPoint.X;
			Y = splitterPoint.Y;
			Marked = splitterPoint.Marked;
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "X")]
		public double X { get => _x; set => _x = value; }
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Y")]
		public double Y { get => _y; set => _y = value; }
		public bool Marked { get => _marked; set => _marked = value; }

		/// <summary>
		/// Compares coordinates with PointsConverter.IsNear. As an overload rather than an
		/// override, it is not used by List.IndexOf or other default comparisons.
		/// </summary>
		public bool Equals(SplitterPoint other) => other != null && PointsConverter.IsNear(X, other.X) && PointsConverter.IsNear(Y, other.Y);
	}
}
