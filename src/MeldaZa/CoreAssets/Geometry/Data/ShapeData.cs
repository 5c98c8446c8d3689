using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.Geometry.Data
{
    /// <summary>
    /// A flat shape: its solid polygons followed by their openings.
    /// </summary>
    public class ShapeData
    {
        private readonly List<PolygonData> polygons = new List<PolygonData>();
        private readonly ShapeOrientation orientation;

        public ShapeData() : this(ShapeOrientation.Default)
        {
        }

        public ShapeData(ShapeOrientation determineRelationships)
        {
            orientation = determineRelationships;
        }

        public ShapeData(PolygonData polygon, ShapeOrientation determineRelationships = ShapeOrientation.Default)
            : this(new[] { polygon }, determineRelationships)
        {
        }

        public ShapeData(IEnumerable<PolygonData> polygons, ShapeOrientation determineRelationships = ShapeOrientation.Default)
            : this(determineRelationships)
        {
            AddRange(polygons);
        }

        public ShapeData(ShapeData shape, ShapeOrientation determineRelationships = ShapeOrientation.Default)
            : this(shape.Polygons.Select(p => new PolygonData(p.Points3D, p.PolygonType, false) { IsOpening = p.IsOpening }), determineRelationships)
        {
        }

        public IReadOnlyList<PolygonData> Polygons => polygons;

        public int PolygonsCount => polygons.Count;

        public PolygonData this[int index] => polygons[index];

        public PolygonData GetPolygon(int index) => polygons[index];

        /// <summary>
        /// Gets the outline: the first polygon that is not an opening.
        /// </summary>
        public PolygonData Outer => polygons.FirstOrDefault(p => !p.IsOpening);

        public BoundingBoxData BoundingBoxData => new BoundingBoxData(polygons.SelectMany(p => p.Points2D).ToList());

        public static ShapeData Create(IEnumerable<PolygonData> polygons, ShapeOrientation determineRelationships = ShapeOrientation.Default) =>
            new ShapeData(polygons, determineRelationships);

        /// <summary>
        /// Wraps the polygons as they are, with no openings worked out.
        /// </summary>
        public static ShapeData Create(PolygonData polygon, ShapeOrientation determineRelationships = ShapeOrientation.Default) =>
            new ShapeData(polygon, determineRelationships);

        public static ShapeData AsShape(IEnumerable<PolygonData> polygons) => new ShapeData(polygons, ShapeOrientation.None);

        /// <summary>
        /// The shape of the convex hull of all the polygons' vertices.
        /// </summary>
        public static ShapeData ConvexHull(IEnumerable<PolygonData> polygons) =>
            new ShapeData(new PolygonData(PointsConverter.ToPoints3D(GeometryHelper.ConvexHull(polygons.SelectMany(p => p.Points2D).Distinct().ToList()))));

        public void Clear() => polygons.Clear();

        /// <summary>
        /// Adds polygons; with <paramref name="determineRelationships"/> the openings are worked out again.
        /// </summary>
        public void AddRange(IEnumerable<PolygonData> newPolygons, bool determineRelationships = true)
        {
            polygons.AddRange(newPolygons.Where(p => p != null));
            if (determineRelationships && orientation != ShapeOrientation.None && polygons.Count > 1)
                GeometryHelper.BuildPolygonHierarchy(this);
        }

        public void AddPolygon(IEnumerable<Point3D> points) => AddRange(new[] { new PolygonData(points) });

        public void AddPolygon(PolygonData polygon) => AddRange(new[] { polygon });

        /// <summary>The polygons that bound the shape from outside, its openings left out.</summary>
        public IReadOnlyList<PolygonData> BuildingOuterBoundary => polygons.Where(p => !p.IsOpening).ToList();

        public void SetPolygons(IList<PolygonData> newPolygons)
        {
            polygons.Clear();
            AddRange(newPolygons, false);
        }

        public IEnumerable<Point> GetAllPoints() => polygons.SelectMany(p => p.Points2D);

        /// <summary>The vertices of all the polygons.</summary>
        public IEnumerable<Point> GetVertices() => GetAllPoints();

        /// <summary>The plan points of the outer polygon.</summary>
        public IEnumerable<Point> GetPointsFromBoundary() => Outer?.Points2D ?? Enumerable.Empty<Point>();

        /// <summary>Replaces the shape's polygons.</summary>
        public void SetBoundary(IEnumerable<PolygonData> newPolygons) => SetPolygons(newPolygons.ToList());

        /// <summary>The outer polygon; setting it makes it the shape's only polygon.</summary>
        public PolygonData Polygon
        {
            get => Outer;
            set => SetPolygons(new[] { value });
        }

        /// <summary>The first polygon; setting it replaces that polygon.</summary>
        public PolygonData StartPolygon
        {
            get => polygons.FirstOrDefault();
            set
            {
                var rest = polygons.Skip(1).ToList();
                rest.Insert(0, value);
                SetPolygons(rest);
            }
        }

        /// <summary>The shape's geometry: the shape itself; setting it takes over the given polygons.</summary>
        public ShapeData Geometry
        {
            get => this;
            set => SetPolygons(value.Polygons.ToList());
        }

        /// <summary>A single polygon is a shape of one polygon.</summary>
        public static implicit operator ShapeData(PolygonData polygon) => new ShapeData(polygon);

        public void UpdatePolygons(PolygonData polygon) => SetPolygons(new[] { polygon });

        public void UpdatePolygons(IEnumerable<PolygonData> newPolygons) => SetPolygons(newPolygons.ToList());

        /// <summary>The area of the outer polygons less the openings.</summary>
        public double Area => polygons.Sum(p => p.IsOpening ? -p.Area : p.Area);

        /// <summary>The centroid of the outer polygon, or null for a shape without area.</summary>
        public Point? GetCentroid() => CalculateCentroid();

        public Point? CalculateCentroid()
        {
            var outer = Outer;
            if (outer == null)
            {
                return null;
            }

            double area = 0, cx = 0, cy = 0;
            foreach (var s in outer.Segments)
            {
                var cross = (s.StartPoint.X * s.EndPoint.Y) - (s.EndPoint.X * s.StartPoint.Y);
                area += cross;
                cx += (s.StartPoint.X + s.EndPoint.X) * cross;
                cy += (s.StartPoint.Y + s.EndPoint.Y) * cross;
            }

            if (System.Math.Abs(area) < 1e-12)
            {
                return null;
            }

            return new Point(cx / (3 * area), cy / (3 * area));
        }

        /// <summary>Whether the point lies in the outer polygon or on its edge; openings are not considered.</summary>
        public bool IsInsideOrOnEdge(Point point) => Outer != null && Outer.IsInsideOrOnEdge(point);

        /// <summary>A point inside the shape (openings left out), as NetTopologySuite finds it, for a label.</summary>
        public IEnumerable<Point> GetInternalPointsNetTopology()
        {
            var outer = Outer;
            if (outer == null)
            {
                yield break;
            }

            var factory = new NetTopologySuite.Geometries.GeometryFactory();
            NetTopologySuite.Geometries.LinearRing Ring(PolygonData p) =>
                factory.CreateLinearRing(p.Points2D.Select(q => new NetTopologySuite.Geometries.Coordinate(q.X, q.Y)).ToArray());
            var holes = polygons.Where(p => p.IsOpening).Select(Ring).ToArray();
            var interior = factory.CreatePolygon(Ring(outer), holes).InteriorPoint;
            if (interior != null && !interior.IsEmpty)
            {
                yield return new Point(interior.X, interior.Y);
            }
        }

        /// <summary>The polygon at the given index.</summary>
        public PolygonData GetPolygonDataForLevel(int level) => polygons[level];

        /// <summary>The plan points of the polygon at the given index, in their order.</summary>
        public IList<Point> GetOrderedPoints(int polygonIndex) => polygons[polygonIndex].Points2D.ToList();
    }
}
