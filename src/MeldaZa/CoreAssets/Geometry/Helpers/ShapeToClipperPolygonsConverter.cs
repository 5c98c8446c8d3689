/*
 * Converts shapes and polygon collections into Clipper point lists built from each polygon's
 * IntPoints, and converts Clipper output back into PolygonData. The shape and collection overloads
 * map each polygon through the single-polygon overload. The reverse direction drops rings too
 * small to form a polygon and marks each result's type as Undefined.
 */
using System.Collections.Generic;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    internal static class ShapeToClipperPolygonsConverter
    {
        internal static ClipperPolygonList Convert(ShapeData shape)
        {
            ValidationHelper.IsNotNull(shape, nameof(shape), Component.Geometry, "{96D6ECB3-D2BC-4CF1-B5A6-9C8B1A8BF57C}");

            // The Select is passed to ClipperPolygonList unevaluated, so the per-polygon null
            // check runs whenever that sequence is enumerated.
            return new ClipperPolygonList(shape.Polygons.Select(Convert));
        }

        internal static ClipperPolygonList Convert(IEnumerable<PolygonData> shapePolygons)
        {
            ValidationHelper.IsNotNull(shapePolygons, nameof(shapePolygons), Component.Geometry, "{9B53F9CF-76AD-4358-8D29-3365A1822F88}");

            return new ClipperPolygonList(shapePolygons.Select(Convert));
        }

        internal static ClipperPointList Convert(PolygonData polygonGeometryData)
        {
            ValidationHelper.IsNotNull(polygonGeometryData, nameof(polygonGeometryData), Component.Geometry, "{B87CF106-624E-4A7A-BA01-31311ABF0915}");

            return new ClipperPointList(polygonGeometryData.IntPoints);
        }

        internal static IList<PolygonData> ConvertClipperPolygons(List<List<ClipperLib.IntPoint>> clipperPolygons)
        {
            ValidationHelper.IsNotNull(clipperPolygons, nameof(clipperPolygons), Component.Geometry, "{83EDCB1A-4511-4BC5-AB57-CEC994E0C6D6}");

            // Rings with fewer than three points enclose no area and are dropped. A two-point
            // result is skipped, and an empty input gives an empty list.
            return clipperPolygons.Where(p => p.Count > 2).Select(ToPolygonData).ToList();
        }

        internal static PolygonData ToPolygonData(List<ClipperLib.IntPoint> intPoints)
        {
            ValidationHelper.IsNotNull(intPoints, nameof(intPoints), Component.Geometry, "{B5602C1A-C671-4A74-B573-137A8D8D1AB6}");

            // Clipper points carry no polygon type, so each converted polygon is marked Undefined.
            return new PolygonData(PointsConverter.Convert(intPoints), PolygonType.Undefined);
        }
}
}
