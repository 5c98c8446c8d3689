/*
 * Circle geometry helpers: an exact circle through three points, an approximate circle or
 * roundness test for a point set, a radius from an area, and a box test on offset points.
 * Near-zero checks use Tolerance and PointsConverter.InverseScaleFactor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.Geometry.Helpers 
{
	public static class CircleHelper 
	{
		#region Static Fields and Constants

		/// <summary>
		/// Relative margin: a point set counts as circular when its largest distance exceeds the
		/// mean distance by less than 3% of that mean.
		/// </summary>
		private const double percErrorTolerance = 0.03;

		#endregion

		#region Public Methods

		public static CircleData CircleFromThreePoints(Point a, Point b, Point c) 
		{
			double ab = Math.Pow(b.X, 2) + Math.Pow(b.Y, 2);
			double cd = (Math.Pow(a.X, 2) + Math.Pow(a.Y, 2) - ab) / 2;
			double ef = (ab - Math.Pow(c.X, 2) - Math.Pow(c.Y, 2)) / 2;
			// g is zero exactly when the three points are collinear, so no circle passes through
			// them.
			double g = (a.X - b.X) * (b.Y - c.Y) - (b.X - c.X) * (a.Y - b.Y);

			if (Tolerance.IsNearZeroGeometric(g)) 
			{
				return null;
			}

			// Example: a=(1,0), b=(0,1), c=(-1,0) gives ab=1, cd=0, ef=0, g=2, so the center is
			// (0,0) and the radius is 1.
			double d = 1 / g;
			double centerX = (cd * (b.Y - c.Y) - ef * (a.Y - b.Y)) * d;
			double centerY = (ef * (a.X - b.X) - cd * (b.X - c.X)) * d;
			double radius = Math.Sqrt(Math.Pow(b.X - centerX, 2) + Math.Pow(b.Y - centerY, 2));

			return new CircleData(new Point(centerX, centerY), radius);
		}

		public static bool IsOffsetSegmentWithinBox(CoordinatePart arcDirection, Point start, Point end,
		                                            BoundingBoxDataLight boundingBox) 
		{
			double dist = GeometryHelper.Distance(start, end);
			// A zero-length segment has no offset distance to test, so it is rejected.
			if (dist <= PointsConverter.InverseScaleFactor) 
			{
				return false;
			}

			// The offset is applied to only one axis: Vertical shifts X by the segment length,
			// Horizontal shifts Y, and any other value leaves both points at start.
			double yVal = arcDirection == CoordinatePart.Vertical ? dist : 0;
			double xVal = arcDirection == CoordinatePart.Horizontal ? dist : 0;

			var p1 = new Point(start.X - yVal, start.Y - xVal);
			var p2 = new Point(start.X + yVal, start.Y + xVal);

			if (GeometryHelper.IsPointInsideWorkspace(boundingBox, p1) && GeometryHelper.IsPointInsideWorkspace(boundingBox, p2))
			{
				return true;
			}

			return false;
		}

		public static bool ArePointsDistinct(Point start, Point end)
		{
			return GeometryHelper.Distance(start, end) > PointsConverter.InverseScaleFactor;
		}

		public static bool IsCircularPointSet(IEnumerable<Point> shapePoints) 
		{
			ValidationHelper.IsNotNull(shapePoints, "shapePoints", Component.Geometry, "{888C30F5-5F32-429D-A9ED-C511DF514561}");

			Point[] points = shapePoints as Point[] ?? shapePoints.ToArray();
			// Fewer than three points never count as circular.
			if (points.Count() < 3) return false;
			Point l = points.OrderBy(x => x.X).First();
			Point r = points.OrderBy(x => x.X).Last();

			// The reference center is the midpoint of the points with the smallest and largest X.
			var pt = SegmentGeometry.GetMidpoint(l, r);
			double sum = 0;
			double maxDist = 0;
			foreach (var p in points) 
			{
				double dist = Math.Abs(GeometryHelper.Distance(pt, p));
				sum += dist;
				if (maxDist < dist) 
				{
					maxDist = dist;
				}
			}

			sum /= points.Count();

			// Example: distances 10, 10 and 10.2 give a mean of about 10.07; 10.2 minus 10.07 is
			// about 0.13, under the 0.30 margin, so the result is true. If all points coincide,
			// sum is 0 and the result is false.
			if (Math.Abs(maxDist - sum) < sum * percErrorTolerance) 
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns approximately best circle from set of points.
		/// </summary>
		/// <param name="points">Set of at least 3 Points.</param>
		/// <returns>Circle</returns>
		public static CircleData CircleFromCentroid(IReadOnlyList<Point> points) 
		{
			ValidationHelper.IsNotNull(points, "points", Component.Geometry, "{28D6D83A-3089-475D-B8AA-E2B15756D4EB}");
			if (points.Count < 3)
			{
				return null;
			}

			double sumX = 0;
			double sumY = 0;
			// The last point is left out of the sums, and the divisor is that same reduced count.
			int stop = points.Count - 1;
			for (int i = 0; i < stop; i++)
			{
				Point p = points[i];
				sumX += p.X;
				sumY += p.Y;
			}

			var pt = new Point(sumX / stop, sumY / stop);

			return new CircleData(pt, GeometryHelper.Distance(pt, points[0]));
		}

		public static double RadiusFromArea(double area) 
		{
			if (area <= 0)
			{
				throw new MeldaZa.CoreAssets.Infrastructure.Exceptions.ArgumentOutOfRangeException("area", "{BAFB436A-4797-412A-94CD-0C5AD6AF1E50}", Component.Geometry,
				                                      ErrorType.InvalidMethodParameter);
			}

			// From A = πr²; for example, area 4π gives radius 2.
			return Math.Sqrt(area / Math.PI);
		}

		#endregion
	}
}
