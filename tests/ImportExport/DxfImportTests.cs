/*
 * Tests DXF conversion with an in-memory drawing. Small private classes implement the drawing,
 * layer and point interfaces. Settings serves at once as the converter settings, the load callback
 * and the import settings, and it collects warnings in a list. The test maps one layer to nodes
 * and the other to holes in shapes, parses, and checks the layer list, the single node, the
 * absence of shapes and the warning count.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.DataExchange;
using MeldaZa.CoreAssets.AppManager.Mats.DataExchange.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.DataExchange.ExternFormat;
using MeldaZa.CoreAssets.Infrastructure.Data;
using ValidationCodes;
using Xunit;

namespace ImportExport.Tests
{
    public class DxfImportTests
    {
        /// <summary>
        /// Minimal layer that carries only a name, which is what the layer mapping matches. Color
        /// is always null.
        /// </summary>
        private sealed class DrawingLayer : ILayer
        {
            public string Name { get; set; }
            public IColor Color => null;
        }

        private sealed class DrawingPoint : IPoint
        {
            public ILayer Layer { get; set; }
            public double X { get; set; }
            public double Y { get; set; }
            /// <summary>
            /// Points are flat: Z is fixed at zero.
            /// </summary>
            public double Z => 0;
        }

        private sealed class Drawing : IExternFormatMainModel
        {
            public IList<ILayer> Layers { get; } = new List<ILayer>();
            public IList<IPoint> Points { get; } = new List<IPoint>();
            public IList<ICircle> Circles { get; } = new List<ICircle>();
            public IList<IPolyline> Polylines { get; } = new List<IPolyline>();
            public IList<IEllipse> Ellipses { get; } = new List<IEllipse>();
        }

        /// <summary>
        /// The geometry helpers are stubbed. Intersection returns null and the polygon error text
        /// is null, while both unions and the hole removal throw NotSupportedException. The test
        /// can only pass if parsing these points calls none of the throwing ones.
        /// </summary>
        private sealed class Settings : DxfConverterSettings, DxfLoadCallback, DxfImportSettings
        {
            public List<LayerMapping> LayerMappings { get; } = new List<LayerMapping>();
            public int NumberOfSides { get; set; } = 12;
            public List<string> Warnings { get; } = new List<string>();
            /// <summary>
            /// Stores each message so the test can count the warnings after parsing.
            /// </summary>
            public void LogWarning(string message) => Warnings.Add(message);
            public Point? Intersection(Point a, Point b, Point c, Point d) => null;
            public List<Shape> Union(List<Shape> shapes, PolygonGeometry polygon) => throw new System.NotSupportedException();
            public List<Shape> Union(List<Shape> shapes, List<PolygonGeometry> polygons) => throw new System.NotSupportedException();
            public List<Shape> GetPolygonWithoutHoles(List<Shape> shapes, List<PolygonGeometry> polygons) => throw new System.NotSupportedException();
            public string GetPolygonCreatingError(IList<Point3D> points) => null;
        }

        [Fact]
        public void PointsOnMappedLayersBecomeNodes()
        {
            var nodes = new DrawingLayer { Name = "NODES" };
            var other = new DrawingLayer { Name = "TEXT" };
            var drawing = new Drawing();
            drawing.Layers.Add(nodes);
            drawing.Layers.Add(other);
            drawing.Points.Add(new DrawingPoint { Layer = nodes, X = 1, Y = 2 });
            // A point on the TEXT layer, which is mapped as holes in shapes, not as nodes.
            drawing.Points.Add(new DrawingPoint { Layer = other, X = 5, Y = 5 });
            var settings = new Settings();
            settings.LayerMappings.Add(new LayerMapping(new Layer("NODES"), LayerRole.LayerWithNodes));
            // With this mapping the test expects no shapes and exactly one logged warning.
            settings.LayerMappings.Add(new LayerMapping(new Layer("TEXT"), LayerRole.LayerWithHolesInShape));
            var converter = new DxfConverter(drawing, settings, settings);

            StructureModel model = converter.Parse(settings);

            // GetLayers is expected to list the layers in the order the drawing holds them.
            Assert.Equal(new[] { "NODES", "TEXT" }, converter.GetLayers().Select(l => l.Name));
            Node node = Assert.Single(model.Nodes);
            Assert.Equal(new[] { 1d, 2d }, new[] { node.Location.X, node.Location.Y });
            Assert.Empty(model.Shapes);
            Assert.Single(settings.Warnings);
        }
    }
}
