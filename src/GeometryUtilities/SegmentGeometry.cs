namespace GeometryUtilities {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	using MeldaZa.CoreAssets.Geometry.Data;
	using MeldaZa.CoreAssets.Geometry.Misc;
	using MeldaZa.CoreAssets.Infrastructure.Data;
	using MeldaZa.CoreAssets.Infrastructure.Exceptions;
	using MeldaZa.CoreAssets.Infrastructure.Helpers;

	using MeldaZa.CoreAssets.Geometry.Helpers;

	/// <summary>Geometric helpers for planar segments.</summary>
	internal static class SegmentGeometry {
		#region Methods

		/// <summary>The create segments.</summary>
		/// <param name="points">The points.</param>
		/// <returns>The collection of segments composed from specified points.</returns>
		public static IList<SegmentData> CreateSegments( IList<Point> points ) {
			ValidationHelper.IsNotNull( points, nameof( points ), Component.Geometry, "{1F9EA8A0-4D01-4A46-9C13-C58F171A544D}" );

			// Each consecutive pair of points becomes one segment, and the path is not closed. So
			// n points give n - 1 segments, and a single point gives none.
			var result = new List<SegmentData>();
			//// No points specified - nothing to do here.
			if( points.Count < 1 ) {
				return result;
			}

			var startPoint = points[0];
			for( var i = 1; i < points.Count; i++ ) {
				var currentPoint = points[i];
				result.Add( new SegmentData( startPoint, currentPoint ) );
				startPoint = currentPoint;
			}

			return result;
		}

		/// <summary>
		/// Checks if the <paramref name="point"/> lies on the segment <paramref name="segment"/>. 
		/// The point <paramref name="point"/> and the segment <paramref name="segment"/> should be coplanar.
		/// Note that this method does not check coplanarity.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="point">The point.</param>
		/// <returns><c>true</c> if the point lies on the segment, <c>false</c> otherwise.</returns>
		[SuppressMessage( "StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here." )]
		public static bool DoesLieOnSegment( this SegmentData segment, Point point ) {
			return DoesLieOnSegment( segment, point, false );
		}

		/// <summary>
		/// Checks if the <paramref name="point"/> lies on the line defined by the segment <paramref name="segment"/>. 
		/// The point <paramref name="point"/> and the segment <paramref name="segment"/> should be coplanar.
		/// Note that this method does not check coplanarity.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="point">The point.</param>
		/// <returns><c>true</c> if the point lies on the line defined by the segment, <c>false</c> otherwise.</returns>
		[SuppressMessage( "StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here." )]
		public static bool IsCollinear( SegmentData segment, Point point ) {
			return IsCollinear( segment, point, false );
		}

		/// <summary>Checks if the point <paramref name="point"/> lies on the segment defined by points <paramref name="firstPoint"/> and <paramref name="secondPoint"/>. The points should be coplanar.
		/// </summary>
		/// <param name="firstPoint">The first point.</param>
		/// <param name="secondPoint">The second point.</param>
		/// <param name="point">The point.</param>
		/// <returns>
		/// <c>true</c> if the point lies on the segment, <c>false</c> otherwise.
		/// </returns>
		public static bool DoesLieOnSegment( Point firstPoint, Point secondPoint, Point point ) {
			return DoesLieOnSegment( firstPoint, secondPoint, point, false );
		}

		/// <summary>
		/// Checks if the points <paramref name="firstPoint"/>, <paramref name="secondPoint"/>, and <paramref name="point"/> lie on a straight line.
		/// </summary>
		/// <param name="firstPoint">The first point.</param>
		/// <param name="secondPoint">The second point.</param>
		/// <param name="point">The third point.</param>
		/// <param name="strict">If set to true the coarse tolerance is used, otherwise the geometric one.</param>
		/// <returns>
		/// <c>true</c> if the point collinear, <c>false</c> otherwise.
		/// </returns>
		public static bool IsCollinear( Point firstPoint, Point secondPoint, Point point, bool strict ) {
			var area = Area( firstPoint, secondPoint, point );
			return strict
				? Tolerance.IsNearZeroCoarse( area )
				: Tolerance.IsNearZeroGeometric( area );
		}

		/// <summary>
		/// Checks if the points <paramref name="firstPoint"/>, <paramref name="secondPoint"/>, and <paramref name="point"/> lie on a straight line.
		/// </summary>
		/// <param name="firstPoint">The first point.</param>
		/// <param name="secondPoint">The second point.</param>
		/// <param name="point">The third point.</param>
		/// <param name="precision">The range with which the precision.</param>
		/// <returns>
		/// <c>true</c> if the point collinear, <c>false</c> otherwise.
		/// </returns>
		public static bool IsCollinear( Point firstPoint, Point secondPoint, Point point, double precision ) {
			var area = Area( firstPoint, secondPoint, point );
			return Math.Abs( area ) < precision;
		}

		/// <summary>
		/// Checks if the point <paramref name="point"/> lies on the segment defined by points <paramref name="firstPoint"/> and <paramref name="secondPoint"/>.
		/// </summary>
		/// <param name="firstPoint">The point1.</param>
		/// <param name="secondPoint">The second point.</param>
		/// <param name="point">The point to check.</param>
		/// <param name="strict">If set to true the coarse tolerance is used for the collinearity check, otherwise the geometric one.</param>
		/// <returns><c>true</c> if the point lies on the segment, <c>false</c> otherwise.</returns>
		public static bool DoesLieOnSegment( Point firstPoint, Point secondPoint, Point point,
											  bool strict ) {
			// Calculate the area.
			var x1 = firstPoint.X;
			var y1 = firstPoint.Y;
			var x2 = secondPoint.X;
			var y2 = secondPoint.Y;
			var x3 = point.X;
			var y3 = point.Y;
			// The middle argument is the tested point, so the area is taken of (first, point,
			// second). It is near zero exactly when the three are collinear, and the sign does not
			// matter here.
			var area = Area( x1, y1, x3, y3, x2, y2 );
			var inLine = strict
				? Tolerance.IsNearZeroCoarse( area )
				: Tolerance.IsNearZeroGeometric( area );

			if( !inLine ) {
				return false;
			}

			// This is non-trivial part. Here we check the dot product of two vectors which will tell us the angle between vectors and based on its length we can deduce the position of the point - inside the interval or outside it.
			var dotProduct = (x3 - x1) * (x2 - x1) + (y3 - y1) * (y2 - y1);
			// The coarse tolerance lets a point that sits a hair outside an end point still count
			// as on the segment.
			if( dotProduct < 0 && !Tolerance.IsNearZeroCoarse( dotProduct ) ) {
				return false;
			}

			var lengthSquared = (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);
			if( dotProduct > lengthSquared && !Tolerance.AreEqualCoarse( dotProduct, lengthSquared ) ) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks if the <paramref name="point"/> lies on the segment <paramref name="segment"/>.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="point">The point.</param>
		/// <param name="strict">If set to true the coarse tolerance is used for the collinearity check, otherwise the geometric one.</param>
		/// <returns><c>true</c> if the point lies on the segment, <c>false</c> otherwise.</returns>
		public static bool DoesLieOnSegment( this SegmentData segment, Point point, bool strict ) {
			ValidationHelper.IsNotNull( segment, nameof( segment ), Component.Geometry, "{41C55B43-1681-42FE-889E-9CCB2E8D97C5}" );
			return DoesLieOnSegment( segment.StartPoint, segment.EndPoint, point, strict );
		}

		/// <summary>
		/// Checks if the <paramref name="point"/> lies on the line defined by the segment <paramref name="segment"/>.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="point">The point.</param>
		/// <param name="strict">If set to true the coarse tolerance is used, otherwise the geometric one.</param>
		/// <returns><c>true</c> if the point lies on the line defined by the segment, <c>false</c> otherwise.</returns>
		public static bool IsCollinear( SegmentData segment, Point point, bool strict ) {
			ValidationHelper.IsNotNull( segment, nameof( segment ), Component.Geometry, "{41C55B43-1681-42FE-889E-9CCB2E8D97C5}" );
			return IsCollinear( segment.StartPoint, segment.EndPoint, point, strict );
		}

		/// <summary>
		/// Checks if the segments <paramref name="segment1"/> and <paramref name="segment2"/> lie on one line and overlap (within tolerance).
		/// Segments overlap when an end point of the second segment lies strictly inside the first one, or when they share
		/// an end point and point in the same direction from it.
		/// </summary>
		/// <param name="segment1">The first segment.</param>
		/// <param name="segment2">The second segment.</param>
		/// <param name="strict">If set to true use strict checking.</param>
		/// <returns><c>true</c> if the segments overlap; otherwise, <c>false</c>.</returns>
		public static bool AreOverlapping( SegmentData segment1, SegmentData segment2, bool strict ) {
			ValidationHelper.IsNotNull( segment1, nameof( segment1 ), Component.Geometry, "{BB268306-6B01-4E8F-98A5-10E302E6DCF1}" );
			ValidationHelper.IsNotNull( segment2, nameof( segment2 ), Component.Geometry, "{FF804376-481A-4095-B171-90918A8489AE}" );

			// Both end points of segment2 must lie on segment1's line, or the segments cannot
			// overlap.
			if( !IsCollinear( segment1, segment2.StartPoint, strict ) ||
				!IsCollinear( segment1, segment2.EndPoint, strict ) ) {
				return false;
			}

			// An end point of the second segment lies strictly inside the first one.
			if( IsStartPointInside( segment1, segment2 ) ) {
				return true;
			}

			if( IsEndPointInside( segment1, segment2 ) ) {
				return true;
			}

			// The segments share an end point, so they overlap only if both run the same way from
			// it. This is judged by comparing the normalized directions. A zero-length segment
			// normalizes to a degenerate vector and will not match.
			if( Tolerance.AreEqualCoarse( segment2.StartPoint.X, segment1.StartPoint.X ) &&
				Tolerance.AreEqualCoarse( segment2.StartPoint.Y, segment1.StartPoint.Y ) ) {
				// this works ok even though points x,y are double
				var v1 = segment1.EndPoint - segment1.StartPoint;
				var v2 = segment2.EndPoint - segment2.StartPoint;
				v1.Normalize();
				v2.Normalize();
				return Tolerance.AreEqualCoarse( v1.X, v2.X ) && Tolerance.AreEqualCoarse( v1.Y, v2.Y );
			}

			if( Tolerance.AreEqualCoarse( segment2.EndPoint.X, segment1.EndPoint.X ) &&
				Tolerance.AreEqualCoarse( segment2.EndPoint.Y, segment1.EndPoint.Y ) ) {
				var v1 = segment1.StartPoint - segment1.EndPoint;
				var v2 = segment2.StartPoint - segment2.EndPoint;
				v1.Normalize();
				v2.Normalize();
				return Tolerance.AreEqualCoarse( v1.X, v2.X ) && Tolerance.AreEqualCoarse( v1.Y, v2.Y );
			}

			// Here segment2's end meets segment1's start, so segment2 is reversed before the
			// comparison, meaning both directions point away from the shared point.
			if( Tolerance.AreEqualCoarse( segment2.EndPoint.X, segment1.StartPoint.X ) &&
				Tolerance.AreEqualCoarse( segment2.EndPoint.Y, segment1.StartPoint.Y ) ) {
				var v1 = segment1.EndPoint - segment1.StartPoint;
				var v2 = segment2.StartPoint - segment2.EndPoint;
				v1.Normalize();
				v2.Normalize();
				return Tolerance.AreEqualCoarse( v1.X, v2.X ) && Tolerance.AreEqualCoarse( v1.Y, v2.Y );
			}

			if( Tolerance.AreEqualCoarse( segment2.StartPoint.X, segment1.EndPoint.X ) &&
				Tolerance.AreEqualCoarse( segment2.StartPoint.Y, segment1.EndPoint.Y ) ) {
				var v1 = segment1.StartPoint - segment1.EndPoint;
				var v2 = segment2.EndPoint - segment2.StartPoint;
				v1.Normalize();
				v2.Normalize();
				return Tolerance.AreEqualCoarse( v1.X, v2.X ) && Tolerance.AreEqualCoarse( v1.Y, v2.Y );
			}

			return false;
		}

		private static bool IsStartPointInside( SegmentData segment1, SegmentData segment2 ) {
			var point = segment2.StartPoint;
			if( point.X > segment1.StartPoint.X && !Tolerance.AreEqualCoarse( point.X, segment1.StartPoint.X ) &&
				point.X < segment1.EndPoint.X && !Tolerance.AreEqualCoarse( point.X, segment1.EndPoint.X ) ||
				point.Y > segment1.StartPoint.Y && !Tolerance.AreEqualCoarse( point.Y, segment1.StartPoint.Y ) &&
				point.Y < segment1.EndPoint.Y && !Tolerance.AreEqualCoarse( point.Y, segment1.EndPoint.Y ) ) {
				return true;
			}

			return point.X < segment1.StartPoint.X && !Tolerance.AreEqualCoarse( point.X, segment1.StartPoint.X ) &&
				point.X > segment1.EndPoint.X && !Tolerance.AreEqualCoarse( point.X, segment1.EndPoint.X ) ||
				point.Y < segment1.StartPoint.Y && !Tolerance.AreEqualCoarse( point.Y, segment1.StartPoint.Y ) &&
				point.Y > segment1.EndPoint.Y && !Tolerance.AreEqualCoarse( point.Y, segment1.EndPoint.Y );
		}

		private static bool IsEndPointInside( SegmentData segment1, SegmentData segment2 ) {
			var point = segment2.EndPoint;
			if( point.X > segment1.StartPoint.X && !Tolerance.AreEqualCoarse( point.X, segment1.StartPoint.X ) &&
				point.X < segment1.EndPoint.X && !Tolerance.AreEqualCoarse( point.X, segment1.EndPoint.X ) ||
				point.Y > segment1.StartPoint.Y && !Tolerance.AreEqualCoarse( point.Y, segment1.StartPoint.Y ) &&
				point.Y < segment1.EndPoint.Y && !Tolerance.AreEqualCoarse( point.Y, segment1.EndPoint.Y ) ) {
				return true;
			}

			return point.X < segment1.StartPoint.X && !Tolerance.AreEqualCoarse( point.X, segment1.StartPoint.X ) &&
				point.X > segment1.EndPoint.X && !Tolerance.AreEqualCoarse( point.X, segment1.EndPoint.X ) ||
				point.Y < segment1.StartPoint.Y && !Tolerance.AreEqualCoarse( point.Y, segment1.StartPoint.Y ) &&
				point.Y > segment1.EndPoint.Y && !Tolerance.AreEqualCoarse( point.Y, segment1.EndPoint.Y );
		}

		/// <summary>The area.</summary>
		/// <param name="firstPoint">The point 1.</param>
		/// <param name="secondPoint">The point 2.</param>
		/// <param name="point">The point 3.</param>
		/// <returns>The signed area of the triangle defined by points <paramref name="firstPoint"/>, <paramref name="secondPoint"/>, and <paramref name="point"/>.</returns>
		/// <seealso href="http://mathworld.wolfram.com/TriangleArea.html"/>
		public static double Area( Point firstPoint, Point secondPoint, Point point ) {
			// This is the cross product of (first - point) and (second - point), halved. It is
			// positive for a counter-clockwise order. For example, (0,0), (1,0) and (0,1) give
			// 0.5.
			var a = (firstPoint.X - point.X) * (secondPoint.Y - point.Y);
			var b = (firstPoint.Y - point.Y) * (secondPoint.X - point.X);
			var area = (a - b) / 2;
			return area;
		}

		/// <summary>
		/// The area.
		/// </summary>
		/// <param name="firstX">The first x.</param>
		/// <param name="firstY">The first y.</param>
		/// <param name="secondX">The second x.</param>
		/// <param name="secondY">The second y.</param>
		/// <param name="thirdX">The third x.</param>
		/// <param name="thirdY">The third y.</param>
		/// <returns>The signed area of the triangle defined by points (<paramref name="firstX"/>,<paramref name="firstY"/>), (<paramref name="secondX"/>,<paramref name="secondY"/>), and (<paramref name="thirdX"/>,<paramref name="thirdY"/>).</returns>
		public static double Area( double firstX, double firstY, double secondX, double secondY, double thirdX, double thirdY ) {
			// This has the same formula as the point overload. Note that callers choose the
			// argument order, which can flip the sign.
			var a = (firstX - thirdX) * (secondY - thirdY);
			var b = (firstY - thirdY) * (secondX - thirdX);
			var area = (a - b) / 2;
			return area;
		}

		/// <summary>
		/// Determines whether the segments <paramref name="segment1"/> and <paramref name="segment2"/> intersect or touch.
		/// </summary>
		/// <param name="segment1">The first segment.</param>
		/// <param name="segment2">The second segment.</param>
		/// <returns><c>null</c>  if the segments do not intersect or touch, otherwise returns the intersection point.
		/// </returns>
		public static Point? IntersectionTouch( SegmentData segment1, SegmentData segment2 ) {
			ValidationHelper.IsNotNull( segment1, nameof( segment1 ), Component.Geometry, "{358414AB-966E-4D13-A450-A64288BDD230}" );
			ValidationHelper.IsNotNull( segment2, nameof( segment2 ), Component.Geometry, "{1B8256E5-FC2C-428C-AECA-CD9A5BE94670}" );

			// The checks run in a fixed priority: segment2's start, segment2's end, segment1's
			// start, then segment1's end. For collinear overlapping segments, only one touching
			// point is reported.
			return DoesLieOnSegment( segment1, segment2.StartPoint )
				? segment2.StartPoint
				: DoesLieOnSegment( segment1, segment2.EndPoint )
					? segment2.EndPoint
					: DoesLieOnSegment( segment2, segment1.StartPoint )
						? segment1.StartPoint
						: DoesLieOnSegment( segment2, segment1.EndPoint )
							? segment1.EndPoint
							: null;
		}

		/// <summary>
		/// Returns the intersection point. <seealso href="http://community.topcoder.com/tc?module=Static&amp;d1=tutorials&amp;d2=geometryConcepts"/>
		/// </summary>
		/// <param name="segment1">The first segment.</param>
		/// <param name="segment2">The second segment.</param>
		/// <returns>Point if intersection exists, null otherwise.</returns>
		public static Point? Intersection( SegmentData segment1, SegmentData segment2 ) {
			return Intersection( segment1, segment2, false );
		}

		/// <summary>
		/// Returns the intersection point unless it coincides with an end point of either segment.
		/// </summary>
		/// <param name="segment1">The first segment.</param>
		/// <param name="segment2">The second segment.</param>
		/// <returns>Point if an intersection away from the end points exists, null otherwise.</returns>
		public static Point? InnerIntersection( SegmentData segment1, SegmentData segment2 ) {
			ValidationHelper.IsNotNull( segment1, nameof( segment1 ), Component.Geometry, "{2FA4CE0C-0C5C-4050-8D2D-A5169A637260}" );
			ValidationHelper.IsNotNull( segment2, nameof( segment2 ), Component.Geometry, "{C9FC8DAB-794C-4376-9C8F-155758FD5DCF}" );

			var intersection = Intersection( segment1, segment2, false );
			if( intersection == null ) {
				return null;
			}

			var point = intersection.Value;
			var tolerance = Tolerance.CoarseTolerance;
			// A crossing within the coarse tolerance of any of the four end points is treated as a
			// touch, not an inner crossing.
			if( (Math.Abs( point.X - segment1.StartPoint.X ) < tolerance && Math.Abs( point.Y - segment1.StartPoint.Y ) < tolerance) ||
				(Math.Abs( point.X - segment1.EndPoint.X ) < tolerance && Math.Abs( point.Y - segment1.EndPoint.Y ) < tolerance) ||
				(Math.Abs( point.X - segment2.StartPoint.X ) < tolerance && Math.Abs( point.Y - segment2.StartPoint.Y ) < tolerance) ||
				(Math.Abs( point.X - segment2.EndPoint.X ) < tolerance && Math.Abs( point.Y - segment2.EndPoint.Y ) < tolerance) ) {
				return null;
			}

			return intersection;
		}

		/// <summary>
		/// Returns the intersection point.
		/// </summary>
		/// <param name="segment1">The first segment.</param>
		/// <param name="segment2">The second segment.</param>
		/// <param name="checkForProximity">If set to true check for proximity.</param>
		/// <returns>Point if intersection exists, null otherwise.</returns>
		public static Point? Intersection( SegmentData segment1, SegmentData segment2, bool checkForProximity ) {
			ValidationHelper.IsNotNull( segment1, nameof( segment1 ), Component.Geometry, "{5A1DF0E2-7826-4BE7-B839-3FBB7EAF0E39}" );
			ValidationHelper.IsNotNull( segment2, nameof( segment2 ), Component.Geometry, "{932933AC-C352-419C-B7CF-14CB2AA67CD7}" );

			var a = segment1.StartPoint;
			var b = segment1.EndPoint;
			var p = segment2.StartPoint;
			var q = segment2.EndPoint;
			var deltaSS_Y = a.Y - p.Y;
			var deltaSS_X = q.X - p.X;
			var deltaFS_X = a.X - p.X;
			var deltaSS_Y2 = q.Y - p.Y;
			var deltaFF_X = b.X - a.X;
			var deltaFF_Y = b.Y - a.Y;
			// The denominator is the 2D cross product of the two direction vectors. Near zero it
			// means the segments are parallel, and a near-zero numerator as well means they are
			// collinear.
			var denomenator = deltaFF_X * deltaSS_Y2 - deltaFF_Y * deltaSS_X;
			var nominator = deltaSS_Y * deltaSS_X - deltaFS_X * deltaSS_Y2;
			// When the segments are collinear there is no single crossing, so the first end point
			// found on the other segment is returned instead. A parallel but separate pair falls
			// through with a near-zero denominator, and t becomes infinite or NaN, which the range
			// test below rejects.
			if( Tolerance.IsNearZeroCoarse( denomenator ) && Tolerance.IsNearZeroCoarse( nominator ) ) {
				return IntersectionTouch( segment1, segment2 );
			}

			// t is the parameter along segment1 (0 at its start, 1 at its end), and t2 is the
			// parameter along segment2. Each is accepted with a coarse-tolerance margin so that
			// touching at an end point still counts.
			var t = nominator / denomenator;
			if( !(t >= -Tolerance.CoarseTolerance && t <= 1 + Tolerance.CoarseTolerance) ) {
				return null;
			}

			var t2 = (deltaSS_Y * deltaFF_X - deltaFS_X * deltaFF_Y) / denomenator;
			if( !(t2 >= -Tolerance.CoarseTolerance && t2 <= 1 + Tolerance.CoarseTolerance) ) {
				return null;
			}

			// The point is built from segment1's parameter only. For example, a start of (0,0), an
			// end of (4,0) and t = 0.25 give (1,0).
			var p4 = new Point( segment1.StartPoint.X + t * deltaFF_X, segment1.StartPoint.Y + t * deltaFF_Y );

			// The final on-segment checks recheck the computed point with the chosen tolerance.
			// With checkForProximity false, the looser geometric collinearity test is used.
			if( DoesLieOnSegment( segment1, p4, checkForProximity ) && DoesLieOnSegment( segment2, p4, checkForProximity ) ) {
				return p4;
			}

			return null;
		}

		/// <summary>
		/// The intersections.
		/// </summary>
		/// <param name="linePoints">The line points.</param>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		/// <returns>All intersection points between the line proved by the collection of points <paramref name="linePoints"/>  and the line defined by the points <paramref name="start"/> and <paramref name="end"/>.</returns>
		public static IList<Point> IntersectWithPolyline( IList<Point> linePoints, Point start, Point end ) {
			ValidationHelper.IsNotNull( linePoints, nameof( linePoints ), Component.Geometry, "{AD5C6FDC-CB29-4BF6-B9AA-7743B6B26417}" );

			var result = new List<Point>();
			// With fewer than two points there is no edge to intersect. Every crossing found is
			// added, so a crossing exactly at a shared vertex may appear twice.
			if( linePoints.Count < 2 ) {
				return result;
			}

			var segment = new SegmentData( start, end );

			for( var i = 1; i < linePoints.Count; i++ ) {
				var intersection = Intersection( new SegmentData( linePoints[i - 1], linePoints[i] ), segment );
				if( intersection != null ) {
					result.Add( intersection.Value );
				}
			}

			return result;
		}

		/// <summary>
		/// Determines whether a set of points <paramref name="points"/> intersects with a segment <paramref name="segment"/> or not.
		/// </summary>
		/// <param name="points">Set of points defining the polyline.</param>
		/// <param name="segment">The segment to check.</param>
		/// <returns>
		///   <c>true</c> if the points intersects with a segment, otherwise - <c>false</c>.
		/// </returns>
		public static bool PolylineIntersects( IList<Point> points, SegmentData segment ) {
			ValidationHelper.IsNotNull( points, nameof( points ), Component.Geometry, "{23D3D3ED-9F6A-4452-AA52-6D78523E04FC}" );
			ValidationHelper.IsNotNull( segment, nameof( segment ), Component.Geometry, "{D4E1DD9F-26DF-49B2-9019-5FF8C3D9CB9F}" );

			if( points.Count < 2 ) {
				return false;
			}

			for( var i = 1; i < points.Count; i++ ) {
				var intersection = Intersection( new SegmentData( points[i - 1], points[i] ), segment );
				if( intersection != null ) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Calculates the segment which cross-section the grid line and lies within workspace.
		/// </summary>
		/// <param name="gridLineDefinition">The grid line definition.</param>
		/// <param name="workspaceSize">The workspace size.</param>
		/// <returns>The segment containing adjacent points.</returns>
		[SuppressMessage( "StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here." )]
		public static SegmentData CalculateGridLineSegment( GridLineData gridLineDefinition, BoundingBoxDataLight workspaceSize ) {
			ValidationHelper.IsNotNull( gridLineDefinition, nameof( gridLineDefinition ), Component.Geometry, "{DAB693F9-18A1-4C2D-BB6F-3DA4F5D1C6CF}" );
			ValidationHelper.IsNotNull( workspaceSize, nameof( workspaceSize ), Component.Geometry, "{77EE20B7-7E63-4AAE-B728-672BEDF9E45B}" );

			var lineEquation = gridLineDefinition.LineEquation;

			// Math.Tan(90) takes radians, so it does not test for a vertical tangent. Only the
			// Angle test reliably detects a vertical grid line here.
			if( !Tolerance.AreEqualCoarse( gridLineDefinition.Angle, 90 ) && !Tolerance.AreEqualCoarse( lineEquation.Tangent, Math.Tan( 90 ) ) ) {
				if( !Tolerance.AreEqualCoarse( gridLineDefinition.Angle, 0 ) && !Tolerance.IsNearZeroCoarse( lineEquation.Tangent ) ) {
					// Both values are dereferenced with .Value. A null from GetPointAtY, meaning
					// no finite X at that Y, throws here.
					var minYPoint = GetPointAtY( workspaceSize, lineEquation, workspaceSize.MinY );
					var maxYPoint = GetPointAtY( workspaceSize, lineEquation, workspaceSize.MaxY );
					// The end points are swapped so that the returned segment is ordered
					// consistently when the upper crossing was clamped to the minimum X or lands
					// at the minimum Y.
					if( maxYPoint.Value.X == workspaceSize.MinX || maxYPoint.Value.Y == workspaceSize.MinY ) {
						var temp = minYPoint.Value;
						minYPoint = maxYPoint.Value;
						maxYPoint = temp;
					}

					return new SegmentData( minYPoint.Value, maxYPoint.Value );
				}

				// A horizontal line spans the full workspace width at its computed Y.
				return new SegmentData( new Point( workspaceSize.MinX, lineEquation.CalculateY( workspaceSize.MinX ) ), new Point( workspaceSize.MaxX, lineEquation.CalculateY( workspaceSize.MaxX ) ) );
			}

			// A vertical line spans the full workspace height at the grid line's X.
			return new SegmentData( new Point( gridLineDefinition.Location.X, workspaceSize.MinY ), new Point( gridLineDefinition.Location.X, workspaceSize.MaxY ) );
		}

		/// <summary>
		/// Calculates the intersection point with workspace border.
		/// </summary>
		/// <param name="workspaceSize">The workspace size.</param>
		/// <param name="lineEquation">The line equation.</param>
		/// <param name="y">The y.</param>
		/// <returns>The point representing the intersection point with specified workspace border.</returns>
		[SuppressMessage( "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y" )]
		[SuppressMessage( "StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here." )]
		public static Point? GetPointAtY( BoundingBoxDataLight workspaceSize, GeneralLineEquation lineEquation, double y ) {
			ValidationHelper.IsNotNull( lineEquation, nameof( lineEquation ), Component.Geometry, "{68176988-BBCD-44C3-902F-7237416E5B1E}" );
			ValidationHelper.IsNotNull( workspaceSize, nameof( workspaceSize ), Component.Geometry, "{785519A9-2B7B-459E-A88D-DDEB88BA6521}" );

			// If the line's X at this Y falls outside the workspace, the point is moved along the
			// line to the left or right border. Its Y then differs from the requested one.
			var x = lineEquation.CalculateX( y );
			if( double.IsNaN( x ) || double.IsInfinity( x ) ) {
				return null;
			}

			var result = new Point( x, y );
			if( x < workspaceSize.MinX ) {
				result = new Point( workspaceSize.MinX, lineEquation.CalculateY( workspaceSize.MinX ) );
			} else if( x > workspaceSize.MaxX ) {
				result = new Point( workspaceSize.MaxX, lineEquation.CalculateY( workspaceSize.MaxX ) );
			}

			return result;
		}

		/// <summary>
		/// Splits each pair of points into points spaced by the specified distance.
		/// </summary>
		/// <param name="points">The points, taken as consecutive pairs.</param>
		/// <param name="maxDistance">The maximum distance between points.</param>
		/// <returns>The points of all split pairs.</returns>
		[SuppressMessage( "Microsoft.Design", "CA1002:DoNotExposeGenericLists" )]
		public static List<Point3D> SplitPointPairs( IList<Point3D> points, double maxDistance ) {
			ValidationHelper.IsNotNull( points, nameof( points ), Component.Geometry, "{03769E5E-24A6-404A-ACC5-8CAD2C7FAA43}" );
			var result = new List<Point3D>();

			// Need to iterate by pair
			for( var i = 1; i < points.Count; i += 2 ) {
				result.AddRange( SplitSegmentByLength( points[i - 1], points[i], maxDistance ) );
			}

			return result;
		}

		/// <summary>
		/// Create intemediate points which have distance constrain
		/// Newly added points will be spread evenly.
		/// </summary>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		/// <param name="maxDistance">The maximum distance between points.</param>
		/// <returns>The points of the split segment.</returns>
		[SuppressMessage( "Microsoft.Design", "CA1002:DoNotExposeGenericLists" )]
		public static List<Point3D> SplitSegmentByLength( Point3D start, Point3D end, double maxDistance ) {
			var segmentVector = end - start;
			var segmentLength = segmentVector.Length;
			var result = new List<Point3D>();

			//If length <= twice the max distance no Interpolation needed - return two points immediately
			if( segmentLength <= maxDistance * 2 ) {
				result.AddRange( new[] { start, end } );
			} else //Otherwise perform the interpolation
			  {
				//Calcualte the step from start to end (the vector) -> will be needed to calculate all next points
				var stepV = segmentVector * (maxDistance / segmentLength);

				//Distance covered so far
				segmentVector = new Vector3D( 0, 0, 0 );

				//While the covered length is less than the segment length we will add new points
				while( segmentVector.Length < segmentLength ) {
					var newVectorlen = segmentLength - segmentVector.Length;

					//If lenght - prevPoint = 0 then the end is reached - stop
					if( newVectorlen <= 0 ) {
						break;
					}

					//Always add start point
					result.Add( start );

					//If the remaining length is more than one step the line is long - continue
					if( newVectorlen > stepV.Length ) {
						start += stepV;
						result.Add( start ); //Second point of the pair

						start += stepV; //Perform the new step

						//Increase the distance for two points
						segmentVector += stepV * 2;

						//The covered length reached the end - add the end point
						if( segmentVector.Length >= segmentLength ) {
							result.Add( end );
							break;
						}

						//Continue with while loop
						continue;
					}
					//Line is short and the last point is going to be added
					start += stepV * (newVectorlen / stepV.Length);
					result.Add( start );
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// The distance.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="point">The point.</param>
		/// <returns>The distance between segment <paramref name="segment"/> and point <paramref name="point"/> (which is proportional to the nearest point belonging to the segment <paramref name="segment"/>).</returns>
		public static double? Distance( this SegmentData segment, Point point ) {
			ValidationHelper.IsNotNull( segment, nameof( segment ), Component.Geometry, "{B8DBEC74-889F-421B-B691-D561F7052A1B}" );
			return Distance( segment.StartPoint, segment.EndPoint, point );
		}

		/// <summary>
		/// The distance.
		/// </summary>
		/// <remarks>Assumes segment belongs to the line defined by <paramref name="firstPoint"/> and <paramref name="secondPoint"/>.</remarks>
		/// <param name="firstPoint">The first point.</param>
		/// <param name="secondPoint">The second point.</param>
		/// <param name="point">The point.</param>
		/// <returns>The distance between segment defined by two points - <paramref name="firstPoint"/> and <paramref name="secondPoint"/> and point <paramref name="point"/> (which is proportional to the nearest point belonging to the segment).</returns>
		public static double? Distance( Point firstPoint, Point secondPoint, Point point ) {
			// Here the multiplication of two vectors is their dot product, so this is the segment
			// length. When the length is zero within the geometric tolerance, the result is null.
			var len = Math.Sqrt( (secondPoint - firstPoint) * (secondPoint - firstPoint) );
			if( !double.IsNaN( len ) && !Tolerance.IsNearZeroGeometric( len ) ) {
				var distance = Vector.CrossProduct( secondPoint - firstPoint, point - firstPoint ) / len;

				// A positive dot product means the point projects beyond secondPoint, so the
				// distance to that end point is returned. The next test does the same for
				// firstPoint.
				if( (point - secondPoint) * (secondPoint - firstPoint) > 0 ) {
					return Math.Sqrt( (secondPoint - point) * (secondPoint - point) );
				}

				if( (point - firstPoint) * (firstPoint - secondPoint) > 0 ) {
					return Math.Sqrt( (firstPoint - point) * (firstPoint - point) );
				}

				// When the projection falls inside the segment, this is the perpendicular distance
				// from the point to the line.
				return Math.Abs( distance );
			}

			return null;
		}

		/// <summary>
		/// The calculate closest point on line.
		/// </summary>
		/// <param name="firstPoint">The first point.</param>
		/// <param name="secondPoint">The second point.</param>
		/// <param name="point">The point.</param>
		/// <returns>Closest point <paramref name="point"/> of the line <paramref name="firstPoint"/> <paramref name="secondPoint"/>.</returns>
		[SuppressMessage( "Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "OnLine", Justification = "on line != online" )]
		public static Point? CalculateClosestPointOnLine( Point firstPoint, Point secondPoint, Point point ) {
			var line = new GeneralLineEquation( firstPoint, secondPoint );
			var normal = line.Normal( point );
			return line.Intersection( normal );
		}

		/// <summary>
		/// The calculate closest point on segment.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="point">The point.</param>
		/// <returns>Closest point <paramref name="point"/> of segment <paramref name="segment"/>.</returns>
		public static Point? CalculateClosestPointOnSegment( SegmentData segment, Point point ) {
			ValidationHelper.IsNotNull( segment, nameof( segment ), Component.Geometry, "{2C445714-DC26-47EB-ACF5-DB3CDEADFEB3}" );
			var distance = Distance( segment, point );
			if( distance == null ) {
				return null;
			}

			var nearestPoint = CalculateClosestPointOnLine( segment.StartPoint, segment.EndPoint, point );
			if( nearestPoint == null ) {
				return null;
			}

			var calculatedDistance = GeometryHelper.Distance( point, nearestPoint.Value );
			// The line's foot point is kept only if it matches the segment distance. Otherwise the
			// projection fell outside the segment, and the nearer end point is chosen instead.
			if( Tolerance.AreEqualCoarse( calculatedDistance, distance.Value ) ) {
				return nearestPoint;
			}

			return Tolerance.AreEqualCoarse( GeometryHelper.Distance( segment.StartPoint, point ), distance.Value ) ? segment.StartPoint : segment.EndPoint;
		}

		/// <summary>
		/// Get middle point between two point.
		/// </summary>
		/// <param name="firstPoint">The first point.</param>
		/// <param name="secondPoint">The second point.</param>
		/// <returns>Middle point</returns>
		public static Point GetMidpoint( Point firstPoint, Point secondPoint ) {
			return new Point( (firstPoint.X + secondPoint.X) / 2, (firstPoint.Y + secondPoint.Y) / 2 );
		}

		/// <summary>
		/// Gets the middle point of the specified segment.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <returns>Middle point</returns>
		public static Point GetMidpoint( SegmentData segment ) {
			ValidationHelper.IsNotNull( segment, nameof( segment ), Component.Geometry, "{F6984134-B337-4E21-902D-F83FA33BAD2D}" );
			return GetMidpoint( segment.StartPoint, segment.EndPoint );
		}

		/// <summary>
		/// Check if specified point lies on the edge out of specified set.
		/// </summary>
		/// <param name="points">The set of points defining edges.</param>
		/// <param name="point">The point to check.</param>
		/// <returns>
		///   <c>true</c> if point lies on the edge, otherwise - <c>false</c>.
		/// </returns>
		public static bool CheckIfPointIsOnEdge( IReadOnlyList<Point> points, Point point ) {
			ValidationHelper.IsNotNull( points, nameof( points ), Component.Geometry, "{17068885-56D8-41D8-A44F-C8E2D24AE60B}" );

			if( points.Count < 1 ) {
				return false;
			}

			var startPoint = points[0];
			// The points are treated as an open polyline, so the edge from the last point back to
			// the first is never tested.
			for( var i = 1; i < points.Count; i++ ) {
				var currentPoint = points[i];
				if( DoesLieOnSegment( startPoint, currentPoint, point, false ) ) {
					return true;
				}

				startPoint = currentPoint;
			}

			return false;
		}

		#endregion
	}
}
