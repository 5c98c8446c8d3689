/*
 * Turns 2D shape outlines into effective geometries and triangle meshes for drawing. It uses
 * NetTopologySuite for overlay work, SQL Server spatial types for repair and export, and
 * Triangle.NET for meshing. BuildShapeGeometries drives the main path: for each requested
 * single-polygon shape it gathers the polygons whose bounding boxes touch it and subtracts them in
 * Difference, after reducing precision and snapping. It then turns the result back into ShapeData
 * and stores a mesh on the ShapeGeometry. Polygons recognised as circles are rebuilt with a chosen
 * segment count before any overlay, which only happens on an instance made with the override
 * constructor. SplitPolygon and Triangulate reuse the same conversion and meshing helpers, and all
 * overlay steps share the static tolerances and the 10000-scale precision model.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using GeometryModel;
using Microsoft.SqlServer.Types;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Implementation;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.IO;
using NetTopologySuite.Operation.Overlay.Snap;
using NetTopologySuite.Operation.Polygonize;
using NetTopologySuite.Precision;
using TriangleNet.Geometry;
using TriangleNet.Meshing;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Point3D = MeldaZa.CoreAssets.Infrastructure.Data.Point3D;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry
{
    public class MatsGeometryHelper
    {
        #region Static fields

        /// <summary>
        /// Area threshold used by FindFlatPolygons and FindShapeData: when a geometry yields
        /// several faces, those of area 0.03 or less are dropped.
        /// </summary>
        public static readonly double MinimumPolygonArea = 0.03;
        /// <summary>
        /// Distance within which GeometrySnapper moves vertices of one geometry onto the other;
        /// with the 0.0001 grid of Precision this is 15 grid steps.
        /// </summary>
        public static readonly double SnapTolerance = 0.0015;
        public static readonly double LineTolerance = 0.001;
        /// <summary>
        /// Decimal places used by RoundValue and RoundPoint, so 1.23456 becomes 1.235.
        /// </summary>
        public static readonly int RoundingDigits = 3;
        /// <summary>
        /// Fixed precision model with scale 10000, so reduced coordinates land on multiples of
        /// 0.0001, for example 1.23456 becomes 1.2346; shared by CreateGeometryFactory,
        /// SnapGeometries and Difference.
        /// </summary>
        protected internal static readonly PrecisionModel Precision = new PrecisionModel(10000);

        #endregion

        #region Private fields

        /// <summary>
        /// Set only by the two-argument constructor; while it is false, IsCircularPolygon returns
        /// false, so no polygon is rebuilt as a circle.
        /// </summary>
        private readonly bool overrideCirclesSegments;
        private readonly int overridenCircleSegments;

        #endregion

        /// <summary>
        /// Runs GeometryServicesInitializer.Initialize once, before the first use of the class, so
        /// static helpers such as SnapGeometries and Triangulate also get it.
        /// </summary>
        static MatsGeometryHelper()
        {
            GeometryServicesInitializer.Initialize();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the set of circle point counts is
        /// filled before the override settings are stored.
        /// </summary>
        public MatsGeometryHelper(bool overrideCirclesSegments, int overridenCircleSegments) : this()
        {
            this.overrideCirclesSegments = overrideCirclesSegments;
            this.overridenCircleSegments = overridenCircleSegments;
        }

        #region Private fields

        /// <summary>
        /// Point counts a polygon must have before IsCircularPolygon runs the costlier CircleHelper
        /// test; it is filled in the parameterless constructor.
        /// </summary>
        private readonly ReadOnlyHashSet<int> numberOfPointsForCircle = new ReadOnlyHashSet<int>();

        #endregion

        /// <summary>
        /// Each available segment count n is stored together with n + 1, so a ring that repeats its
        /// first point at the end also matches; 40 and 41 are added on top of the limits.
        /// </summary>
        public MatsGeometryHelper()
        {
            var matsLimits = new MatsLimits();
            matsLimits.AvailableCircleSegments.ForEach(a =>
            {
                numberOfPointsForCircle.Add(a);
                numberOfPointsForCircle.Add(a + 1);
            });
            numberOfPointsForCircle.Add(40);
            numberOfPointsForCircle.Add(41);
        }

        #region Public Properties

        public bool OverrideCirclesSegments => overrideCirclesSegments;

        public int OverridenCircleSegments => overridenCircleSegments;

        public IReadOnlyHashSet<int> NumberOfPointsForCircle => numberOfPointsForCircle;

        #endregion

        /// <summary>
        /// Returns a closed ring of sidesCount + 1 points from ConstructRegularPolygon. For 40 and
        /// 56 sides it straightens the points next to the four axis-aligned vertices so the ring
        /// has exact horizontal edges at top and bottom and exact vertical edges at left and right.
        /// </summary>
        public static List<Point3D> CreateCirclePoints(Point point, double radius, int sidesCount)
        {
            var regPolygon = ConstructRegularPolygon(new Point3D(point), radius, sidesCount);
            // With 40 sides the step is 9 degrees, so index 10 sits at 90 degrees (top), 30 at 270
            // (bottom), 0 at 0 and 20 at 180; for 56 sides, indices 14, 42, 0 and 28 hit the same
            // four angles.
            if (sidesCount == 40)
            {
                FixYPoint(10);
                FixYPoint(30);
                FixXPoint(0);
                FixXPoint(20);
            }
            else if (sidesCount == 56)
            {
                FixYPoint(14);
                FixYPoint(42);
                FixXPoint(0);
                FixXPoint(28);
            }
            return regPolygon;

            // Copies the Y of the vertex at id onto both neighbours, making the two short edges
            // around the top or bottom vertex horizontal; each point is read, changed and written
            // back into the list.
            void FixYPoint(int id)
            {
                var pointToKeepY = regPolygon[id];
                var neighbor1 = regPolygon[id - 1];
                neighbor1.Y = pointToKeepY.Y;
                regPolygon[id - 1] = neighbor1;
                var neighbor2 = regPolygon[id + 1];
                neighbor2.Y = pointToKeepY.Y;
                regPolygon[id + 1] = neighbor2;
            }

            // Copies the X of the vertex at id onto its neighbours. For id 0 the previous
            // neighbour is Count - 2, the last distinct point, because Count - 1 is the closing
            // copy of point 0; for 41 points that is index 39.
            void FixXPoint(int id)
            {
                var pointToKeepX = regPolygon[id];
                SetXPoint(id + 1, pointToKeepX.X);
                if (id != 0)
                {
                    SetXPoint(id - 1, pointToKeepX.X);
                }
                else
                {
                    var c = regPolygon.Count;
                    SetXPoint(c - 2, pointToKeepX.X);
                }
            }

            void SetXPoint(int id, double x)
            {
                var p = regPolygon[id];
                p.X = x;
                regPolygon[id] = p;
            }
        }

        /// <summary>
        /// Valid geometries come back unchanged. Invalid ones take a WKT round trip through
        /// SqlGeometry with SRID 0, are repaired by MakeValid there, and are read back with the
        /// given factory, so the result carries that factory's precision model.
        /// </summary>
        public static NetTopologySuite.Geometries.Geometry MakeValid(GeometryFactory factory, NetTopologySuite.Geometries.Geometry geom)
        {
            if (geom.IsValid) return geom;

            var sqlGeom = SqlGeometry.STGeomFromText(new SqlChars(new SqlString(geom.AsText())), 0);
            sqlGeom = sqlGeom.MakeValid();
            var wktReader = new WKTReader(factory);
            return wktReader.Read(sqlGeom.STAsText().ToSqlString().ToString());
        }

        public List<ShapeGeometry> BuildShapeGeometries(IList<ShapeData> enumerator,
                IList<ShapeData> others, IList<ShapeData> shapesToCalculate) =>
            BuildShapeGeometries(enumerator, others, shapesToCalculate, DefaultCancellationToken.None);

        /// <summary>
        /// Shapes in enumerator that are also in shapesToCalculate and have exactly one polygon get
        /// a result, in enumerator order; other shapes still act as cutters. A shape loses area to
        /// later entries of enumerator and to every entry of others, but not to earlier entries.
        /// </summary>
        public List<ShapeGeometry> BuildShapeGeometries(IList<ShapeData> enumerator,
                IList<ShapeData> others, IList<ShapeData> shapesToCalculate,
                        ICancellationToken token)
        {
            // A hash set makes the membership test per shape constant time instead of a scan of
            // shapesToCalculate.
            var shapesSet = new HashSet<ShapeData>(shapesToCalculate);

            var result = new List<ShapeGeometry>();

            var overlapGraph = new ShapeOverlapGraph();
            // The list is reused across iterations and cleared for each shape, so cutters of one
            // shape never leak into the next.
            var intersectionFound = new List<PolygonData>(10);
            for (int i = 0; i < enumerator.Count; i++)
            {
                ShapeData r = enumerator[i];
                intersectionFound.Clear();
                if (shapesSet.Contains(r) && r.PolygonsCount == 1)
                {
                    // Starting at i + 1 means only shapes after the current one cut it.
                    FindIntersectionPolygons(overlapGraph, intersectionFound, r, enumerator, i + 1);
                    FindIntersectionPolygons(overlapGraph, intersectionFound, r, others, 0);

                    var curShp = ComputeEffectiveGeometryOfCurrentShape(r, intersectionFound, token);
                    curShp.DidOverlapWithOters = overlapGraph.HasOverlaps(r);

                    token.ThrowIfCancellationRequested();

                    ConvertToMesh(curShp);

                    token.ThrowIfCancellationRequested();

                    result.Add(curShp);
                }
            }
            return result;
        }

        public static void SnapGeometries(ref NetTopologySuite.Geometries.Geometry geometry1, ref NetTopologySuite.Geometries.Geometry geometry2)
        {
            SnapGeometries(ref geometry1, ref geometry2, Precision);
        }

        /// <summary>
        /// Both geometries are first reduced to the precision grid; when reduction collapses one to
        /// an empty geometry, the unreduced one is kept. The two are then snapped to each other
        /// within SnapTolerance, and both references are replaced by the snapped pair.
        /// </summary>
        public static void SnapGeometries(ref NetTopologySuite.Geometries.Geometry geometry1, ref NetTopologySuite.Geometries.Geometry geometry2, PrecisionModel pm)
        {
            #region Argument Validation
            if (geometry1 == null) throw new ArgumentNullException(nameof(geometry1));
            if (geometry2 == null) throw new ArgumentNullException(nameof(geometry2));
            #endregion

            var reducer = CreatePrecisionReducer(pm);
            var tmpReduced = reducer.Reduce(geometry1);
            geometry1 = tmpReduced.IsEmpty ? geometry1 : tmpReduced;
            tmpReduced = reducer.Reduce(geometry2);
            geometry2 = tmpReduced.IsEmpty ? geometry2 : tmpReduced;

            // GeometrySnapper.Snap returns a two-element array in the same order as its arguments.
            var snapped = GeometrySnapper.Snap(geometry1, geometry2, SnapTolerance);

            geometry1 = snapped[0];
            geometry2 = snapped[1];
        }

        /// <summary>
        /// Cuts the polygon, rebuilt as a circle if it qualifies, by the segment from start to end,
        /// and returns the resulting faces as shapes along with the merged geometry. A segment that
        /// does not cross the polygon yields the polygon's own face.
        /// </summary>
        public ShapeGroup SplitPolygon(PolygonData polygon, Point start, Point end)
        {
            var factory = CreateGeometryFactory();
            NetTopologySuite.Geometries.Geometry polygonGeometry = CreateRoundPolygon(polygon, factory);
            NetTopologySuite.Geometries.Geometry splitLine = new LineString(
                new CoordinateArraySequence(new[] { new Coordinate(start.X, start.Y), new Coordinate(end.X, end.Y) }),
                factory);
            SnapGeometries(ref polygonGeometry, ref splitLine);
            var merged = GetMergedGeometry(polygonGeometry, splitLine);
            var shapes = FindShapeData(merged);
            var group = new ShapeGroup() { Geometry = merged };
            group.Shapes.AddRange(shapes);
            return group;
        }

        public static Point RoundPoint(Point point) => new Point(RoundValue(point.X), RoundValue(point.Y));

        public static double RoundValue(double value) => Math.Round(value, RoundingDigits);

        /// <summary>
        /// Meshes any geometry without a ShapeGeometry. It returns false with empty lists when the
        /// geometry is null or empty, or when fewer than 3 ring points remain after simplification;
        /// holes come from rings marked IsOpening.
        /// </summary>
        public static bool Triangulate(NetTopologySuite.Geometries.Geometry geometry, out List<Point3D> vertices,
                                       out List<devDept.Geometry.IndexTriangle> triangles)
        {
            vertices = new List<Point3D>();
            triangles = new List<devDept.Geometry.IndexTriangle>();
            if (geometry == null || geometry.IsEmpty) return false;

            var tPolygon = new TriangleNet.Geometry.Polygon();
            var tMesher = new GenericMesher();

            foreach (var polygon in FindShapeData(geometry).Where(s => s != null).SelectMany(s => s.Polygons))
            {
                AddRing(tPolygon, ToSimplifiedVertices(polygon.Points2D), polygon.IsOpening);
            }
            // Fewer than 3 points across all rings cannot form a triangle, so meshing is skipped.
            if (tPolygon.Points.Count < 3) return false;

            // ConformingDelaunay false keeps the triangulation constrained by the ring edges
            // without asking the mesher to add points to make it conforming.
            var triangle = (TriangleNet.Mesh)tMesher.Triangulate(tPolygon,
                                                                 new ConstraintOptions() { ConformingDelaunay = false });

            foreach (var vertex in triangle.Vertices)
            {
                vertices.Add(new Point3D(vertex.X, vertex.Y));
            }

            foreach (var triNetTriangle in triangle.Triangles)
            {
                triangles.Add(new devDept.Geometry.IndexTriangle(
                    triNetTriangle.GetVertexID(0),
                    triNetTriangle.GetVertexID(1),
                    triNetTriangle.GetVertexID(2)));
            }
            return true;
        }

        /// <summary>
        /// Reducer that snaps coordinates onto the grid of pm, used before every snap and
        /// difference.
        /// </summary>
        protected static GeometryPrecisionReducer CreatePrecisionReducer(PrecisionModel pm) => new GeometryPrecisionReducer(pm);

        /// <summary>
        /// Every factory here uses SRID 0 and, by default, the 0.0001 grid of Precision.
        /// </summary>
        internal static GeometryFactory CreateGeometryFactory() => new GeometryFactory(Precision, 0);

        internal static GeometryFactory CreateGeometryFactory(PrecisionModel pm) => new GeometryFactory(pm, 0);

        /// <summary>
        /// All four conditions must hold: the override flag, a positive segment count, a point
        /// count in NumberOfPointsForCircle, and the CircleHelper check on the points.
        /// </summary>
        public bool IsCircularPolygon(PolygonData polygon)
        {
            var points = polygon.Points2D;
            return OverrideCirclesSegments && OverridenCircleSegments > 0
                && NumberOfPointsForCircle.Contains(points.Count)
                    && CircleHelper.IsCircularPointSet(points);
        }

        public bool IsCircularPolygon(IList<Point> points) => IsCircularPolygon(new PolygonData(points.Select(point => new Point3D(point))));

        #region Private Static Methods

        /// <summary>
        /// Places sidesCount points counterclockwise from angle 0 and appends the first point again
        /// to close the ring; radius 1 with 4 sides gives (1,0), (0,1), (-1,0), (0,-1), (1,0), all
        /// at the centre's Z.
        /// </summary>
        private static List<Point3D> ConstructRegularPolygon(Point3D center, double radius, int sidesCount)
        {
            var points = new List<Point3D>();
            var angleStep = 2 * Math.PI / sidesCount;
            var centerX = center.X;
            var centerY = center.Y;
            for (int i = 0; i < sidesCount; i++)
            {
                var x = centerX + radius * Math.Cos(i * angleStep);
                var y = centerY + radius * Math.Sin(i * angleStep);
                points.Add(new Point3D(x, y, center.Z));
            }
            points.Add(points[0]);
            return points;
        }

        /// <summary>
        /// Fast path for one convex polygon: the points are fanned into triangles from vertex 0
        /// without Triangle.NET. Every false return happens before any vertex is added, so
        /// ConvertToMesh then meshes from empty lists.
        /// </summary>
        private static bool TestThenConvertCircle(ShapeGeometry shapeGeometry)
        {
            if (shapeGeometry.EffectiveShapes.Count != 1) return false;
            if (shapeGeometry.EffectiveShapes[0].PolygonsCount != 1) return false;

            var polygon = shapeGeometry.EffectiveShapes[0].GetPolygon(0);
            if (!polygon.IsConvex) return false;

            // A closing point equal to the first is left out, so a closed square of 5 points gives
            // 4 mesh vertices.
            var count = polygon.Points2DCount;
            if (polygon.Points2D.First() == polygon.Points2D.Last())
            {
                count = polygon.Points2DCount - 1;
            }

            var points = polygon.Points2D;
            shapeGeometry.MeshVertices.EnsureTotalCapacity(count);
            shapeGeometry.MeshTriangles.EnsureTotalCapacity(count);

            for (int i = 0; i < count; i++)
            {
                var point = points[i];
                shapeGeometry.MeshVertices.Add(new devDept.Geometry.Point3D(point.X, point.Y));
            }

            if (count == 3)
            {
                shapeGeometry.MeshTriangles.Add(new devDept.Geometry.IndexTriangle(0, 1, 2));
                return true;
            }

            if (count == 4)
            {
                shapeGeometry.MeshTriangles.Add(new devDept.Geometry.IndexTriangle(0, 1, 2));
                shapeGeometry.MeshTriangles.Add(new devDept.Geometry.IndexTriangle(0, 2, 3));
                return true;
            }

            // A fan from vertex 0 is valid only because the polygon is convex; 5 points give
            // (0,1,2), (0,2,3), (0,3,4).
            for (int i = 0; i < count - 2; i++)
            {
                shapeGeometry.MeshTriangles.Add(new devDept.Geometry.IndexTriangle(0, i + 1, i + 2));
            }
            return true;
        }

        /// <summary>
        /// Fills MeshVertices and MeshTriangles of the ShapeGeometry, replacing any previous mesh.
        /// It tries the convex fan first and otherwise runs Triangle.NET over all effective rings,
        /// adding openings as holes.
        /// </summary>
        private static void ConvertToMesh(ShapeGeometry shapeGeometry)
        {
            // Clearing first means an empty or unmeshable geometry ends with an empty mesh instead
            // of stale triangles.
            shapeGeometry.MeshVertices.Clear();
            shapeGeometry.MeshTriangles.Clear();

            if (shapeGeometry.IsEmpty) return;

            if (TestThenConvertCircle(shapeGeometry)) return;

            var tPolygon = new TriangleNet.Geometry.Polygon();
            var tMesher = new GenericMesher();

            var polygonsOfEffectiveShapes = shapeGeometry.EffectiveShapes.Where(s => s != null).SelectMany(s => s.Polygons);
            // Null shapes, which TransformIntoShape produces for polygons without valid rings, are
            // skipped.
            foreach (var polygon in polygonsOfEffectiveShapes.ToArray())
            {
                AddRing(tPolygon, ToSimplifiedVertices(polygon.Points2D), polygon.IsOpening);
            }
            if (tPolygon.Points.Count < 3) return;

            var mesh = (TriangleNet.Mesh)tMesher.Triangulate(tPolygon,
                                                                 new ConstraintOptions() { ConformingDelaunay = false });

            // Reserves room for the whole mesh up front, as the vertex and triangle counts are
            // known.
            shapeGeometry.MeshVertices.EnsureTotalCapacity(mesh.Vertices.Count);
            shapeGeometry.MeshTriangles.EnsureTotalCapacity(mesh.Triangles.Count);

            foreach (var vertex in mesh.Vertices)
            {
                shapeGeometry.MeshVertices.Add(new devDept.Geometry.Point3D(vertex.X, vertex.Y));
            }

            foreach (var triNetTriangle in mesh.Triangles)
            {
                shapeGeometry.MeshTriangles.Add(new devDept.Geometry.IndexTriangle(
                    triNetTriangle.GetVertexID(0),
                    triNetTriangle.GetVertexID(1),
                    triNetTriangle.GetVertexID(2)));
            }
        }

        /// <summary>
        /// Prepares one ring for Triangle.NET: drops the closing duplicate, simplifies with
        /// tolerance 0.0001, and rounds to PointsConverter.DecimalPlaces.
        /// </summary>
        private static IList<Vertex> ToSimplifiedVertices(IReadOnlyList<Point> polygonData)
        {
            var points = polygonData.ToList();

            const double precisionValue = 0.0001;

            points = PointsConverter.RemoveClosingDuplicate(points);
            points = GeometryHelper.SimplifyPolygon(points, precisionValue);

            // If simplification leaves nothing, the unsimplified ring, minus its closing point, is
            // used so the ring is not lost.
            if (!points.Any())
            {
                points = polygonData.ToList();
                points = PointsConverter.RemoveClosingDuplicate(points);
            }

            var vertices = points.Select(p => new Vertex(Math.Round(p.X, PointsConverter.DecimalPlaces),
                                                         Math.Round(p.Y, PointsConverter.DecimalPlaces)))
                            .ToList();
            // Rounding can make the last vertex equal to the first again; that duplicate is
            // removed because the contour is closed implicitly.
            if (vertices.Count > 1 && vertices.First() == vertices.Last())
            {
                vertices.RemoveAt(vertices.Count - 1);
            }

            return vertices;
        }

        /// <summary>
        /// Empty rings are ignored; otherwise the ring is added as an outer contour or, when isHole
        /// is set, as a hole.
        /// </summary>
        private static void AddRing(TriangleNet.Geometry.Polygon polygon, IList<Vertex> vertices, bool isHole)
        {
            if (!vertices.Any()) return;

            var contour = new Contour(vertices);
            polygon.Add(contour, isHole);
        }

        /// <summary>
        /// Rebuilds polygons from every line in the geometry by polygonizing the linework, so
        /// crossing lines that have been noded produce separate faces.
        /// </summary>
        private static NetTopologySuite.Geometries.Geometry CleanupGeometry(NetTopologySuite.Geometries.Geometry geometry)
        {
            var lines = LineStringExtracter.GetLines(geometry);
            var polygonizer = new Polygonizer(false);
            polygonizer.Add(lines);
            var instance = GeometryFactory.ToGeometryArray(new List<NetTopologySuite.Geometries.Geometry>(polygonizer.GetPolygons()));
            return geometry.Factory.BuildGeometry(instance);
        }

        private static NetTopologySuite.Geometries.Geometry GetMergedGeometry(NetTopologySuite.Geometries.Geometry polygon,
                                                                         NetTopologySuite.Geometries.Geometry splitLine)
        {
            // Union of the boundary and the line nodes them where they cross, which is what lets
            // the polygonizer split the polygon along the cut.
            var merged = CleanupGeometry(polygon.Boundary.Union(splitLine));
            var result = new List<NetTopologySuite.Geometries.Geometry>();
            for (int i = 0; i < merged.NumGeometries; i++)
            {
                // The cast relies on the polygonizer output holding only polygons.
                var sp = (NetTopologySuite.Geometries.Polygon)merged.GetGeometryN(i);
                // The polygonizer also yields faces outside the polygon, for example holes.
                // InteriorPoint lies strictly inside each face, so it decides whether that face
                // belongs to the original polygon.
                if (polygon.Contains(sp.InteriorPoint))
                {
                    result.Add(sp);
                }
            }
            // Uses the input polygon's factory, so the result keeps its precision model and SRID.
            return polygon.Factory.BuildGeometry(result);
        }

        /// <summary>
        /// Turns one polygon into ShapeData with the exterior ring first and each hole marked
        /// IsOpening, all at Z 0. Empty or invalid rings are dropped, and null is returned when
        /// none remain.
        /// </summary>
        private static ShapeData TransformIntoShape(NetTopologySuite.Geometries.Polygon poly)
        {
            var pDataCollection = new List<PolygonData>();
            if (!poly.ExteriorRing.IsEmpty && poly.ExteriorRing.IsValid)
            {
                var pts = poly.ExteriorRing.Coordinates.Select(c => new Point3D(c.X, c.Y, 0)).ToList();
                pDataCollection.Add(new PolygonData(pts, PolygonType.Undefined));
            }
            foreach (var hole in poly.Holes)
            {
                if (!hole.IsEmpty && hole.IsValid)
                {
                    var pts = hole.Coordinates.Select(c => new Point3D(c.X, c.Y, 0)).ToList();
                    pDataCollection.Add(new PolygonData(pts, PolygonType.Undefined) { IsOpening = true });
                }
            }

            if (!pDataCollection.Any()) return null;

            var shp = ShapeData.Create(pDataCollection, ShapeOrientation.Perpendicular);
            return shp;
        }

        /// <summary>
        /// Collects polygons recursively. Members of a MultiPolygon must be valid and non-empty;
        /// members of other collections must also have area above MinimumPolygonArea. A single
        /// polygon is kept as is, and lines or points add nothing.
        /// </summary>
        private static IList<NetTopologySuite.Geometries.Polygon> FindFlatPolygons(NetTopologySuite.Geometries.Geometry geometry)
        {
            var result = new List<NetTopologySuite.Geometries.Polygon>();
            if (geometry.IsEmpty) return result;

            // MultiPolygon is a GeometryCollection in NetTopologySuite, so it must be tested first
            // to avoid the area filter of the collection branch.
            if (geometry is MultiPolygon multiGeometry)
            {
                foreach (var g in multiGeometry.Geometries)
                {
                    if (g.IsValid && !g.IsEmpty)
                    {
                        result.AddRange(FindFlatPolygons(g));
                    }
                }
            }
            else if (geometry is NetTopologySuite.Geometries.Polygon flatSurface)
            {
                result.Add(flatSurface);
            }
            else if (geometry is GeometryCollection gCollection)
            {
                foreach (var g in gCollection.Geometries)
                {
                    if (g.Area > MinimumPolygonArea && g.IsValid && !g.IsEmpty)
                    {
                        result.AddRange(FindFlatPolygons(g));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A single polygon is kept whatever its area; when there are several, only those above
        /// MinimumPolygonArea stay, so a tiny sole remnant is not lost. Entries may be null when
        /// TransformIntoShape rejects a polygon.
        /// </summary>
        private static IList<ShapeData> FindShapeData(NetTopologySuite.Geometries.Geometry geometry)
        {
            var result = new List<ShapeData>();
            var polygons = FindFlatPolygons(geometry);
            if (polygons.Count == 1)
                result.Add(TransformIntoShape(polygons[0]));
            else
                result.AddRange(polygons.Where(p => p.Area > MinimumPolygonArea).Select(TransformIntoShape));

            return result;
        }

        /// <summary>
        /// Subtracts each of others from effectiveGeometry in turn. Before each step both sides are
        /// reduced to the Precision grid and snapped together, so each difference starts from
        /// coordinates on the grid.
        /// </summary>
        private static NetTopologySuite.Geometries.Geometry Difference(ICancellationToken cancellationToken, List<NetTopologySuite.Geometries.Geometry> others, NetTopologySuite.Geometries.Geometry effectiveGeometry)
        {
            var factory = CreateGeometryFactory();
            var reducer = CreatePrecisionReducer(Precision);
            foreach (var other in others)
            {
                var othersToUse = other;
                effectiveGeometry = reducer.Reduce(effectiveGeometry);
                othersToUse = reducer.Reduce(othersToUse);

                cancellationToken.ThrowIfCancellationRequested();

                var snapped = GeometrySnapper.Snap(effectiveGeometry, othersToUse, SnapTolerance);
                effectiveGeometry = snapped[0];
                othersToUse = snapped[1];

                cancellationToken.ThrowIfCancellationRequested();

                // If the overlay throws, both inputs are repaired with MakeValid and the
                // difference is tried once more; a second failure propagates to the caller.
                try
                {
                    effectiveGeometry = effectiveGeometry.Difference(othersToUse);
                }
                catch (Exception)
                {
                    effectiveGeometry = MakeValid(factory, effectiveGeometry);
                    othersToUse = MakeValid(factory, othersToUse);

                    cancellationToken.ThrowIfCancellationRequested();

                    effectiveGeometry = effectiveGeometry.Difference(othersToUse);
                }
            }

            return effectiveGeometry;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the target polygon, rebuilt as a circle if it qualifies, and subtracts the union
        /// of all cutter polygons. The result geometry is returned together with the shapes taken
        /// from it.
        /// </summary>
        private ShapeGroup GetEffectiveGeometry(PolygonData target, List<PolygonData> @from, ICancellationToken token)
        {
            var factory = CreateGeometryFactory();
            NetTopologySuite.Geometries.Geometry mainPolygon = CreateRoundPolygon(target, factory);
            var result = new ShapeGroup();
            if (@from.Any())
            {
                // All cutters are combined into one MultiPolygon, so Difference runs a single
                // subtraction.
                var multi = new MultiPolygon(@from.Select(f => CreateRoundPolygon(f, factory)).ToList().ToArray());
                mainPolygon = Difference(token, new List<NetTopologySuite.Geometries.Geometry>() { multi }, mainPolygon);
                token.ThrowIfCancellationRequested();
            }

            // With no cutters and no circle rebuild, the geometry is unchanged, so the target's
            // own points are kept as the shape instead of a converted copy; otherwise the shapes
            // come from the overlay result.
            if (!from.Any() && !IsCircularPolygon(target))
            {
                result.Shapes.Add(ShapeData.Create(target, ShapeOrientation.Perpendicular));
            }
            else
            {
                var validShapeData = FindShapeData(mainPolygon);
                result.Shapes.AddRange(validShapeData);
            }

            result.Geometry = mainPolygon;
            return result;
        }

        /// <summary>
        /// Only bounding boxes are compared, against the source's first polygon, so the list may
        /// contain polygons that do not really overlap; the exact difference later removes nothing
        /// for those. Each matching polygon also records an edge in overlapGraph.
        /// </summary>
        private void FindIntersectionPolygons(ShapeOverlapGraph overlapGraph, IList<PolygonData> intersectionPolygons, ShapeData source, IList<ShapeData> data, int startIndex)
        {
            var firstPolygone = source.GetPolygon(0);
            for (int d = startIndex; d < data.Count; d++)
            {
                var shapeData = data[d];
                foreach (var polygon in shapeData.Polygons)
                {
                    bool intersects = polygon.BoundingBoxData.IntersectsWith(firstPolygone.BoundingBoxData);
                    if (intersects)
                    {
                        intersectionPolygons.Add(polygon);
                        overlapGraph.Add(source, shapeData);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the effective geometry of the shape's first polygon in a ShapeGeometry, along with
        /// a SqlGeometry copy made from WKB with SRID 0 and the resulting shapes; the mesh is added
        /// later by the caller.
        /// </summary>
        private ShapeGeometry ComputeEffectiveGeometryOfCurrentShape(ShapeData currentShape, List<PolygonData> intersectionPolygons, ICancellationToken token)
        {
            var shapeGeometry = new ShapeGeometry(currentShape);
            var firstPolygone = currentShape.GetPolygon(0);

            var result = GetEffectiveGeometry(firstPolygone, intersectionPolygons, token);
            var wkb = result.Geometry.AsBinary();

            shapeGeometry.EffectiveGeometry = result.Geometry;
            // An empty result becomes a default SqlGeometry rather than being parsed from WKB.
            shapeGeometry.EffectiveSqlGeometry = result.Geometry.IsEmpty ? new SqlGeometry() : SqlGeometry.STGeomFromWKB(new SqlBytes(wkb), 0);

            shapeGeometry.EffectiveShapes.AddRange(result.Shapes);

            return shapeGeometry;
        }

        /// <summary>
        /// Converts PolygonData into an NTS polygon. When the polygon is recognised as a circle and
        /// CircleHelper finds its circle, the points are replaced by a regular polygon with
        /// OverridenCircleSegments segments, so circles always reach the overlay with the same
        /// vertex count.
        /// </summary>
        private NetTopologySuite.Geometries.Polygon CreateRoundPolygon(PolygonData polygon, GeometryFactory factory)
        {
            var points = polygon.Points2D;

            if (IsCircularPolygon(polygon))
            {
                var circle = CircleHelper.CircleFromCentroid(points);
                if (circle != null)
                {
                    points = GeometryHelper.ConstructRegularPolygon2D(
                        circle.Center, circle.Radius,
                        OverridenCircleSegments,
                        0, true);
                }
            }

            // The points form the shell directly, so they need to form a closed ring, as a
            // LinearRing requires.
            var tmpPoints = points.Select(p => new Coordinate(p.X, p.Y)).ToArray();
            var ring = new LinearRing(new CoordinateArraySequence(tmpPoints), factory);
            return new NetTopologySuite.Geometries.Polygon(ring, factory);
        }

        #endregion
    }
}
