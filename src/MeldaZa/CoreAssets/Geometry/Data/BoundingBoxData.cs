using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.Geometry.Data
{
    /// <summary>
    /// An axis-aligned box given by its bounds.
    /// </summary>
    public class BoundingBoxDataLight
    {
        public BoundingBoxDataLight(double minX, double maxX, double minY, double maxY)
        {
            MinX = minX;
            MaxX = maxX;
            MinY = minY;
            MaxY = maxY;
        }

        public double MinX { get; protected set; }

        public double MaxX { get; protected set; }

        public double MinY { get; protected set; }

        public double MaxY { get; protected set; }

        public double Width => MaxX - MinX;

        public double Height => MaxY - MinY;

        public Point CalculateCenter() => new Point((MinX + MaxX) / 2, (MinY + MaxY) / 2);

        /// <summary>
        /// Whether the point is inside the box or on its border.
        /// </summary>
        public bool IsInside(Point point) => IsInside(point.X, point.Y);

        public bool IsInside(double x, double y) => x >= MinX && x <= MaxX && y >= MinY && y <= MaxY;

        /// <summary>
        /// Whether the boxes share any point, borders included.
        /// </summary>
        public bool Overlaps(BoundingBoxDataLight other) =>
            MinX <= other.MaxX && other.MinX <= MaxX && MinY <= other.MaxY && other.MinY <= MaxY;
    }

    /// <summary>
    /// An axis-aligned box around points.
    /// </summary>
    public class BoundingBoxData : BoundingBoxDataLight
    {
        public BoundingBoxData() : base(0, 0, 0, 0)
        {
        }

        public BoundingBoxData(double minX, double maxX, double minY, double maxY) : base(minX, maxX, minY, maxY)
        {
        }

        public BoundingBoxData(Point minPoint, Point maxPoint)
            : base(System.Math.Min(minPoint.X, maxPoint.X), System.Math.Max(minPoint.X, maxPoint.X),
                System.Math.Min(minPoint.Y, maxPoint.Y), System.Math.Max(minPoint.Y, maxPoint.Y))
        {
        }

        public BoundingBoxData(BoundingBoxDataLight box) : base(box.MinX, box.MaxX, box.MinY, box.MaxY)
        {
        }

        /// <summary>
        /// The box around the points; an empty list gives an empty box at the origin.
        /// </summary>
        public BoundingBoxData(IEnumerable<Point> points) : base(0, 0, 0, 0)
        {
            var list = points as IList<Point> ?? points.ToList();
            if (list.Count == 0)
                return;
            MinX = list.Min(p => p.X);
            MaxX = list.Max(p => p.X);
            MinY = list.Min(p => p.Y);
            MaxY = list.Max(p => p.Y);
        }

        public Point TopLeft => new Point(MinX, MaxY);

        public Point TopRight => new Point(MaxX, MaxY);

        public Point BottomLeft => new Point(MinX, MinY);

        public Point BottomRight => new Point(MaxX, MinY);

        public SegmentData BottomEdge => new SegmentData(BottomLeft, BottomRight);

        public SegmentData RightEdge => new SegmentData(BottomRight, TopRight);

        public SegmentData TopEdge => new SegmentData(TopRight, TopLeft);

        /// <summary>
        /// Gets the four sides, counterclockwise from the bottom one.
        /// </summary>
        public IEnumerable<SegmentData> Segments
        {
            get
            {
                var corners = new[] { BottomLeft, BottomRight, TopRight, TopLeft };
                return Enumerable.Range(0, 4).Select(i => new SegmentData(corners[i], corners[(i + 1) % 4]));
            }
        }

        /// <summary>
        /// Whether the boxes share any point, borders included.
        /// </summary>
        public bool HasIntersection(BoundingBoxDataLight other) => Overlaps(other);

        public bool IntersectsWith(BoundingBoxDataLight other) => Overlaps(other);

        /// <summary>The box around this box and the other.</summary>
        public BoundingBoxData Union(BoundingBoxData other) =>
            new BoundingBoxData(System.Math.Min(MinX, other.MinX), System.Math.Max(MaxX, other.MaxX), System.Math.Min(MinY, other.MinY), System.Math.Max(MaxY, other.MaxY));

        public BoundingBoxData Clone() => new BoundingBoxData(MinX, MaxX, MinY, MaxY);

        /// <summary>Whether the other box lies wholly inside this one, borders included.</summary>
        public bool Contains(BoundingBoxDataLight other) =>
            other.MinX >= MinX && other.MaxX <= MaxX && other.MinY >= MinY && other.MaxY <= MaxY;

        /// <summary>The four corners.</summary>
        public IEnumerable<Point> Points => new[] { BottomLeft, BottomRight, TopRight, TopLeft };

        /// <summary>Moves the sides outwards by the given amounts.</summary>
        public void Expand(double left, double right, double bottom, double top)
        {
            MinX -= left;
            MaxX += right;
            MinY -= bottom;
            MaxY += top;
        }

        /// <summary>Grows the box in Y to include <paramref name="y"/>.</summary>
        public void IncludeY(double y)
        {
            MinY = System.Math.Min(MinY, y);
            MaxY = System.Math.Max(MaxY, y);
        }

        /// <summary>Grows the box in X to include <paramref name="x"/>.</summary>
        public void IncludeX(double x)
        {
            MinX = System.Math.Min(MinX, x);
            MaxX = System.Math.Max(MaxX, x);
        }

        /// <summary>
        /// Grows the box by the given margins.
        /// </summary>
        public void ExtendBy(double left, double top, double right, double bottom)
        {
            MinX -= left;
            MaxY += top;
            MaxX += right;
            MinY -= bottom;
        }

        public override bool Equals(object obj) =>
            obj is BoundingBoxData other && other.MinX == MinX && other.MaxX == MaxX && other.MinY == MinY && other.MaxY == MaxY;

        public override int GetHashCode() => MinX.GetHashCode() ^ (MaxX.GetHashCode() * 397) ^ (MinY.GetHashCode() * 17) ^ (MaxY.GetHashCode() * 31);

        public Rect Rect => new Rect(new Point(MinX, MinY), new Point(MaxX, MaxY));
    }
}
