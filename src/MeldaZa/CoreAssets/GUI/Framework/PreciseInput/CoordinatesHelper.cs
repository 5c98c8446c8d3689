/*
 * Stateless geometry helpers for precise input. They map a segment's angle onto MoveMode.X or
 * MoveMode.Y in 90-degree bands, check that a run of segments shares one direction, and compute
 * angles, radii and how far a ray from a point reaches inside a rectangular workspace. That last
 * calculation chains ConstructPoint, MyCreateBox and MyGetIntersectionPoint.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Geometry.Misc;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
	public static class CoordinatesHelper
	{
		/// <summary>
		/// The interval is half-open, [min, max), so an angle of exactly 45 falls into the upper
		/// band and yields Y, not X.
		/// </summary>
		static Boolean MyIsInRange(Double value, Double min, Double max)
		{
			return value >= min && value < max;
		}

		public static MoveMode GetMoveMode(SegmentData segment)
		{
			ValidationHelper.IsNotNull(segment, "segment",
				Component.GUI, "{434558B4-97EC-48F4-86EC-926A761D40EF}");

			// calculate angle of segment
			var minimumX = Math.Min(segment.StartPoint.X, segment.EndPoint.X);
			var minimumY = Math.Min(segment.StartPoint.Y, segment.EndPoint.Y);
			var maximumX = Math.Max(segment.EndPoint.X, segment.StartPoint.X);
			var maximumY = Math.Max(segment.EndPoint.Y, segment.StartPoint.Y);
			// Taking min and max per axis discards the segment's direction, so a segment and its
			// reverse or mirror give the same corners and the same mode.
			var angle = GeometryHelper.AngleBetweenDegrees(minimumX, minimumY, maximumX, maximumY);
			// Folds 360 and negative results into [0, 360) so the bands cover them; for example
			// -30 becomes 330, an X band.
			if (angle == 360d)
			{
				angle = 0d;
			}
			if (angle < 0d)
			{
				angle = 360d + angle;
			}
			// calculate move mode 
			if (MyIsInRange(angle, 0, 45))
			{
				return MoveMode.X;
			}
			if (MyIsInRange(angle, 45, 135))
			{
				return MoveMode.Y;
			}
			if (MyIsInRange(angle, 135, 225))
			{
				return MoveMode.X;
			}
			if (MyIsInRange(angle, 225, 315))
			{
				return MoveMode.Y;
			}
			if (MyIsInRange(angle, 315, 360))
			{
				return MoveMode.X;
			}
			// Reached only when the angle stays outside [0, 360) after folding, such as NaN.
			return MoveMode.FreeDefault;
		}

		public static MoveMode GetMoveMode(IList<SegmentData> collinearSegments)
		{
			ValidationHelper.IsNotNull(collinearSegments, "shapes",
				Component.DesktopControls, "{CADAEEB1-E09C-4C51-BAC7-6D9E0812C62F}");

			if (!collinearSegments.Any())
			{
				return MoveMode.FreeDefault;
			}

			// Each segment is compared only with its predecessor, and one non-parallel pair makes
			// the set free; with a single segment the loop is skipped.
			for (var i = 1; i < collinearSegments.Count; ++i)
			{
				var previousSegment = collinearSegments[i - 1];
				var currentSegment = collinearSegments[i];
				var previousLine = new GeneralLineEquation(previousSegment.StartPoint, previousSegment.EndPoint);
				var currentLine = new GeneralLineEquation(currentSegment.StartPoint, currentSegment.EndPoint);
				if (!previousLine.IsParallelTo(currentLine, true))
				{
					return MoveMode.FreeDefault;
				}
			}
			return GetMoveMode(collinearSegments.First());
		}

		public static DataPoint ConvertLocalToGlobal(DataPoint localPoint, DataPoint referencePoint)
		{
			return new DataPoint(localPoint.X + referencePoint.X, localPoint.Y + referencePoint.Y);
		}

		public static Double? CalculateMaxRadiusLength(DataPoint startPoint, Double angle, Double minX, Double maxX, Double minY, Double maxY)
		{
			// The diagonal from the origin to (maxX, maxY) serves as the ray length: maxX 3 and
			// maxY 4 give 5, and the ray is 6 long.
			var maxRadiusLength = Math.Sqrt(maxX * maxX + maxY * maxY);
			if (startPoint.X == 0 && startPoint.Y == 0)
			{
				return maxRadiusLength;
			}

			var point = ConstructPoint(startPoint, maxRadiusLength + 1, angle);
			var horizontalLine = new SegmentData(startPoint, point);
			var workspaceLines = MyCreateBox(minX, maxX, minY, maxY);
			var intersectionPoint = MyGetIntersectionPoint(horizontalLine, workspaceLines);
			if (intersectionPoint.HasValue)
			{
				var radiusLength = GeometryHelper.Distance2D(startPoint.X, startPoint.Y, intersectionPoint.Value.X,
					intersectionPoint.Value.Y);
				return radiusLength;
			}
			// No side was crossed, for example when the start lies outside the box and the ray
			// points away.
			return null;
		}

		/// <summary>
		/// Atan2 gets dy then dx, so the angle is measured from the positive X axis: (0,0) to (0,1)
		/// gives 90 degrees.
		/// </summary>
		public static Double CalculateAngle(Double firstX, Double firstY, Double secondX, Double secondY)
		{
			// get the angle between the points  
			Double adjacent = secondY - firstY;
			Double opposite = secondX - firstX;
			var angle = GeometryHelper.RadianToDegree(Math.Atan2(adjacent, opposite));
			return angle;
		}

		/// <summary>
		/// Atan2 gets (dx, dy) here, so each angle is measured from the Y axis; the radian
		/// difference is not wrapped.
		/// </summary>
		public static Double CalculateAngle(DataPoint point1, DataPoint point2, DataPoint point3)
		{
			var angle2 = Math.Atan2(point2.X - point1.X, point2.Y - point1.Y);
			var angle1 = Math.Atan2(point3.X - point1.X, point3.Y - point1.Y);
			return angle2 - angle1;
		}

		public static Double CalculateAngle(DataPoint point1, DataPoint point2)
		{
			var angle = Math.Atan2(point2.Y - point1.Y, point2.X - point1.X);
			return angle;
		}

		public static Double CalculateRadius(Double firstX, Double firstY, Double secondX, Double secondY)
		{
			var radius = Math.Abs(GeometryHelper.Distance2D(firstX, firstY, secondX, secondY));
			return radius;
		}

		public static DataPoint ConstructPoint(DataPoint center, Double radius, Double angle)
		{
			return GeometryHelper.ConstructPointDegree(center, radius, angle);
		}

		/// <summary>
		/// Returns the first side hit in list order, not the nearest one; null if none is crossed.
		/// </summary>
		static DataPoint? MyGetIntersectionPoint(SegmentData line, IList<SegmentData> workspaceLines)
		{
			DataPoint? intersectionPoint = null;
			foreach (var workspaceLine in workspaceLines)
			{
				intersectionPoint = SegmentGeometry.Intersection(line, workspaceLine);
				if (intersectionPoint.HasValue)
				{
					break;
				}
			}
			return intersectionPoint;
		}

		/// <summary>
		/// The order right, left, top, bottom decides which side wins when the ray meets a corner.
		/// </summary>
		static IList<SegmentData> MyCreateBox(Double minX, Double maxX, Double minY, Double maxY)
		{
			var rightLine = new SegmentData(new DataPoint(maxX, minY), new DataPoint(maxX, maxY));
			var leftLine = new SegmentData(new DataPoint(minX, minY), new DataPoint(minX, maxY));
			var topLine = new SegmentData(new DataPoint(minX, maxY), new DataPoint(maxX, maxY));
			var bottomLine = new SegmentData(new DataPoint(minX, minY), new DataPoint(maxX, minY));
			var boundaries = new List<SegmentData> { rightLine, leftLine, topLine, bottomLine };
			return boundaries;
		}
	}
}
