// Stand-in for devDept.Eyeshot.Entities: scene entities that hold their geometry and display settings and
// transform their own vertices; drawing hands straight on to the renderer stand-in, which paints nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Eyeshot.Entities
{
    public enum regenType { DoNotRegen, RegenAndCompile, CompileOnly, RegenAlways }

    public enum colorMethodType { byLayer, byEntity, byParent }

    public class RegenParams
    {
        public RegenParams(double chordalError = 0.01) => ChordalError = chordalError;
        public double ChordalError { get; }
    }

    [Serializable]
    public abstract class Entity : ICloneable, IDisposable
    {
        protected Entity() { }

        protected Entity(Entity another)
        {
            CopyFrom(another);
            Vertices = another.Vertices?.Select(p => (Point3D)p.Clone()).ToArray();
        }

        /// <summary>
        /// No field is read back from the serialization info, so a deserialized entity keeps its
        /// default values, unlike Eyeshot, whose serialization constructor restores the entity's
        /// state.
        /// </summary>
        protected Entity(SerializationInfo info, StreamingContext context) { }

        public Point3D[] Vertices { get; set; } = new Point3D[0];
        public Color Color { get; set; } = Color.Black;
        public colorMethodType ColorMethod { get; set; } = colorMethodType.byLayer;
        public string LayerName { get; set; }
        public object EntityData { get; set; }
        public bool Visible { get; set; } = true;
        public bool Selected { get; set; }
        public bool Selectable { get; set; } = true;
        public float LineWeight { get; set; } = 1;
        public colorMethodType LineWeightMethod { get; set; } = colorMethodType.byLayer;
        public string LineTypeName { get; set; }
        public colorMethodType LineTypeMethod { get; set; } = colorMethodType.byLayer;
        public string MaterialName { get; set; }
        public regenType RegenMode { get; set; } = regenType.RegenAndCompile;
        public int GroupIndex { get; set; } = -1;

        public Point3D BoxMin => Vertices == null || Vertices.Length == 0
            ? null
            : new Point3D(Vertices.Min(p => p.X), Vertices.Min(p => p.Y), Vertices.Min(p => p.Z));

        public Point3D BoxMax => Vertices == null || Vertices.Length == 0
            ? null
            : new Point3D(Vertices.Max(p => p.X), Vertices.Max(p => p.Y), Vertices.Max(p => p.Z));

        /// <summary>
        /// Only the flag is cleared here: no drawing data is built and the chordal error is
        /// ignored, whereas Eyeshot's regen tessellates the entity for display.
        /// </summary>
        public virtual void Regen(RegenParams data) => RegenMode = regenType.DoNotRegen;

        /// <summary>
        /// Does nothing in this stub, where Eyeshot compiles the entity's graphics data.
        /// </summary>
        public virtual void Compile(object data) { }

        /// <summary>Moves every vertex through the mapping.</summary>
        protected void MapVertices(Func<Point3D, Point3D> map)
        {
            if (Vertices == null)
                return;
            for (var i = 0; i < Vertices.Length; i++)
                Vertices[i] = map(Vertices[i]);
        }

        public void Translate(double dx, double dy, double dz = 0) => MapVertices(p => new Point3D(p.X + dx, p.Y + dy, p.Z + dz));

        public void Translate(Vector3D delta) => Translate(delta.X, delta.Y, delta.Z);

        /// <summary>Rotation by an angle in radians about an axis through the origin.</summary>
        public void Rotate(double angleInRadians, Vector3D axis) => Rotate(angleInRadians, axis, new Point3D());

        /// <summary>Rotation by an angle in radians about an axis through the center (Rodrigues' formula).</summary>
        public void Rotate(double angleInRadians, Vector3D axis, Point3D center)
        {
            var length = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);
            double kx = axis.X / length, ky = axis.Y / length, kz = axis.Z / length;
            double cos = Math.Cos(angleInRadians), sin = Math.Sin(angleInRadians);
            MapVertices(p =>
            {
                double x = p.X - center.X, y = p.Y - center.Y, z = p.Z - center.Z;
                var dot = kx * x + ky * y + kz * z;
                return new Point3D(
                    center.X + x * cos + (ky * z - kz * y) * sin + kx * dot * (1 - cos),
                    center.Y + y * cos + (kz * x - kx * z) * sin + ky * dot * (1 - cos),
                    center.Z + z * cos + (kx * y - ky * x) * sin + kz * dot * (1 - cos));
            });
        }

        public void Scale(double factor) => Scale(new Point3D(), factor, factor, factor);

        public void Scale(Point3D center, double sx, double sy, double sz) =>
            MapVertices(p => new Point3D(center.X + (p.X - center.X) * sx, center.Y + (p.Y - center.Y) * sy, center.Z + (p.Z - center.Z) * sz));

        /// <summary>Draws the entity by handing the parameters to the draw call.</summary>
        protected virtual void Draw<T>(T myParams, drawCallback<T> drawCall) => drawCall?.Invoke(myParams);

        /// <summary>Copies the display settings of another entity.</summary>
        public void CopyFrom(Entity another)
        {
            Color = another.Color;
            ColorMethod = another.ColorMethod;
            LayerName = another.LayerName;
            EntityData = another.EntityData;
            Visible = another.Visible;
            LineWeight = another.LineWeight;
            LineWeightMethod = another.LineWeightMethod;
            LineTypeName = another.LineTypeName;
            LineTypeMethod = another.LineTypeMethod;
            MaterialName = another.MaterialName;
            GroupIndex = another.GroupIndex;
        }

        public virtual object Clone()
        {
            var copy = (Entity)MemberwiseClone();
            copy.Vertices = Vertices?.Select(p => (Point3D)p.Clone()).ToArray();
            return copy;
        }

        public virtual void Dispose() { }
    }

    public class Line : Entity
    {
        public Line(Point3D start, Point3D end) => Vertices = new[] { start, end };

        public Line(double x1, double y1, double x2, double y2) : this(new Point3D(x1, y1), new Point3D(x2, y2)) { }

        protected Line(Line another) : base(another) { }

        public Point3D StartPoint { get => Vertices[0]; set => Vertices[0] = value; }
        public Point3D EndPoint { get => Vertices[1]; set => Vertices[1] = value; }
        public double Length => StartPoint.DistanceTo(EndPoint);
    }

    public class LinearPath : Entity
    {
        public LinearPath(params Point3D[] points) => Vertices = points;

        public LinearPath(IList<Point3D> points) => Vertices = points.ToArray();

        protected LinearPath(LinearPath another) : base(another) { }

        public Point3D StartPoint => Vertices[0];
        public Point3D EndPoint => Vertices[Vertices.Length - 1];

        public double Length
        {
            get
            {
                double length = 0;
                for (var i = 1; i < Vertices.Length; i++)
                    length += Vertices[i - 1].DistanceTo(Vertices[i]);
                return length;
            }
        }
    }

    public class Circle : Entity
    {
        public Circle(Point3D center, double radius) : this(Plane.XY, center, radius) { }

        public Circle(Plane plane, Point3D center, double radius)
        {
            Plane = plane;
            Center = center;
            Radius = radius;
            // The circle is stored as 64 points in the XY plane at the center's Z, whatever the
            // plane argument says; Eyeshot's circle lies in the given plane.
            const int segments = 64;
            Vertices = Enumerable.Range(0, segments)
                .Select(i => new Point3D(center.X + radius * Math.Cos(2 * Math.PI * i / segments), center.Y + radius * Math.Sin(2 * Math.PI * i / segments), center.Z))
                .ToArray();
        }

        protected Circle(Circle another) : base(another)
        {
            Plane = another.Plane;
            Center = another.Center;
            Radius = another.Radius;
        }

        public Plane Plane { get; set; }
        public Point3D Center { get; set; }
        public double Radius { get; set; }
    }

    public class Mesh : Entity
    {
        public enum natureType { Plain, Smooth, RichPlain, RichSmooth, ColorPlain, MulticolorPlain }

        public enum edgeStyleType { None, Free, Sharp, VisibleSharp, FilledOnly }

        public enum normalAveragingType { None, Averaged, AveragedByAngle }

        public Mesh() { }

        public Mesh(IList<Point3D> vertices, IList<IndexTriangle> triangles)
        {
            Vertices = vertices.ToArray();
            Triangles = triangles.ToArray();
        }

        public Mesh(int vertexCount, int triangleCount, natureType nature)
        {
            Vertices = new Point3D[vertexCount];
            Triangles = new IndexTriangle[triangleCount];
            NatureType = nature;
        }

        protected Mesh(Mesh another) : base(another)
        {
            Triangles = another.Triangles?.Select(t => (IndexTriangle)t.Clone()).ToArray();
            NatureType = another.NatureType;
            EdgeStyle = another.EdgeStyle;
        }

        public IndexTriangle[] Triangles { get; set; } = new IndexTriangle[0];
        public natureType NatureType { get; set; }
        public edgeStyleType EdgeStyle { get; set; } = edgeStyleType.Sharp;
        public normalAveragingType NormalAveragingMode { get; set; }
        public shaderType ShaderType { get; set; }
        public bool LightWeight { get; set; }
        public Color EdgesColor { get; set; } = Color.Black;
        public double SmoothingAngle { get; set; }

        /// <summary>Turns a flat mesh into a solid: a copy of it moved by (dx, dy, dz) closes the top and
        /// each outline edge (an edge of only one triangle) gets a side quad.</summary>
        public void ExtrudePlanar(double dx, double dy, double dz)
        {
            var n = Vertices.Length;
            var vertices = Vertices.Concat(Vertices.Select(p => new Point3D(p.X + dx, p.Y + dy, p.Z + dz))).ToArray();
            var triangles = new List<IndexTriangle>();
            var edgeUse = new Dictionary<(int, int), int>();
            foreach (var t in Triangles)
            {
                triangles.Add(new IndexTriangle(t.V1, t.V3, t.V2));
                triangles.Add(new IndexTriangle(t.V1 + n, t.V2 + n, t.V3 + n));
                foreach (var (a, b) in new[] { (t.V1, t.V2), (t.V2, t.V3), (t.V3, t.V1) })
                {
                    var key = a < b ? (a, b) : (b, a);
                    edgeUse[key] = edgeUse.TryGetValue(key, out var count) ? count + 1 : 1;
                }
            }
            foreach (var t in Triangles)
                foreach (var (a, b) in new[] { (t.V1, t.V2), (t.V2, t.V3), (t.V3, t.V1) })
                    if (edgeUse[a < b ? (a, b) : (b, a)] == 1)
                    {
                        triangles.Add(new IndexTriangle(a, b, b + n));
                        triangles.Add(new IndexTriangle(a, b + n, a + n));
                    }
            Vertices = vertices;
            Triangles = triangles.ToArray();
        }

        public void ApplyMaterial(string materialName) => MaterialName = materialName;

        /// <summary>A flat fan-triangulated mesh of a convex outline lying in the plane.</summary>
        public static Mesh CreatePlanar(Plane plane, IList<Point3D> outer, IList<IList<Point3D>> inner, natureType nature)
        {
            // The plane and the inner loops are ignored, so no holes are cut, and the fan from the
            // first point is only correct for convex outlines; Eyeshot triangulates outlines with
            // holes. A closing point equal to the first is dropped, so a square given as five
            // points becomes four vertices and two triangles.
            var vertices = outer.ToList();
            if (vertices.Count > 1 && vertices[0].Equals(vertices[vertices.Count - 1]))
                vertices.RemoveAt(vertices.Count - 1);
            var triangles = new List<IndexTriangle>();
            for (var i = 1; i + 1 < vertices.Count; i++)
                triangles.Add(new IndexTriangle(0, i, i + 1));
            return new Mesh(vertices, triangles) { NatureType = nature };
        }

        public override object Clone()
        {
            var copy = (Mesh)base.Clone();
            copy.Triangles = Triangles?.Select(t => (IndexTriangle)t.Clone()).ToArray();
            return copy;
        }
    }

    /// <summary>A planar area bounded by a closed outline; its fill is the fan triangulation of the outline.</summary>
    public class Region : Entity
    {
        public Region(IList<Point3D> outline) : this(outline, Plane.XY) { }

        public Region(IList<Point3D> outline, Plane plane)
        {
            Plane = plane;
            var mesh = Mesh.CreatePlanar(plane, outline, null, Mesh.natureType.Plain);
            Vertices = mesh.Vertices;
            Triangles = mesh.Triangles;
        }

        protected Region(Region another) : base(another)
        {
            Plane = (Plane)another.Plane.Clone();
            Triangles = another.Triangles?.Select(t => (IndexTriangle)t.Clone()).ToArray();
            EdgeColor = another.EdgeColor;
            LineSize = another.LineSize;
        }

        public Plane Plane { get; set; }
        public IndexTriangle[] Triangles { get; set; }
        public Color EdgeColor { get; set; } = Color.Black;
        public float LineSize { get; set; } = 1;

        /// <summary>
        /// Shoelace formula over the XY projection, ignoring the region's plane. For the square
        /// (0,0),(2,0),(2,2),(0,2) the sum is -8, and its absolute half gives 4.
        /// </summary>
        public double Area
        {
            get
            {
                double area = 0;
                for (int i = 0, j = Vertices.Length - 1; i < Vertices.Length; j = i++)
                    area += (Vertices[j].X + Vertices[i].X) * (Vertices[j].Y - Vertices[i].Y);
                return Math.Abs(area / 2);
            }
        }

        /// <summary>Even-odd test of the point against the outline, in the XY projection.</summary>
        public bool IsPointInside(Point2D point)
        {
            var inside = false;
            for (int i = 0, j = Vertices.Length - 1; i < Vertices.Length; j = i++)
            {
                var a = Vertices[i];
                var b = Vertices[j];
                if (a.Y > point.Y != b.Y > point.Y && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>True when the point lies within tolerance of an outline edge, in the XY projection.</summary>
        public bool IsPointOnContour(Point3D point, double tolerance)
        {
            for (int i = 0, j = Vertices.Length - 1; i < Vertices.Length; j = i++)
            {
                var a = Vertices[j];
                var b = Vertices[i];
                double ex = b.X - a.X, ey = b.Y - a.Y, lengthSquared = ex * ex + ey * ey;
                var t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((point.X - a.X) * ex + (point.Y - a.Y) * ey) / lengthSquared));
                double px = a.X + t * ex - point.X, py = a.Y + t * ey - point.Y;
                if (px * px + py * py <= tolerance * tolerance)
                    return true;
            }
            return false;
        }

        public static Region CreatePolygon(params Point3D[] points) => new Region(points);

        /// <summary>
        /// The fillet radius and the rounded flag are ignored, so every corner is square, unlike
        /// Eyeshot, which rounds the corners when a fillet is asked for.
        /// </summary>
        public static Region CreateRectangle(double x, double y, double width, double height, double filletRadius = 0, bool rounded = false) =>
            new Region(new[] { new Point3D(x, y), new Point3D(x + width, y), new Point3D(x + width, y + height), new Point3D(x, y + height) });

        public override object Clone()
        {
            var copy = (Region)base.Clone();
            copy.Plane = (Plane)Plane.Clone();
            copy.Triangles = Triangles?.Select(t => (IndexTriangle)t.Clone()).ToArray();
            return copy;
        }
    }

    public class PointCloud : Entity
    {
        public enum natureType { Square, Circle, CircleWithoutIllumination }

        public PointCloud(int vertexCount, float pointSize, natureType nature)
        {
            Vertices = new Point3D[vertexCount];
            PointSize = pointSize;
            NatureType = nature;
        }

        public float PointSize { get; set; }
        public natureType NatureType { get; set; }
    }

    public class Text : Entity
    {
        public enum alignmentType { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BaselineLeft, BaselineCenter, BaselineRight, BottomLeft, BottomCenter, BottomRight }

        public Text(Point3D insertionPoint, string textString, double height) : this(Plane.XY, insertionPoint, textString, height, alignmentType.BaselineLeft) { }

        public Text(Point3D insertionPoint, string textString, double height, alignmentType alignment) : this(Plane.XY, insertionPoint, textString, height, alignment) { }

        public Text(Plane plane, Point3D insertionPoint, string textString, double height, alignmentType alignment = alignmentType.BaselineLeft)
        {
            Plane = plane;
            TextString = textString;
            Height = height;
            Alignment = alignment;
            Vertices = new[] { insertionPoint };
        }

        protected Text(Text another) : base(another)
        {
            Plane = another.Plane;
            TextString = another.TextString;
            Height = another.Height;
            Alignment = another.Alignment;
            StyleName = another.StyleName;
        }

        public Plane Plane { get; set; }
        public Point3D InsertionPoint { get => Vertices[0]; set => Vertices[0] = value; }
        public string TextString { get; set; }
        public double Height { get; set; }
        public alignmentType Alignment { get; set; }
        public string StyleName { get; set; }
        public bool Billboard { get; set; }
    }

    /// <summary>A block attribute: a named text whose value each block reference can set.</summary>
    public class Attribute : Text
    {
        public Attribute(Plane plane, Point3D insertionPoint, string tag, string textString, double height)
            : base(plane, insertionPoint, textString, height) => Tag = tag;

        public string Tag { get; set; }
    }

    public class AttributeReference
    {
        public AttributeReference(string value) => Value = value;

        public string Value { get; set; }

        public static implicit operator AttributeReference(string value) => new AttributeReference(value);

        public override string ToString() => Value;
    }

    public class LinearDim : Entity
    {
        public LinearDim(Plane plane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, double textHeight)
        {
            Plane = plane;
            Vertices = new[] { extLine1, extLine2, dimLinePos };
            TextHeight = textHeight;
        }

        protected LinearDim(LinearDim another) : base(another)
        {
            Plane = another.Plane;
            TextHeight = another.TextHeight;
            TextOverride = another.TextOverride;
        }

        public Plane Plane { get; set; }
        public Point3D ExtLine1 { get => Vertices[0]; set => Vertices[0] = value; }
        public Point3D ExtLine2 { get => Vertices[1]; set => Vertices[1] = value; }
        public Point3D DimLinePosition { get => Vertices[2]; set => Vertices[2] = value; }
        public double TextHeight { get; set; }
        public string TextOverride { get; set; }
        public Text.alignmentType Alignment { get; set; } = Text.alignmentType.BottomCenter;
        public elementPositionType TextLocation { get; set; }
        public elementPositionType ArrowsLocation { get; set; }
        public double ArrowheadSize { get; set; }
        public bool ShowExtLine1 { get; set; } = true;
        public bool ShowExtLine2 { get; set; } = true;
        public double ExtLineExt { get; set; }
        public string StyleName { get; set; }
        public double Value => ExtLine1.DistanceTo(ExtLine2);
    }

    /// <summary>An insertion of a named block; its geometry is the block's, placed by its transformation.</summary>
    public class BlockReference : Entity
    {
        public BlockReference(string blockName) : this(new Transformation(), blockName) { }

        public BlockReference(Transformation t, string blockName)
        {
            BlockName = blockName;
            Transformation = t;
            // The only vertex is the origin, whatever the transformation holds, so BoxMin and
            // BoxMax bound that single point and not the block's geometry.
            Vertices = new[] { new Point3D() };
        }

        /// <summary>
        /// The units and the block table are ignored here, so the block is not rescaled from its
        /// own units as Eyeshot does.
        /// </summary>
        public BlockReference(Transformation t, string blockName, linearUnitsType globalUnits, BlockKeyedCollection blocks) : this(t, blockName) { }

        public BlockReference(Point3D insPoint, string blockName, double rotationAngleInRadians)
            : this(insPoint, blockName, 1, 1, 1, rotationAngleInRadians) { }

        public BlockReference(Point3D insPoint, string blockName, double sx, double sy, double sz, double rotationAngleInRadians)
        {
            BlockName = blockName;
            Vertices = new[] { insPoint };
            Scale = new Vector3D(sx, sy, sz);
            Rotation = rotationAngleInRadians;
        }

        public BlockReference(double x, double y, double z, string blockName, double rotationAngleInRadians)
            : this(new Point3D(x, y, z), blockName, rotationAngleInRadians) { }

        public BlockReference(double x, double y, double z, string blockName, linearUnitsType globalUnits, BlockKeyedCollection blocks, double rotationAngleInRadians)
            : this(new Point3D(x, y, z), blockName, rotationAngleInRadians) { }

        public BlockReference(double x, double y, double z, string blockName, double sx, double sy, double sz, double rotationAngleInRadians)
            : this(new Point3D(x, y, z), blockName, sx, sy, sz, rotationAngleInRadians) { }

        protected BlockReference(BlockReference another) : base(another)
        {
            BlockName = another.BlockName;
            Scale = another.Scale;
            Rotation = another.Rotation;
            Transformation = another.Transformation;
            foreach (var pair in another.Attributes)
                Attributes[pair.Key] = new AttributeReference(pair.Value.Value);
        }

        public BlockReference(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public string BlockName { get; set; }
        public Point3D InsertionPoint { get => Vertices[0]; set => Vertices[0] = value; }
        public Vector3D Scale { get; set; } = new Vector3D(1, 1, 1);
        public double Rotation { get; set; }
        public Transformation Transformation { get; set; }
        public Dictionary<string, AttributeReference> Attributes { get; private set; } = new Dictionary<string, AttributeReference>();

        public override object Clone()
        {
            var copy = (BlockReference)base.Clone();
            copy.Attributes = Attributes.ToDictionary(pair => pair.Key, pair => new AttributeReference(pair.Value.Value));
            return copy;
        }
    }
}
