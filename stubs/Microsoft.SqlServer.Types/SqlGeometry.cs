// Replacement for Microsoft.SqlServer.Types.SqlGeometry and SqlGeometryBuilder (only the members the project calls);
// the geometry work is done by NetTopologySuite.
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.IO;

namespace Microsoft.SqlServer.Types
{
    /// <summary>
    /// Wraps a NetTopologySuite geometry and an SRID as a SqlGeometry; a missing geometry makes a
    /// null instance, for which the query methods give SQL nulls. The builder keeps a stack of open
    /// geometries: each EndGeometry nests its result in the parent, and the outermost one sets
    /// ConstructedGeometry.
    /// </summary>
    public enum OpenGisGeometryType
    {
        Point = 1,
        LineString = 2,
        Polygon = 3,
        MultiPoint = 4,
        MultiLineString = 5,
        MultiPolygon = 6,
        GeometryCollection = 7
    }

    /// <summary>A planar geometry; a default instance is the null geometry.</summary>
    public sealed class SqlGeometry : INullable
    {
        internal static readonly GeometryFactory Factory = new GeometryFactory();

        private readonly Geometry geometry;

        public SqlGeometry() { }

        internal SqlGeometry(Geometry geometry, int srid)
        {
            this.geometry = geometry;
            STSrid = srid;
        }

        public bool IsNull => geometry == null;

        public SqlInt32 STSrid { get; }

        public SqlDouble STX => geometry is NetTopologySuite.Geometries.Point p ? new SqlDouble(p.X) : SqlDouble.Null;

        public SqlDouble STY => geometry is NetTopologySuite.Geometries.Point p ? new SqlDouble(p.Y) : SqlDouble.Null;

        public static SqlGeometry Null => new SqlGeometry();

        public static SqlGeometry STGeomFromText(SqlChars geometryTaggedText, int srid) =>
            new SqlGeometry(new WKTReader().Read(new string(geometryTaggedText.Value)), srid);

        public static SqlGeometry STGeomFromWKB(SqlBytes wkbGeometry, int srid) =>
            new SqlGeometry(new WKBReader().Read(wkbGeometry.Value), srid);

        public SqlDouble STArea() => IsNull ? SqlDouble.Null : new SqlDouble(geometry.Area);

        public SqlBoolean STIsValid() => IsNull ? SqlBoolean.Null : new SqlBoolean(geometry.IsValid);

        public SqlBoolean STIsEmpty() => IsNull ? SqlBoolean.Null : new SqlBoolean(geometry.IsEmpty);

        /// <summary>Polygons count as closed, points do not, lines when their ends meet; a collection when all its parts are.</summary>
        public SqlBoolean STIsClosed() => IsNull ? SqlBoolean.Null : new SqlBoolean(!geometry.IsEmpty && IsClosed(geometry));

        /// <summary>
        /// SQL Server gives null here and in STIntersection when the two SRIDs differ; this stub
        /// never compares them, and STIntersection keeps this instance's SRID.
        /// </summary>
        public SqlBoolean STContains(SqlGeometry other) =>
            IsNull || other.IsNull ? SqlBoolean.Null : new SqlBoolean(geometry.Contains(other.geometry));

        public SqlGeometry STIntersection(SqlGeometry other) =>
            IsNull || other.IsNull ? Null : new SqlGeometry(geometry.Intersection(other.geometry), STSrid.Value);

        public SqlInt32 STNumGeometries() => IsNull ? SqlInt32.Null : new SqlInt32(geometry.IsEmpty ? 0 : geometry.NumGeometries);

        /// <summary>The n-th part, counted from 1.</summary>
        public SqlGeometry STGeometryN(int n) =>
            IsNull || n < 1 || n > geometry.NumGeometries ? Null : new SqlGeometry(geometry.GetGeometryN(n - 1), STSrid.Value);

        public SqlInt32 STNumPoints() => IsNull ? SqlInt32.Null : new SqlInt32(geometry.NumPoints);

        /// <summary>The n-th point, counted from 1, in the order the rings list them.</summary>
        public SqlGeometry STPointN(int n)
        {
            if (IsNull || n < 1 || n > geometry.NumPoints)
                return Null;
            var c = geometry.Coordinates[n - 1];
            return new SqlGeometry(Factory.CreatePoint(new Coordinate(c.X, c.Y)), STSrid.Value);
        }

        public SqlChars STAsText() => IsNull ? SqlChars.Null : new SqlChars(new SqlString(new WKTWriter().Write(geometry)));

        /// <summary>Repairs an invalid geometry (a self-crossing ring becomes several polygons).</summary>
        public SqlGeometry MakeValid() => IsNull || geometry.IsValid ? this : new SqlGeometry(GeometryFixer.Fix(geometry), STSrid.Value);

        public override string ToString() => IsNull ? "Null" : new WKTWriter().Write(geometry);

        private static bool IsClosed(Geometry g)
        {
            switch (g)
            {
                case NetTopologySuite.Geometries.Polygon _:
                case MultiPolygon _:
                    return true;
                case LineString line:
                    return line.IsClosed;
                case GeometryCollection collection:
                    return collection.Geometries.All(IsClosed);
                default:
                    return false;
            }
        }
    }

    /// <summary>Builds a SqlGeometry figure by figure.</summary>
    public sealed class SqlGeometryBuilder
    {
        private readonly Stack<(OpenGisGeometryType Type, List<Geometry> Parts, List<Coordinate[]> Figures)> open =
            new Stack<(OpenGisGeometryType, List<Geometry>, List<Coordinate[]>)>();
        private List<Coordinate> figure;
        private int srid;

        public SqlGeometry ConstructedGeometry { get; private set; }

        /// <summary>
        /// SQL Server's builder requires SetSrid before BeginGeometry and rejects calls out of
        /// sequence; this stub checks neither and reads srid only at the outermost EndGeometry.
        /// </summary>
        public void SetSrid(int srid) => this.srid = srid;

        public void BeginGeometry(OpenGisGeometryType type) => open.Push((type, new List<Geometry>(), new List<Coordinate[]>()));

        public void BeginFigure(double x, double y) => figure = new List<Coordinate> { new Coordinate(x, y) };

        public void AddLine(double x, double y) => figure.Add(new Coordinate(x, y));

        public void EndFigure()
        {
            open.Peek().Figures.Add(figure.ToArray());
            figure = null;
        }

        public void EndGeometry()
        {
            var (type, parts, figures) = open.Pop();
            var f = SqlGeometry.Factory;
            Geometry g;
            switch (type)
            {
                case OpenGisGeometryType.Point:
                    g = figures.Count == 0 ? f.CreatePoint() : f.CreatePoint(figures[0][0]);
                    break;
                case OpenGisGeometryType.LineString:
                    g = figures.Count == 0 ? f.CreateLineString() : f.CreateLineString(figures[0]);
                    break;
                case OpenGisGeometryType.Polygon:
                    g = figures.Count == 0
                        ? f.CreatePolygon()
                        : f.CreatePolygon(f.CreateLinearRing(figures[0]), figures.Skip(1).Select(h => f.CreateLinearRing(h)).ToArray());
                    break;
                case OpenGisGeometryType.MultiPoint:
                    g = f.CreateMultiPoint(parts.Cast<NetTopologySuite.Geometries.Point>().ToArray());
                    break;
                case OpenGisGeometryType.MultiLineString:
                    g = f.CreateMultiLineString(parts.Cast<LineString>().ToArray());
                    break;
                case OpenGisGeometryType.MultiPolygon:
                    g = f.CreateMultiPolygon(parts.Cast<NetTopologySuite.Geometries.Polygon>().ToArray());
                    break;
                default:
                    g = f.CreateGeometryCollection(parts.ToArray());
                    break;
            }

            if (open.Count > 0)
                open.Peek().Parts.Add(g);
            else
                ConstructedGeometry = new SqlGeometry(g, srid);
        }
    }
}
