/*
 * Snaps the points of a shape's start polygon to the precision given by the inherited Precision
 * value, using a NetTopologySuite precision reducer.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.Products.Mats.Model.Entities.Others;
using PointNTS = NetTopologySuite.Geometries.Point;

namespace MeldaZa.Products.Mats.Rendering
{
    public sealed class NetTopologySuiteHelper : MatsGeometryHelper
    {
        /// <summary>
        /// Changes the shape in place. Each 2D point is reduced on its own as an NTS point, and
        /// StartPolygon is then replaced by a new PolygonData built from the results, with no Z
        /// value.
        /// </summary>
        public static void Reduce(ShapeModel shape)
        {
            var reducer = CreatePrecisionReducer(Precision);
            var points = shape.StartPolygon.Points2D;
            var reducedPointData = new List<Point3D>();

            foreach (var point in points)
            {
                var pointNTS = new PointNTS(point.X, point.Y);
                pointNTS = (PointNTS) reducer.Reduce(pointNTS);
                reducedPointData.Add(new Point3D(pointNTS.X, pointNTS.Y));
            }

            shape.StartPolygon = new PolygonData(reducedPointData);
        }
    }
}
