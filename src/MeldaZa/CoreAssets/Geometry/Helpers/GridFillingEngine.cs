/*
 * Splits a workspace into polygons by casting rays from seed points against a fixed set of
 * segments. It also produces triangle cells and snapping points from a point cloud. The
 * constructor merges the workspace perimeter into the segments and wraps each one as
 * TempSegmentRayData. BuildPolygonAt finds the nearest segment in each ray direction and
 * intersects consecutive ones into corners. ExtractPolygons repeats this over seeds, dropping
 * seeds already covered by a found polygon. The static methods share Triangulate, which meshes the
 * convex hull and interior points with Triangle.NET.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using TriangleNet;
using TriangleNet.Geometry;
using TriangleNet.Meshing;
using TriangleNet.Topology;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
	public sealed class GridFillingEngine
	{
		/// <summary>
		/// Input segments plus the perimeter edges not already present; read by every ray cast and
		/// never changed after construction.
		/// </summary>
		private readonly List<TempSegmentRayData> _allSegments;

		private readonly BoundingBoxData _workSpaceSize;
		private readonly double _pointsProximity;

		public GridFillingEngine(BoundingBoxData workspaceSize, IList<SegmentData> segments)
		{
			ValidationHelper.IsNotNull(segments, "segments", Component.Geometry, "{E5B91B9C-6E17-469E-AE67-8704FEF6DDFB}");

			_workSpaceSize = workspaceSize;
			segments = AddExternalBounds(segments);
			_allSegments = segments.Select(a => new TempSegmentRayData(a)).ToList();
			// Default ray length: the workspace diagonal plus 10, so a ray from an inside point
			// reaches past the far side; width 30 and height 40 give 50 + 10 = 60.
			_pointsProximity = ComputeDiagonalRadius(_workSpaceSize.Width, _workSpaceSize.Height);
		}

		public static double ComputeDiagonalRadius(double width, double height)
		{
			return Math.Sqrt(width*width + height*height) + 10;
		}


		public static IList<PolygonData> TriangulateToPolygons(IList<Point> inputPoints)
		{
			ValidationHelper.IsNotNull(inputPoints, "inputPoints", Component.Geometry, "{6F8372C1-33E9-4DA1-B514-A790451097D4}");

			var polygons = new List<PolygonData>();

			foreach (var triangle in Triangulate(inputPoints))
			{
				var p1 = ToPoint(triangle.GetVertex(0));
				var p2 = ToPoint(triangle.GetVertex(1));
				var p3 = ToPoint(triangle.GetVertex(2));

				// Each mesh triangle becomes a three-point polygon; fewer than three distinct
				// input points yield an empty list.
				polygons.Add(new PolygonData(PointsConverter.ToPoints3D(new[] { p1, p2, p3 })));
			}

			return polygons.ToList();
		}

		public static IList<Point> BuildSnappingPoints(IList<Point> inputPoints)
		{
			ValidationHelper.IsNotNull(inputPoints, "inputPoints", Component.Geometry, "{6F8372C1-33E9-4DA1-B514-A790451097D4}");

			var triangles = Triangulate(inputPoints);
			var generatedPoints = new HashSet<Point>();

			foreach (var triangle in triangles)
			{
				var p1 = ToPoint(triangle.GetVertex(0));
				var p2 = ToPoint(triangle.GetVertex(1));
				var p3 = ToPoint(triangle.GetVertex(2));

				// For each vertex, a point is computed from the other two vertices and, when
				// present, interpolated with factor 0.3 toward that vertex; points shared by
				// adjacent triangles collapse in the set.
				var intersection12 = SegmentGeometry.CalculateClosestPointOnLine(p1, p2, p3);
				var intersection13 = SegmentGeometry.CalculateClosestPointOnLine(p1, p3, p2);
				var intersection23 = SegmentGeometry.CalculateClosestPointOnLine(p2, p3, p1);

				if (intersection12.HasValue) generatedPoints.Add(GeometryHelper.Interpolate(intersection12.Value, p3, 0.3));
				if (intersection13.HasValue) generatedPoints.Add(GeometryHelper.Interpolate(intersection13.Value, p2, 0.3));
				if (intersection23.HasValue) generatedPoints.Add(GeometryHelper.Interpolate(intersection23.Value, p1, 0.3));

				// Centroid: (0,0), (3,0) and (0,3) give (1,1).
				generatedPoints.Add(new Point((p1.X + p2.X + p3.X) / 3, (p1.Y + p2.Y + p3.Y) / 3));
			}

			return generatedPoints.ToList();
		}

		public IList<PolygonData> ExtractPolygons(IEnumerable<Point> points, double? pointsProximity, int numberOfOptions)
		{
			ValidationHelper.IsNotNull(points, "points", Component.Geometry, "{354EF47D-13C3-48A5-AE8D-AE2B28C3A721}");

			var result = new List<PolygonData>();
			pointsProximity = pointsProximity ?? _pointsProximity;

			var allScannedPoints = new HashSet<Point>(points);
			// Each pass removes at least its seed, so the loop ends; a seed that yields no polygon
			// is simply dropped.
			while (allScannedPoints.Count > 0)
			{
				var first = allScannedPoints.First();
				allScannedPoints.Remove(first);

				var bestResult = BuildPolygonAt(first, pointsProximity, numberOfOptions);
				if (bestResult != null)
				{
					result.Add(bestResult);
					// Seeds inside or on the new polygon are discarded so the same region is not
					// built again.
					allScannedPoints.RemoveWhere(bestResult.IsInsideOrOnEdge);
				}
			}

			return result;
		}

		public PolygonData BuildPolygonAt(Point center, double? pointsProximity, int numberOfOptions)
		{
			if (!GeometryHelper.IsPointInsideWorkspace(_workSpaceSize, center))
			{
				return null;
			}
			pointsProximity = pointsProximity ?? _pointsProximity;

			IList<SegmentData> intersectingSegments;
			IList<Point> intersectionPoints;

			// Distinct removes repeats that are not adjacent in ray order; adjacent repeats are
			// already suppressed during the sweep.
			intersectingSegments = GetAllSurroundingSegments(center, numberOfOptions, pointsProximity.Value).Distinct().ToList();
			intersectionPoints = new List<Point>();

			var intersections = new HashSet<Point>();

			var surroundingSegmentsCount = intersectingSegments.Count;
			for (var i = 0; i < surroundingSegmentsCount; i++)
			{
				// Each segment is intersected with the next in sweep order, the last wrapping to
				// the first, so n segments give at most n corners.
				var intersectionPoint = SegmentGeometry.Intersection(intersectingSegments[i], intersectingSegments[(i + 1) % surroundingSegmentsCount], true);

				// A corner equal to the center is skipped after it has entered the set, so it
				// makes the two counts below differ.
				if (intersectionPoint.HasValue == false || !intersections.Add(intersectionPoint.Value) || PointsConverter.AreEqual(center, intersectionPoint.Value))
				{
					continue;
				}

				intersectionPoints.Add(intersectionPoint.Value);
			}

			// A corner at the center rejects the polygon; at least PolygonData.MinNumberOfPoints
			// distinct corners are also required.
			if (intersections.Count >= PolygonData.MinNumberOfPoints && intersections.Count == intersectionPoints.Count)
			{
				return new PolygonData(PointsConverter.ToPoints3D(intersectionPoints));
			}

			return null;
		}

		private static ICollection<Triangle> Triangulate(IList<Point> points)
		{
			points = points.Distinct().ToList();
			if (points.Count < 3)
			{
				return new List<Triangle>();
			}
			var pol = new TriangleNet.Geometry.Polygon();

			// The hull becomes the outer contour with rounded coordinates; the remaining points go
			// in as loose vertices inside it.
			var boundary = GeometryHelper.ConvexHull(points);
			points = points.Except(boundary).ToList();

			AddRing(pol, ToRoundedVertices(boundary));

			foreach (var point in points)
			{
				pol.Add(new Vertex(point.X, point.Y));
			}

			var mesher = new GenericMesher();
			// Quality meshing with a 30 degree minimum angle and area cap of 4 can insert extra
			// vertices, so triangles may use points not in the input.
			var options = new QualityOptions {MinimumAngle = 30, MaximumArea = 4, VariableArea = true };
			var constraint = new ConstraintOptions { ConformingDelaunay = true, Convex = true };
			var polygon = mesher.Triangulate(pol, constraint, options);

			return polygon.Triangles;
		}

		private static Point ToPoint(Vertex vertex)
		{
			return new Point(vertex.X, vertex.Y);
		}

		private static IList<Vertex> ToRoundedVertices(IEnumerable<Point> points)
		{
			return points.Select(v => new Vertex(Math.Round(v.X, PointsConverter.DecimalPlaces), Math.Round(v.Y, PointsConverter.DecimalPlaces))).ToList();
		}

		private static void AddRing(TriangleNet.Geometry.Polygon polygon, IList<Vertex> boundary, bool hole = false)
		{
			var contour = new Contour(boundary);
			polygon.Add(contour, hole);
		}

		private IList<SegmentData> AddExternalBounds(IList<SegmentData> segments)
		{
			var perimeter = GeometryHelper.GetSegments(_workSpaceSize);
			// Walks backwards so RemoveAt does not shift indices still to be visited; perimeter
			// edges equivalent to an input segment are dropped, and the input segments follow the
			// rest.
			for (int index = perimeter.Count - 1; index >= 0; index--)
			{
				var e = perimeter[index];
				if (segments.Any(a => SegmentMatcher.AreSegmentsEquivalent(a, e)))
				{
					perimeter.RemoveAt(index);
				}
			}
			perimeter.AddRange(segments);
			return perimeter;
		}

		private IList<SegmentData> GetAllSurroundingSegments(Point center, int numberOfRays, double radius)
		{
			// Example: 36 rays give a 10 degree step, a 70 degree check offset and a 60 degree
			// skip.
			var angleStep = 360.0 / numberOfRays;
			var checkRayOffset = angleStep * 7;
			var maxNumberOfSegmentsToSkip = checkRayOffset - angleStep;

			var segments = new List<SegmentData>();
			SegmentData lastIntersectingLineData = null;
			// cast out a ray every 360/numberOfRays degrees and find the closest segment in each direction
			var selectedClosestSegments = _allSegments.Where(x => x.GeneralLineEquation.Distance(center) <= radius).ToList();
			for (var angle = 0.0; angle < 360.0; angle += angleStep)
			{
				var outgoing = GetRay(radius, center, angle);
				var closestIntersectingLineData = GetClosestIntersectingLine(selectedClosestSegments, outgoing);

				if (closestIntersectingLineData != null)
				{
					// A segment is added only when it differs from the one the previous ray hit.
					if (closestIntersectingLineData != lastIntersectingLineData)
					{
						lastIntersectingLineData = closestIntersectingLineData;
						segments.Add(closestIntersectingLineData);
					}

					// If the ray seven steps ahead hits the same segment, the sweep jumps there:
					// skip plus loop step equals the offset, e.g. 60 + 10 = 70 degrees.
					outgoing = GetRay(radius, center, angle + checkRayOffset);
					closestIntersectingLineData = GetClosestIntersectingLine(selectedClosestSegments, outgoing);

					if (closestIntersectingLineData != null)
					{
						if (closestIntersectingLineData == lastIntersectingLineData)
						{
							angle += maxNumberOfSegmentsToSkip;
						}
					}
				}
			}
			return segments;
		}

		private static SegmentData GetClosestIntersectingLine(IList<TempSegmentRayData> segments, RayProbe ray3D)
		{
			var closestIntersectingDistance = double.MaxValue;
			SegmentData closestIntersectingLineData = null;
			Point? intersection = null;
			var point2D = ray3D.Point;
			var segment = ray3D.Segment;

			for (var index = 0; index < segments.Count; index++)
			{
				var seg = segments[index];
				if (!ray3D.BoundingRect.IntersectsWith(seg.BoundingRect))
				{
					continue;
				}

				var possibleIntersection = SegmentGeometry.Intersection(seg.Segment, segment, true);
				if (possibleIntersection.HasValue)
				{
					// Hits are ranked by distance from the ray origin; on a tie the earlier
					// segment is kept.
					var possibleIntersectionDistance = GeometryHelper.Distance(possibleIntersection.Value, point2D);
					if (possibleIntersectionDistance < closestIntersectingDistance)
					{
						closestIntersectingLineData = seg.Segment;
						closestIntersectingDistance = possibleIntersectionDistance;
						intersection = possibleIntersection.Value;
					}
				}
			}
			return closestIntersectingDistance != double.MaxValue && intersection.HasValue ? closestIntersectingLineData : null;
		}

		private static RayProbe GetRay(double length, Point worldPoint, double worldPitch)
		{
			// Angles are in degrees, 0 along +X and 90 along +Y: length 10 at 90 from (2,3) ends
			// near (2,13).
			worldPitch = GeometryHelper.DegreeToRadian(worldPitch);
			var x = worldPoint.X + length * Math.Cos(worldPitch);
			var y = worldPoint.Y + length * Math.Sin(worldPitch);
			var rayEnd = new Point(x, y);

			var raySegment = new SegmentData(worldPoint, rayEnd);
			return new RayProbe(raySegment, worldPoint);
		}
	}
}
