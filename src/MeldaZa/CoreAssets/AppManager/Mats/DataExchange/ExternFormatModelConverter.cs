using System.Collections.Generic;
using System.Linq;
using Base;
using MeldaZa.CoreAssets.AppManager.Mats.DataExchange.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.DataExchange.ExternFormat;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataExchange
{
    /// <summary>
    /// Converts between the storage model and the extern-format (DXF) entity model.
    /// </summary>
    internal static class ExternFormatModelConverter
    {
        /// <summary>
        /// A new storage model holding the converted shapes and nodes; the nodes get ids 1, 2, ...
        /// in order. A null model gives null.
        /// </summary>
        public static MainStorageModel ToMainStorageModel(StructureModel model)
        {
            if (model == null)
                return null;

            var result = new MainStorageModel();
            result.Shapes.AddRange(model.Shapes);
            foreach (Node node in model.Nodes)
            {
                node.Id = result.GetNewNodeId();
                result.Nodes.Add(node);
            }

            return result;
        }

        /// <summary>
        /// Slab outlines, columns and piles become closed polylines on the layers SLABS, COLUMNS and
        /// PILES; each grid line becomes a two-point polyline on GRIDLINES across the extent of
        /// the other entities.
        /// </summary>
        public static IExternFormatMainModel ToExternFormatModel(LayoutGeometry geometry)
        {
            var result = new ExternFormatModel();
            var slabs = AddLayer(result, "SLABS");
            var columns = AddLayer(result, "COLUMNS");
            var piles = AddLayer(result, "PILES");
            var grid = AddLayer(result, "GRIDLINES");

            foreach (var shape in geometry.ShapesGeometry)
                AddPolyline(result, slabs, shape.Points, true);
            foreach (var polygon in geometry.ColumnsGeometry.SelectMany(buffer => buffer))
                AddPolyline(result, columns, polygon.Points, true);
            foreach (var polygon in geometry.PilesGeometry.SelectMany(buffer => buffer))
                AddPolyline(result, piles, polygon.Points, true);

            var all = result.Polylines.SelectMany(p => p.Vertexes).Select(v => v.Point).ToList();
            if (all.Count == 0)
                return result;

            double minX = all.Min(p => p.X), maxX = all.Max(p => p.X), minY = all.Min(p => p.Y), maxY = all.Max(p => p.Y);
            foreach (GridLine line in geometry.GridLinesGeometry)
            {
                var ends = line.IsHorizontal
                    ? new[] { new Point(minX, line.Location), new Point(maxX, line.Location) }
                    : new[] { new Point(line.Location, minY), new Point(line.Location, maxY) };
                AddPolyline(result, grid, ends, false);
            }

            return result;
        }

        private static ILayer AddLayer(ExternFormatModel model, string name)
        {
            var layer = new ExternFormatLayer(name);
            model.Layers.Add(layer);
            return layer;
        }

        private static void AddPolyline(ExternFormatModel model, ILayer layer, IEnumerable<Point> points, bool isClosed)
        {
            var polyline = new ExternFormatPolyline(layer, isClosed);
            foreach (Point point in points)
                polyline.Vertexes.Add(new ExternFormatPolylineVertex(new ExternFormatPoint(layer, point.X, point.Y)));
            model.Polylines.Add(polyline);
        }
    }
}
