/*
 * Converts a loaded DXF model into a StructureModel of shapes and nodes, sorting each DXF entity
 * by the role its layer is mapped to in the settings. Parse is the entry point: it fills the
 * model's first shape with polygons built from circles, polylines and ellipses, collects openings
 * and columns into a shared hole list, adds points as free nodes, and then MergeShapes combines
 * everything into the final shapes. Curves become polygons by sampling points along them, with the
 * point count taken from the settings' NumberOfSides. Problems such as zero radii or invalid
 * polygons are reported through the load callback as warnings, and the offending entity is
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.DataExchange.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.DataExchange.ExternFormat;
using MeldaZa.CoreAssets.Infrastructure.Data;
using ValidationCodes;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataExchange
{
    /// <summary>
    /// Holds no per-parse state: each Parse call builds a new model and hole list, so one converter
    /// can be parsed again with different settings.
    /// </summary>
    public sealed class DxfConverter : ConverterBase
    {
        #region Fields

        /// <summary>
        /// Lower bound on polygon sides; curve sampling never goes below this, and arcs use one
        /// less as their minimum segment count.
        /// </summary>
        private const int MIN_NUMBER_OF_SIDES = 3;
        private readonly IExternFormatMainModel _mainModelDxf;
        private readonly DxfLoadCallback _callback;
        /// <summary>
        /// Supplies the polygon operations used here (union, hole subtraction, validity checks) as
        /// well as the import settings.
        /// </summary>
        private readonly DxfImportSettings _geometry;

        #endregion

        #region Constructors

        /// <summary>
        /// All three dependencies are required; a null argument throws ArgumentNullException at
        /// once rather than failing later inside Parse.
        /// </summary>
        public DxfConverter(IExternFormatMainModel mainModelDxf, DxfLoadCallback callback, DxfImportSettings geometry)
        {
            _mainModelDxf = mainModelDxf ?? throw new ArgumentNullException(nameof(mainModelDxf));
            _callback = callback ?? throw new ArgumentNullException(nameof(callback));
            _geometry = geometry ?? throw new ArgumentNullException(nameof(geometry));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Turns DXF circles into polygons. A circle on a shape layer becomes a solid polygon, one
        /// on a holes-in-shape layer becomes an opening polygon, and one on an opening or column
        /// layer goes into holeInShapes for later subtraction.
        /// </summary>
        internal void AddCircles(StructureModel model, List<PolygonGeometry> holeInShapes, DxfConverterSettings tools)
        {
            // The dictionaries are keyed by layer name, so two mappings with the same name and
            // role make ToDictionary throw ArgumentException.
            var shapeMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithShapes)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var holeInShapeMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithHolesInShape)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var openingMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithOpenings)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var columnMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithCircleColumns)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);


            // Ensures there is a first shape to collect polygons into; AddPolylines and
            // LoadEllipses reuse this same shape.
            if (!model.Shapes.Any())
            {
                model.Shapes.Add(new Shape());
            }

            var dxfModelShape = model.Shapes.First();
            foreach (var circleOnLayer in _mainModelDxf.Circles)
            {
                // The branches are checked in order, so a layer mapped to several roles is handled
                // only by the first matching role: shapes, then holes-in-shape, then openings or
                // columns.
                if (shapeMapping.ContainsKey(circleOnLayer.Layer.Name))
                {
                    var center = circleOnLayer.CenterPoint.AsAppPoint();
                    var radius = circleOnLayer.Radius;
                    // GetCircle returns null for a zero radius, which the check below skips.
                    var polygon = GetCircle(center, radius, false, tools);
                    if (polygon != null)
                    {
                        dxfModelShape.Polygons.Add(polygon);
                    }
                }
                else if (holeInShapeMapping.ContainsKey(circleOnLayer.Layer.Name))
                {
                    var center = circleOnLayer.CenterPoint.AsAppPoint();
                    var radius = circleOnLayer.Radius;
                    var polygon = GetCircle(center, radius, true, tools);
                    if (polygon != null)
                    {
                        dxfModelShape.Polygons.Add(polygon);
                    }
                }
                else if (openingMapping.ContainsKey(circleOnLayer.Layer.Name) || columnMapping.ContainsKey(circleOnLayer.Layer.Name))
                {
                    var center = circleOnLayer.CenterPoint.AsAppPoint();
                    var radius = circleOnLayer.Radius;
                    var circle = GetCircle(center, radius, false, tools);
                    if (circle != null)
                    {
                        holeInShapes.Add(circle);
                    }
                }
            }
        }

        /// <summary>
        /// Does the same role-based sorting as AddCircles for polylines, with arcs in the vertices
        /// expanded to points. Shape-layer polylines must also pass IsValidPolygonSequence; the
        /// other roles only need to be closed, meaning the last point compares equal to the first.
        /// </summary>
        internal void AddPolylines(StructureModel model, List<PolygonGeometry> holeInShapes, DxfConverterSettings tools)
        {
            var shapeMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithShapes)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var holeInShapeMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithHolesInShape)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var openingMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithOpenings)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var columnMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithCircleColumns)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);

            if (!model.Shapes.Any())
            {
                model.Shapes.Add(new Shape());
            }

            var dxfModelShape = model.Shapes.First();
            foreach (var polylineOnLayer in _mainModelDxf.Polylines)
            {
                if (shapeMapping.ContainsKey(polylineOnLayer.Layer.Name))
                {
                    var vertexes = GetAllVertexesFromPolyline(polylineOnLayer, tools);
                    if (IsValidPolygonSequence(vertexes))
                    {
                        dxfModelShape.Polygons.Add(new PolygonGeometry(vertexes, false));
                    }
                }
                else if (holeInShapeMapping.ContainsKey(polylineOnLayer.Layer.Name))
                {
                    var vertexes = GetAllVertexesFromPolyline(polylineOnLayer, tools);
                    // No geometry validation is done here, so a closed but self-crossing outline
                    // is still added as an opening.
                    if (vertexes.Last().Compare(vertexes.First()))
                    {
                        dxfModelShape.Polygons.Add(new PolygonGeometry(vertexes, true));
                    }
                }
                else if (openingMapping.ContainsKey(polylineOnLayer.Layer.Name) || columnMapping.ContainsKey(polylineOnLayer.Layer.Name))
                {
                    var vertexes = GetAllVertexesFromPolyline(polylineOnLayer, tools);
                    if (vertexes.Last().Compare(vertexes.First()))
                    {
                        holeInShapes.Add(new PolygonGeometry(vertexes, false));
                    }
                }
            }
        }

        /// <summary>
        /// Every DXF point on a point, node or column layer becomes a free Node at that position;
        /// duplicate positions are not merged.
        /// </summary>
        internal void AddNodes(StructureModel model, DxfConverterSettings tools)
        {
            var nodes = new List<Node>();
            var pointMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithPoint)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var nodeMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithNodes)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var columnMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithCircleColumns)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            foreach (var pointOnLayer in _mainModelDxf.Points)
            {
                if (pointMapping.ContainsKey(pointOnLayer.Layer.Name) ||
                    nodeMapping.ContainsKey(pointOnLayer.Layer.Name) ||
                    columnMapping.ContainsKey(pointOnLayer.Layer.Name))
                {
                    nodes.Add(new Node(pointOnLayer.AsAppPoint(), NodeType.Free));
                }
            }

            model.Nodes.AddRange(nodes);
        }

        /// <summary>
        /// Rebuilds model.Shapes from scratch. Solid polygons from all shapes are accumulated one
        /// by one through _geometry.Union. Opening polygons are first passed through Triangulate
        /// and then combined with that result. Finally, the polygons in holeInShapes are removed
        /// through GetPolygonWithoutHoles.
        /// </summary>
        internal void MergeShapes(StructureModel model, List<PolygonGeometry> holeInShapes)
        {
            var shapesWithHoles = new List<Shape>();
            var shapesWithOpenings = new List<PolygonGeometry>();
            foreach (var shape in model.Shapes)
            {
                // IsOpening separates holes-in-shape polygons from solid outlines; the two sets
                // are processed differently below.
                shapesWithOpenings.AddRange(shape.Polygons.Where(p => p.IsOpening).ToList());
                foreach (var polygon in shape.Polygons.Where(p => !p.IsOpening).ToList())
                {
                    shapesWithHoles = _geometry.Union(shapesWithHoles, polygon);
                }
            }

            // Skipped when there are no openings, so a model with only solid outlines goes
            // straight to hole subtraction.
            if (shapesWithOpenings.Count > 0)
            {
                Triangulate(shapesWithOpenings);
                shapesWithHoles = _geometry.Union(shapesWithHoles, shapesWithOpenings);
            }

            if (holeInShapes.Count > 0)
            {
                Triangulate(holeInShapes);
                shapesWithHoles = _geometry.GetPolygonWithoutHoles(shapesWithHoles, holeInShapes);
            }

            // Must run last: the Add methods write into model.Shapes.First(), which this step
            // replaces.
            model.Shapes.Clear();
            model.Shapes.AddRange(shapesWithHoles);
        }

        /// <summary>
        /// Works like AddPolylines but samples each ellipse or elliptical arc with
        /// GetPointsFromEllipse.
        /// </summary>
        private void LoadEllipses(StructureModel model, List<PolygonGeometry> holeInShapes, DxfConverterSettings tools)
        {
            var shapeMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithShapes)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var holeInShapeMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithHolesInShape)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var openingMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithOpenings)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);
            var columnMapping = tools.LayerMappings
                .Where(mapping => mapping.Role == LayerRole.LayerWithCircleColumns)
                .ToDictionary(mapping => mapping.Layer.Name, mapping => mapping.Layer);

            if (!model.Shapes.Any())
            {
                model.Shapes.Add(new Shape());
            }

            var dxfModelShape = model.Shapes.First();
            foreach (var ellipseOnLayer in _mainModelDxf.Ellipses)
            {
                if (shapeMapping.ContainsKey(ellipseOnLayer.Layer.Name))
                {
                    var vertexes = GetPointsFromEllipse(ellipseOnLayer, tools);
                    if (IsValidPolygonSequence(vertexes))
                    {
                        dxfModelShape.Polygons.Add(new PolygonGeometry(vertexes, false));
                    }
                }
                else if (holeInShapeMapping.ContainsKey(ellipseOnLayer.Layer.Name))
                {
                    var vertexes = GetPointsFromEllipse(ellipseOnLayer, tools);
                    if (vertexes.Last().Compare(vertexes.First()))
                    {
                        dxfModelShape.Polygons.Add(new PolygonGeometry(vertexes, true));
                    }
                }
                else if (openingMapping.ContainsKey(ellipseOnLayer.Layer.Name) || columnMapping.ContainsKey(ellipseOnLayer.Layer.Name))
                {
                    var vertexes = GetPointsFromEllipse(ellipseOnLayer, tools);
                    if (vertexes.Last().Compare(vertexes.First()))
                    {
                        holeInShapes.Add(new PolygonGeometry(vertexes, true));
                    }
                }
            }
        }

        /// <summary>
        /// Returns one Layer per DXF layer, in source order; their names are what the LayerMappings
        /// keys are matched against.
        /// </summary>
        public List<Layer> GetLayers()
        {
            return _mainModelDxf.Layers.Select(l => new Layer(l.Name)).ToList();
        }

        /// <summary>
        /// The order matters. The three curve loaders all append to the same first shape and the
        /// same holeInShapes list, and MergeShapes consumes both. Running it earlier would drop
        /// anything added after it.
        /// </summary>
        public StructureModel Parse(DxfConverterSettings tools)
        {
            // Only warns and does not stop the parse; holes-in-shape polygons are still built even
            // without a shape layer.
            LoadMappingWarningIfNecessary(tools);

            var dxfModel = new StructureModel();
            var holeInShapes = new List<PolygonGeometry>();
            AddCircles(dxfModel, holeInShapes, tools);
            AddPolylines(dxfModel, holeInShapes, tools);
            AddNodes(dxfModel, tools);
            LoadEllipses(dxfModel, holeInShapes, tools);
            MergeShapes(dxfModel, holeInShapes);
            return dxfModel;
        }

        /// <summary>
        /// Replaces the list contents in place. A Shape holding every input polygon seeds
        /// _geometry.Union, and each polygon is then unioned in. The polygons of the resulting
        /// shapes are copied back, keeping one entry for each set of polygons that are Equal.
        /// </summary>
        private void Triangulate(List<PolygonGeometry> holeInShapes)
        {
            var convertedHoles = new List<Shape> { new Shape(holeInShapes) };
            foreach (var polygon in holeInShapes)
            {
                convertedHoles = _geometry.Union(convertedHoles, polygon);
            }

            holeInShapes.Clear();
            foreach (var shape in convertedHoles)
            {
                foreach (var polygon in shape.Polygons)
                {
                    // Linear scan per polygon, so the work grows quadratically with the number of
                    // result polygons.
                    if (holeInShapes.All(p => !p.Equals(polygon)))
                    {
                        holeInShapes.Add(polygon);
                    }
                }
            }
        }

        /// <summary>
        /// Warns when holes-in-shape layers are mapped but no shape layer is, because such polygons
        /// would have no outline to sit in.
        /// </summary>
        private void LoadMappingWarningIfNecessary(DxfConverterSettings tools)
        {
            var containsHoleInShapeLayer = tools.LayerMappings.Any(mapping => mapping.Role == LayerRole.LayerWithHolesInShape);
            var containsShapeLayer = tools.LayerMappings.Any(mapping => mapping.Role == LayerRole.LayerWithShapes);

            if (containsHoleInShapeLayer && !containsShapeLayer)
            {
                _callback.LogWarning(MeldaZa.CoreAssets.Localizer.Strings.StringCantCovertLayerWithHolesWithoutLayerWithShapes);
            }
        }

        /// <summary>
        /// Samples points along the arc attached to a polyline vertex. It returns an empty list
        /// when there is no arc, or for a zero radius, which is also logged as a warning.
        /// </summary>
        private List<Point> GetArcFromVertex(IArc arcOfCylindricVertex, int numberOfSides, bool isCCwise)
        {
            var result = new List<Point>();
            if (arcOfCylindricVertex == null)
            {
                return result;
            }

            if (arcOfCylindricVertex.Radius == 0d)
            {
                _callback.LogWarning(MeldaZa.CoreAssets.Localizer.Strings.StringInvalidArcRadiusRadiusCanNotBeZero);
                return result;
            }

            var radius = arcOfCylindricVertex.Radius;
            var center = arcOfCylindricVertex.CenterPoint.AsAppPoint();
            // Angles are in degrees. The sweep is the absolute difference, so a 350° to 10° arc is
            // treated as a 340° sweep going backwards, not a 20° one.
            var arcAngle = Math.Abs(arcOfCylindricVertex.StartAngle - arcOfCylindricVertex.EndAngle);
            // Example: 36 sides and a 90° sweep give (int)(36 × 0.25) = 9 segments. A 5° sweep
            // gives (int)(0.5) = 0, which is raised to the floor of 2.
            var numberOfVertexes = Math.Max((int)(numberOfSides * (arcAngle / 360d)), MIN_NUMBER_OF_SIDES - 1);

            // When isCCwise is false, i runs from 1 to numberOfVertexes − 1, so both arc endpoints
            // are left out. With 9 segments, that gives the 8 inner points only. When it is true,
            // all 10 points including both ends are returned.
            int indexStart = isCCwise ? 0 : 1;
            int indexEnd = isCCwise ? numberOfVertexes : numberOfVertexes - 1;
            // The direction follows the sign of EndAngle − StartAngle, so the points always go
            // from StartAngle toward EndAngle.
            int angleDirection = arcOfCylindricVertex.StartAngle < arcOfCylindricVertex.EndAngle ? 1 : -1;
            for (int i = indexStart; i <= indexEnd; i++)
            {
                double alpha = (arcOfCylindricVertex.StartAngle + arcAngle * i / numberOfVertexes * angleDirection) * Math.PI / 180d;

                // Rounding to 10 decimals keeps values such as cos(90°) ≈ 6e-17 from leaving tiny
                // offsets, so that endpoint comparisons match.
                double x = Math.Round(radius * Math.Cos(alpha) + center.X, 10);
                double y = Math.Round(radius * Math.Sin(alpha) + center.Y, 10);
                result.Add(new Point(x, y));
            }

            return result;
        }

        /// <summary>
        /// Samples numberOfSides + 1 points with the last at 2π, so the ring closes on its first
        /// point. Example: 4 sides, radius 2, centre (1,1) give (3,1), (1,3), (−1,1), (1,−1),
        /// (3,1).
        /// </summary>
        private PolygonGeometry GetCircle(Point center, double radius, bool isOpening, DxfConverterSettings tools)
        {
            if (radius == 0d)
            {
                _callback.LogWarning(MeldaZa.CoreAssets.Localizer.Strings.StringInvalidCircleRadiusRadiusCanNotBeZero);
                return null;
            }

            var points = new List<Point>();

            //Fixes crashes if Circle divided on 0
            var numberOfSides = Math.Max(tools.NumberOfSides, MIN_NUMBER_OF_SIDES);
            for (int i = 0; i <= numberOfSides; i++)
            {
                double alpha = 2d * Math.PI * i / numberOfSides;
                var x = Math.Round(radius * Math.Cos(alpha) + center.X, 10);
                var y = Math.Round(radius * Math.Sin(alpha) + center.Y, 10);
                points.Add(new Point(x, y));
            }

            // Tagged PolygonType.Circle, unlike polyline and ellipse polygons, which use the
            // default constructor.
            return new PolygonGeometry(points, isOpening, PolygonType.Circle);
        }

        /// <summary>
        /// Emits each vertex followed by the inner points of its arc, if any, which gives the
        /// sequence vertex, arc interior, next vertex. It uses the unclamped tools.NumberOfSides.
        /// </summary>
        private List<Point> GetAllVertexesFromPolyline(IPolyline polyline, DxfConverterSettings tools)
        {
            var result = new List<Point>();
            foreach (var vertex in polyline.Vertexes)
            {
                result.Add(vertex.Point.AsAppPoint());
                result.AddRange(GetArcFromVertex(vertex.Arc, tools.NumberOfSides, false));
            }

            // Closes a closed polyline by repeating the first point, unless the last point already
            // equals it exactly. Open polylines keep their ends as they are and are rejected later
            // unless they happen to meet.
            if (polyline.IsClosed)
            {
                var last = result.Last();
                if (last.X != result[0].X || last.Y != result[0].Y)
                {
                    result.Add(result[0]);
                }
            }

            return result;
        }

        /// <summary>
        /// Samples an ellipse or elliptical arc from StartAngle to EndAngle, giving
        /// numberOfVertexes + 1 points. A full 0° to 360° ellipse with 36 sides gives 37 points,
        /// with the last back at the first.
        /// </summary>
        private static List<Point> GetPointsFromEllipse(IEllipse ellipse, DxfConverterSettings tools)
        {
            var result = new List<Point>();
            var numberOfSides = Math.Max(tools.NumberOfSides, MIN_NUMBER_OF_SIDES);
            var arcAngle = Math.Abs(ellipse.StartAngle - ellipse.EndAngle);
            var numberOfVertexes = Math.Max((int)(numberOfSides * (arcAngle / 360d)), MIN_NUMBER_OF_SIDES - 1);
            int angleDirection = ellipse.StartAngle < ellipse.EndAngle ? 1 : -1;
            // The points are computed around the origin using the axis lengths as the cosine and
            // sine factors. Each is then rotated by MajorAxisAngle (converted to radians) and
            // moved to CenterPoint.
            var theta = ellipse.MajorAxisAngle * Math.PI / 180d;
            for (int i = 0; i <= numberOfVertexes; i++)
            {
                double alpha = (ellipse.StartAngle + arcAngle * i / numberOfVertexes * angleDirection) * Math.PI / 180d;
                double x1 = Math.Round(ellipse.MajorAxisLength * Math.Cos(alpha), 10);
                double y1 = Math.Round(ellipse.MinorAxisLength * Math.Sin(alpha), 10);
                double x = Math.Round((x1 * Math.Cos(theta)) - (y1 * Math.Sin(theta)) + ellipse.CenterPoint.X, 10);
                double y = Math.Round((x1 * Math.Sin(theta)) + (y1 * Math.Cos(theta)) + ellipse.CenterPoint.Y, 10);
                result.Add(new Point(x, y));
            }

            return result;
        }

        /// <summary>
        /// Accepts a point list only if it is closed (first equals last) and the geometry check
        /// returns no message. Any message is logged as a warning before the list is rejected.
        /// </summary>
        private bool IsValidPolygonSequence(List<Point> points)
        {
            if (!points.First().Compare(points.Last()))
            {
                return false;
            }

            // The check works on 3D points, so each 2D point is lifted to z = 0.
            var message = _geometry.GetPolygonCreatingError(points.Select(i => new Point3D(i.X, i.Y, 0d)).ToList());
            if (!string.IsNullOrWhiteSpace(message))
            {
                _callback.LogWarning(message);
            }

            return string.IsNullOrWhiteSpace(message);
        }

        #endregion
    }
}
