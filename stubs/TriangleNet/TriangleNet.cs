// Replacement for the Triangle.NET members the project calls (polygons with holes, point sets,
// area refinement); the triangulation itself is done by NetTopologySuite.
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;
using NetTopologySuite.Triangulate;
using NetTopologySuite.Triangulate.Polygon;
using TriangleNet.Geometry;
using TriangleNet.Meshing;
using TriangleNet.Topology;
using Triangle = TriangleNet.Topology.Triangle;

namespace TriangleNet.Geometry
{
    /// <summary>A mesh vertex; ID is its index in the mesh's vertex list.</summary>
    public class Vertex
    {
        public Vertex() { }
        public Vertex(double x, double y) { X = x; Y = y; }

        public int ID { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>A closed ring of vertices.</summary>
    public class Contour
    {
        public Contour(IEnumerable<Vertex> points) { Points = points.ToList(); }

        public List<Vertex> Points { get; }
    }

    public interface IPolygon
    {
        List<Vertex> Points { get; }
    }

    /// <summary>The input of a triangulation: rings (outlines or holes) and loose points.</summary>
    public class Polygon : IPolygon
    {
        internal readonly List<(Contour Contour, bool Hole)> Contours = new List<(Contour, bool)>();

        public List<Vertex> Points { get; } = new List<Vertex>();

        public void Add(Vertex vertex) => Points.Add(vertex);

        public void Add(Contour contour, bool hole = false)
        {
            Contours.Add((contour, hole));
            Points.AddRange(contour.Points);
        }
    }
}

namespace TriangleNet.Topology
{
    /// <summary>A mesh triangle.</summary>
    public class Triangle
    {
        private readonly Vertex[] vertices;

        internal Triangle(Vertex a, Vertex b, Vertex c) { vertices = new[] { a, b, c }; }

        public Vertex GetVertex(int index) => vertices[index];

        public int GetVertexID(int index) => vertices[index].ID;
    }
}

namespace TriangleNet.Meshing
{
    public interface IMesh
    {
        ICollection<Vertex> Vertices { get; }
        ICollection<Triangle> Triangles { get; }
    }

    /// <summary>How the input rings constrain the mesh.</summary>
    public class ConstraintOptions
    {
        /// <summary>Points may be added on the rings so every triangle is Delaunay.</summary>
        public bool ConformingDelaunay { get; set; }

        /// <summary>The convex hull of the input is meshed, whatever its rings.</summary>
        public bool Convex { get; set; }
    }

    /// <summary>Refinement limits.</summary>
    public class QualityOptions
    {
        /// <summary>Not applied here; only the area limit refines the mesh.</summary>
        public double MinimumAngle { get; set; }

        /// <summary>Largest triangle area; 0 for no limit.</summary>
        public double MaximumArea { get; set; }

        /// <summary>
        /// Never read anywhere in this stub, so setting it changes nothing about the mesh.
        /// </summary>
        public bool VariableArea { get; set; }
    }

    /// <summary>Triangulates a polygon (with holes) and its loose points.</summary>
    public class GenericMesher
    {
        private const int MaxRefinementPasses = 12;
        private static readonly GeometryFactory Factory = new GeometryFactory();

        public IMesh Triangulate(IPolygon polygon, ConstraintOptions options) => Triangulate(polygon, options, null);

        public IMesh Triangulate(IPolygon polygon, ConstraintOptions options, QualityOptions quality)
        {
            // Only this stub's own Polygon is accepted: any other IPolygon fails this cast with an
            // InvalidCastException, whereas Triangle.NET meshes any IPolygon.
            var input = (Geometry.Polygon)polygon;
            options = options ?? new ConstraintOptions();
            var domain = BuildDomain(input, options.Convex);
            var rings = input.Contours.Select(c => c.Contour.Points).ToList();
            var loose = input.Points.Except(input.Contours.SelectMany(c => c.Contour.Points)).ToList();
            var mesh = new Mesh();
            if (domain.IsEmpty)
                return mesh;

            IList<NetTopologySuite.Geometries.Polygon> triangles;
            if (!options.ConformingDelaunay && loose.Count == 0 && (quality == null || quality.MaximumArea <= 0))
            {
                // No added points: constrained Delaunay of the rings alone.
                triangles = Parts(ConstrainedDelaunayTriangulator.Triangulate(domain));
            }
            else
            {
                var sites = input.Points.Select(v => new Coordinate(v.X, v.Y)).ToList();
                triangles = Conforming(domain, sites);
                // Refinement adds the centroids of oversized triangles and stops after
                // MaxRefinementPasses even if some triangles are still larger than MaximumArea;
                // Triangle.NET goes on refining until the limit holds.
                for (var pass = 0; quality != null && quality.MaximumArea > 0 && pass < MaxRefinementPasses; pass++)
                {
                    var large = triangles.Where(t => t.Area > quality.MaximumArea).ToList();
                    if (large.Count == 0)
                        break;
                    sites.AddRange(large.Select(t => t.Centroid.Coordinate));
                    triangles = Conforming(domain, sites);
                }
            }

            var byCoordinate = new Dictionary<Coordinate, Vertex>();
            foreach (var v in input.Points)
            {
                var c = new Coordinate(v.X, v.Y);
                if (!byCoordinate.ContainsKey(c))
                    byCoordinate.Add(c, v);
            }

            Vertex Find(Coordinate c)
            {
                if (!byCoordinate.TryGetValue(c, out var v))
                {
                    v = new Vertex(c.X, c.Y);
                    byCoordinate.Add(new Coordinate(c.X, c.Y), v);
                }

                if (!mesh.VertexSet.Contains(v))
                {
                    v.ID = mesh.Vertices.Count;
                    mesh.Vertices.Add(v);
                    mesh.VertexSet.Add(v);
                }

                return v;
            }

            foreach (var t in triangles)
            {
                var c = t.ExteriorRing.Coordinates;
                mesh.Triangles.Add(new Triangle(Find(c[0]), Find(c[1]), Find(c[2])));
            }

            return mesh;
        }

        private static NetTopologySuite.Geometries.Geometry BuildDomain(Geometry.Polygon input, bool convex)
        {
            if (convex)
                return Factory.CreateMultiPointFromCoords(input.Points.Select(v => new Coordinate(v.X, v.Y)).ToArray()).ConvexHull();

            NetTopologySuite.Geometries.Geometry Union(bool hole)
            {
                var rings = input.Contours.Where(c => c.Hole == hole && c.Contour.Points.Count >= 3)
                    .Select(c => Factory.CreatePolygon(Closed(c.Contour.Points)).Buffer(0)).ToList();
                return rings.Count == 0 ? Factory.CreatePolygon() : UnaryUnionOp.Union(rings);
            }

            var outline = Union(false);
            var holes = Union(true);
            return holes.IsEmpty ? outline : outline.Difference(holes);
        }

        private static Coordinate[] Closed(IList<Vertex> points)
        {
            var c = points.Select(v => new Coordinate(v.X, v.Y)).ToList();
            if (!c[0].Equals2D(c[c.Count - 1]))
                c.Add(c[0].Copy());
            return c.ToArray();
        }

        /// <summary>Delaunay triangles of the sites whose edges follow the domain's boundary; those outside the domain are dropped.</summary>
        private static IList<NetTopologySuite.Geometries.Polygon> Conforming(NetTopologySuite.Geometries.Geometry domain, IList<Coordinate> sites)
        {
            var builder = new ConformingDelaunayTriangulationBuilder();
            builder.SetSites(Factory.CreateMultiPointFromCoords(sites.ToArray()));
            builder.Constraints = domain.Boundary;
            return Parts(builder.GetTriangles(Factory)).Where(t => domain.Contains(t.InteriorPoint)).ToList();
        }

        private static IList<NetTopologySuite.Geometries.Polygon> Parts(NetTopologySuite.Geometries.Geometry g) =>
            Enumerable.Range(0, g.NumGeometries).Select(g.GetGeometryN).OfType<NetTopologySuite.Geometries.Polygon>().ToList();
    }
}

namespace TriangleNet
{
    /// <summary>A triangle mesh: its vertices (by ID) and triangles.</summary>
    public class Mesh : IMesh
    {
        internal readonly HashSet<Vertex> VertexSet = new HashSet<Vertex>();

        public ICollection<Vertex> Vertices { get; } = new List<Vertex>();

        public ICollection<Triangle> Triangles { get; } = new List<Triangle>();
    }
}
