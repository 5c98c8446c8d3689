/*
 * Builds SQL Server geometries, tests their area and containment with coarse tolerances, and
 * splits multi-part results into separate PolygonData rings. ConstructGeometry picks a builder
 * routine by point count, and every routine opens and closes one geometry and one figure on a
 * fresh SRID 0 builder. SplitIntoPolygons turns a batch of outlines into single-ring polygons and
 * fails the whole batch if any one outline cannot be split. Small list wrappers over Clipper
 * integer points and a holder of five transform values complete the file.
 */
using ClipperLib;
using Microsoft.SqlServer.Types;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using ArgumentException = MeldaZa.CoreAssets.Infrastructure.Exceptions.ArgumentException;
using ArgumentOutOfRangeException = MeldaZa.CoreAssets.Infrastructure.Exceptions.ArgumentOutOfRangeException;
using Component = MeldaZa.CoreAssets.Infrastructure.Exceptions.Component;
using MyStrings = MeldaZa.CoreAssets.Localizer.Strings;

namespace GeometryUtilities {
	internal static class SqlGeometryHelper {
		public static bool? IsValidAreaGeometry(SqlGeometry geometry) {
			// Invalid input is repaired first so STArea has a value. Returns true when the area is
			// not near zero, and null only for null input.
			geometry = !(geometry is null) && !geometry.STIsValid().Value ? geometry.MakeValid() : geometry;

			if (geometry is null) {
				return null;
			}

			return !Tolerance.IsNearZeroCoarse(geometry.STArea().Value);
		}

		/// <summary>
		/// Returns true when STContains holds, or when the overlap of the two has, within coarse
		/// tolerance, the whole area of the second, which also accepts a second shape lying on the
		/// first one's boundary.
		/// </summary>
		public static bool Contains(SqlGeometry firstGeometry, SqlGeometry secondGeometry) {
			ValidationHelper.IsNotNull(firstGeometry, nameof(firstGeometry), Component.Geometry, "{0A72C76E-D68B-4DBF-A1F3-B567317796E9}");
			ValidationHelper.IsNotNull(secondGeometry, nameof(secondGeometry), Component.Geometry, "{C4781A8B-C695-4F59-B9FA-B4E3CE42E2CD}");

			if (firstGeometry.STContains(secondGeometry).IsTrue) {
				return true;
			}

			var intersectionArea = firstGeometry.STIntersection(secondGeometry).STArea().Value;
			var secondArea = secondGeometry.STArea().Value;
			return Tolerance.AreEqualCoarse(intersectionArea, secondArea);
		}

		/// <summary>
		/// One point gives a Point and two give a LineString between them; isPolygon is used only
		/// for three or more points. An empty list throws.
		/// </summary>
		public static SqlGeometry ConstructGeometry(IList<Point> pointList, bool isPolygon) {
			ValidationHelper.IsNotNull(pointList, nameof(pointList), Component.Geometry, "{25FC2289-50C3-4792-B3E7-4F005DB6CB0C}");

			if (pointList.Count == 0) {
				throw new ArgumentOutOfRangeException(nameof(pointList), "{64A5D969-9015-4824-8111-382CE512E24A}", Component.Geometry);
			}

			SqlGeometry geometry;
			switch (pointList.Count) {
				case 1:
					geometry = ConstructGeometry(pointList[0]);
					break;
				case 2:
					geometry = ConstructGeometry(pointList[0], pointList[1]);
					break;
				default:
					geometry = ConstructPolygonGeometry(pointList, isPolygon);
					break;
			}

			return geometry;
		}

		public static SqlGeometry ConstructGeometry(Point point) {
			return ConstructGeometry(point.X, point.Y);
		}

		public static SqlGeometry ConstructGeometry(double x, double y) {
			var builder = CreateBuilder();
			AddGeometry(builder, x, y);
			return builder.ConstructedGeometry;
		}

		public static SqlGeometry ConstructGeometry(Point firstPoint, Point secondPoint) {
			return ConstructGeometry(firstPoint.X, firstPoint.Y, secondPoint.X, secondPoint.Y);
		}

		public static SqlGeometry ConstructGeometry(double x1, double y1, double x2, double y2) {
			// The comparison is exact, so points that differ by any amount still build a line.
			if (x1 == x2 && y1 == y2) {
				throw new ArgumentException("coordinates", StringExtensions.Dot(MyStrings.StringThePointsCannotBeEqual), "{0322F9D6-BF53-4C27-AA88-0F23D3B7DCD3}", Component.Geometry, ErrorType.InvalidMethodParameter);
			}

			var builder = CreateBuilder();
			AddGeometry(builder, x1, y1, x2, y2);
			return builder.ConstructedGeometry;
		}

		public static bool IsSingleClosedRing(SqlGeometry sqlGeometry) {
			ValidationHelper.IsNotNull(sqlGeometry, nameof(sqlGeometry), Component.Geometry, "{BBFA3DC4-0D3B-424A-9D3F-971A936AF015}");

			// True only for a geometry with exactly one part that is valid, non-empty and closed;
			// a multi-part collection fails even when every part is a ring.
			return sqlGeometry.STNumGeometries().Value == 1 && sqlGeometry.STGeometryN(1).STIsValid().Value && !sqlGeometry.STGeometryN(1).STIsEmpty().Value && sqlGeometry.STGeometryN(1).STIsClosed().Value;
		}

		/// <summary>
		/// Splits each input in turn and appends its pieces; if any input fails, the out list is
		/// cleared and false returned, so a caller never gets a partial result.
		/// </summary>
		internal static bool SplitIntoPolygons(IEnumerable<PolygonData> polygons, out List<PolygonData> splitPolygons) {
			ValidationHelper.IsNotNull(polygons, nameof(polygons), Component.Geometry, "{4AA713E3-8CC4-40EE-8397-E55CD4A693BD}");

			splitPolygons = new List<PolygonData>();

			foreach (var polygon in polygons) {
				List<PolygonData> newPolygons;

				if (!SplitIntoPolygons(polygon, out newPolygons)) {
					splitPolygons.Clear();
					return false;
				}

				splitPolygons.AddRange(newPolygons);
			}

			return true;
		}

		/// <summary>
		/// A geometry that is already one closed ring is returned as the same instance. Otherwise
		/// each closed part becomes a new PolygonData built from that part's vertices, and open
		/// parts such as lines are skipped. For example, two rings plus one line gives true and two
		/// polygons.
		/// </summary>
		internal static bool SplitIntoPolygons(PolygonData polygon, out List<PolygonData> polygons) {
			ValidationHelper.IsNotNull(polygon, nameof(polygon), Component.Geometry, "{9B0B64D5-9A44-483D-A496-5C0503CA3CC7}");

			polygons = new List<PolygonData>();
			var geometry = polygon.SqlGeometry;

			if (IsSingleClosedRing(geometry)) {
				polygons.Add(polygon);

				return true;
			}

			var numberOfShapes = geometry.STNumGeometries();

			// Zero parts, or one part that failed the ring test, cannot be split into separate
			// rings.
			if (numberOfShapes.Value <= 1) {
				polygons.Clear();
				return false;
			}

			for (var index = 1; index <= geometry.STNumGeometries().Value; index++) {
				var geometryN = geometry.STGeometryN(index);
				if (!geometryN.STIsClosed().Value) {
					continue;
				}

				var points = new List<Point>();

				for (var pointIndex = 1; pointIndex <= geometryN.STNumPoints().Value; pointIndex++) {
					var point = geometryN.STPointN(pointIndex);
					points.Add(new Point(point.STX.Value, point.STY.Value));
				}

				polygons.Add(new PolygonData(PointsConverter.ToPoints3D(points)));
			}

			return true;
		}

		/// <summary>
		/// MakeValid runs on the result, so a self-crossing outline may come back as a different or
		/// multi-part geometry.
		/// </summary>
		private static SqlGeometry ConstructPolygonGeometry(IList<Point> pointList, bool isPolygon) {
			if (pointList.Count < 3) {
				throw new ArgumentOutOfRangeException(nameof(pointList), "{FA739E9D-98C3-4A76-B5B2-16297542EDF9}", Component.Geometry);
			}

			var builder = CreateBuilder();
			AddGeometry(builder, pointList, isPolygon);
			return builder.ConstructedGeometry.MakeValid();
		}

		private static void AddGeometry(SqlGeometryBuilder builder, double x, double y) {
			builder.BeginGeometry(OpenGisGeometryType.Point);
			builder.BeginFigure(x, y);
			builder.EndFigure();
			builder.EndGeometry();
		}

		private static void AddGeometry(SqlGeometryBuilder builder, double x1, double y1, double x2, double y2) {
			builder.BeginGeometry(OpenGisGeometryType.LineString);
			builder.BeginFigure(x1, y1);
			builder.AddLine(x2, y2);
			builder.EndFigure();
			builder.EndGeometry();
		}

		private static void AddGeometry(SqlGeometryBuilder builder, IList<Point> pointList, bool isPolygon) {
			if (pointList.Count < 3) {
				throw new ArgumentOutOfRangeException(nameof(pointList), "{2B66D1F3-4C27-4A42-96B7-51EE23F5F8BD}", Component.Geometry);
			}

			var geometryType = isPolygon ? OpenGisGeometryType.Polygon : OpenGisGeometryType.LineString;
			builder.BeginGeometry(geometryType);

			for (var index = 0; index < pointList.Count; index++) {
				var point = pointList[index];
				if (index == 0) {
					builder.BeginFigure(point.X, point.Y);
				} else {
					builder.AddLine(point.X, point.Y);
				}
			}

			// Closes the figure back to its first point when the first and last points compare
			// unequal under Point's != operator.
			if (pointList.First() != pointList.Last()) {
				builder.AddLine(pointList[0].X, pointList[0].Y);
			}

			builder.EndFigure();
			builder.EndGeometry();
		}

		/// <summary>
		/// Every geometry built here has SRID 0; SqlGeometry operations between different SRIDs
		/// return null.
		/// </summary>
		private static SqlGeometryBuilder CreateBuilder() {
			var builder = new SqlGeometryBuilder();
			builder.SetSrid(0);
			return builder;
		}
	}

	internal sealed class ClipperPointList : List<IntPoint> {
		public ClipperPointList(IEnumerable<IntPoint> intPoints) {
			ValidationHelper.IsNotNull(intPoints, nameof(intPoints), Component.Geometry, "{7B821BA3-CE7E-4F93-A14F-807A798741B0}");
			AddRange(intPoints);
		}
	}

	/// <summary>
	/// Each point list becomes one path in the List&lt;List&lt;IntPoint&gt;&gt; form that Clipper
	/// works on; a null argument is rejected first.
	/// </summary>
	internal sealed class ClipperPolygonList : List<List<IntPoint>> {
		public ClipperPolygonList(IEnumerable<ClipperPointList> clipperPolygons) {
			ValidationHelper.IsNotNull(clipperPolygons, nameof(clipperPolygons), Component.Geometry, "{439609D4-AB75-4225-8BA9-F5BF5D9763B6}");
			AddRange(clipperPolygons);
		}
	}

	/// <summary>
	/// The five values are set only in the constructor; the setters are private, so they are fixed
	/// after construction.
	/// </summary>
	internal sealed class TransformParameters {
		private double _offsetX;
		private double _offsetY;
		private double _originX;
		private double _originY;
		private double _degrees;

		public TransformParameters(double offsetX, double offsetY, double originX, double originY, double degrees) {
			OffsetX = offsetX;
			OffsetY = offsetY;
			OriginX = originX;
			OriginY = originY;
			Degrees = degrees;
		}

		public double OffsetX { get => _offsetX; private set => _offsetX = value; }
		public double OffsetY { get => _offsetY; private set => _offsetY = value; }
		public double OriginX { get => _originX; private set => _originX = value; }
		public double OriginY { get => _originY; private set => _originY = value; }
		public double Degrees { get => _degrees; private set => _degrees = value; }
	}
}
