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

        public IEnumerable<Point3D> GetAllPoints() => polygons.SelectMany(p => p.Points3D);
    }
}
