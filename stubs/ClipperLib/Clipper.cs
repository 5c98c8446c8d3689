// Replacement for the ClipperLib (Clipper 1) members the project calls; the clipping and offsetting are done by Clipper2.
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace ClipperLib
{
    public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor }

    public enum PolyType { ptSubject, ptClip }

    public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative }

    public enum JoinType { jtSquare, jtRound, jtMiter }

    public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound }

    /// <summary>An integer point.</summary>
    public struct IntPoint
    {
        public long X;
        public long Y;

        public IntPoint(long x, long y) { X = x; Y = y; }
        public IntPoint(double x, double y) { X = (long)x; Y = (long)y; }

        public static bool operator ==(IntPoint a, IntPoint b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(IntPoint a, IntPoint b) => !(a == b);
        public override bool Equals(object obj) => obj is IntPoint p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);
        public override string ToString() => $"{X},{Y}";
    }

    internal static class Convert
    {
        internal static Path64 ToPath(IEnumerable<IntPoint> path) => new Path64(path.Select(p => new Point64(p.X, p.Y)));

        internal static List<List<IntPoint>> ToLists(Paths64 paths) =>
            paths.Select(p => p.Select(q => new IntPoint(q.X, q.Y)).ToList()).ToList();

        internal static FillRule ToFillRule(PolyFillType fillType)
        {
            switch (fillType)
            {
                case PolyFillType.pftNonZero: return FillRule.NonZero;
                case PolyFillType.pftPositive: return FillRule.Positive;
                case PolyFillType.pftNegative: return FillRule.Negative;
                default: return FillRule.EvenOdd;
            }
        }
    }

    /// <summary>Boolean operations on integer polygons.</summary>
    public class Clipper
    {
        private readonly Paths64 subjects = new Paths64();
        private readonly Paths64 openSubjects = new Paths64();
        private readonly Paths64 clips = new Paths64();

        /// <summary>Keeps collinear vertices in the result.</summary>
        public bool PreserveCollinear { get; set; }

        /// <summary>Clipper2 already returns simple polygons; kept for the callers that set it.</summary>
        public bool StrictlySimple { get; set; }

        /// <summary>
        /// An open path of type ptClip is stored here as a closed clip, whereas Clipper 1 throws
        /// because open paths must be subjects.
        /// </summary>
        public bool AddPath(List<IntPoint> path, PolyType polyType, bool closed)
        {
            if (path == null || path.Count < (closed ? 3 : 2)) return false;
            var p = Convert.ToPath(path);
            if (polyType == PolyType.ptClip) clips.Add(p);
            else if (closed) subjects.Add(p);
            else openSubjects.Add(p);
            return true;
        }

        public bool AddPaths(List<List<IntPoint>> paths, PolyType polyType, bool closed)
        {
            var added = false;
            foreach (var path in paths)
                added |= AddPath(path, polyType, closed);
            return added;
        }

        public void Clear()
        {
            subjects.Clear();
            openSubjects.Clear();
            clips.Clear();
        }

        /// <summary>
        /// clipFillType is never used: the one Clipper2 fill rule comes from subjFillType and
        /// covers the clip paths too, while Clipper 1 fills each group by its own rule. Results
        /// from open subjects are dropped, where Clipper 1 throws unless a PolyTree is passed.
        /// </summary>
        public bool Execute(ClipType clipType, List<List<IntPoint>> solution,
            PolyFillType subjFillType = PolyFillType.pftEvenOdd, PolyFillType clipFillType = PolyFillType.pftEvenOdd)
        {
            var clipper = new Clipper64 { PreserveCollinear = PreserveCollinear };
            clipper.AddSubject(subjects);
            if (openSubjects.Count > 0) clipper.AddOpenSubject(openSubjects);
            clipper.AddClip(clips);
            var closed = new Paths64();
            var open = new Paths64();
            var ok = clipper.Execute(ToClipType(clipType), Convert.ToFillRule(subjFillType), closed, open);
            solution.Clear();
            if (ok) solution.AddRange(Convert.ToLists(closed));
            return ok;
        }

        private static Clipper2Lib.ClipType ToClipType(ClipType clipType)
        {
            switch (clipType)
            {
                case ClipType.ctIntersection: return Clipper2Lib.ClipType.Intersection;
                case ClipType.ctUnion: return Clipper2Lib.ClipType.Union;
                case ClipType.ctDifference: return Clipper2Lib.ClipType.Difference;
                default: return Clipper2Lib.ClipType.Xor;
            }
        }
    }

    /// <summary>Offsets (inflates or shrinks) integer polygons.</summary>
    public class ClipperOffset
    {
        private readonly Clipper2Lib.ClipperOffset offset;

        public ClipperOffset(double miterLimit = 2.0, double arcTolerance = 0.25)
        {
            offset = new Clipper2Lib.ClipperOffset(miterLimit, arcTolerance);
        }

        public void AddPath(List<IntPoint> path, JoinType joinType, EndType endType) =>
            offset.AddPath(Convert.ToPath(path), ToJoinType(joinType), ToEndType(endType));

        public void AddPaths(List<List<IntPoint>> paths, JoinType joinType, EndType endType)
        {
            foreach (var path in paths)
                AddPath(path, joinType, endType);
        }

        public void Execute(ref List<List<IntPoint>> solution, double delta)
        {
            var result = new Paths64();
            offset.Execute(delta, result);
            solution = Convert.ToLists(result);
        }

        private static Clipper2Lib.JoinType ToJoinType(JoinType joinType)
        {
            switch (joinType)
            {
                case JoinType.jtSquare: return Clipper2Lib.JoinType.Square;
                case JoinType.jtRound: return Clipper2Lib.JoinType.Round;
                default: return Clipper2Lib.JoinType.Miter;
            }
        }

        private static Clipper2Lib.EndType ToEndType(EndType endType)
        {
            switch (endType)
            {
                case EndType.etClosedPolygon: return Clipper2Lib.EndType.Polygon;
                case EndType.etClosedLine: return Clipper2Lib.EndType.Joined;
                case EndType.etOpenButt: return Clipper2Lib.EndType.Butt;
                case EndType.etOpenSquare: return Clipper2Lib.EndType.Square;
                default: return Clipper2Lib.EndType.Round;
            }
        }
    }
}
