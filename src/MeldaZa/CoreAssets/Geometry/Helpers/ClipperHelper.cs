/*
 * Detects and trims overlap between polygon paths in Clipper integer coordinates. The public
 * IntersectsPaths overloads fan out from sets of added paths and result paths down to single
 * paths. At that level Clipper intersects an old path with an added path, and every polygon is
 * split into closed-ring edges. Result-path vertices that lie on intersection edges are then
 * removed unless they form a real corner with a neighbouring edge. The result paths are changed in
 * place, and each overload reports whether it tried any removal; SignedArea2 supplies the
 * collinearity and turn test used here and by ClipperLine.
 */
using ClipperLib;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    internal static class ClipperHelper
    {
        #region >>>> CUSTOM

        #region >> ClipperLib

        /// <summary>
        /// Returns twice the signed area of triangle p1, p2, p3, which is the cross product of (p2
        /// - p1) and (p3 - p1); zero means the three points are collinear. Example: (0,0), (2,0),
        /// (0,2) gives 4 - 0 = 4, and swapping the last two points gives -4.
        /// </summary>
        public static long SignedArea2(IntPoint p1, IntPoint p2, IntPoint p3)
        {
            var x3 = p1.X;
            var y3 = p1.Y;
            var x2 = p2.X;
            var y2 = p2.Y;
            var x1 = p3.X;
            var y1 = p3.Y;
            long cross = x3 * y2 + y3 * x1 + x2 * y1;
            long cross1 = y3 * x2 + x3 * y1 + y2 * x1;
            return cross - cross1;
        }

        #endregion << ClipperLib >>

        #region >> ADDED

        /// <summary>
        /// Applies every added path in turn and does not stop at the first hit, because each call
        /// may remove vertices from the result paths; returns true if any call did. An empty
        /// resultPaths list returns false without processing anything.
        /// </summary>
        public static bool IntersectsPaths(List<List<IntPoint>> oldPaths, List<List<IntPoint>> resultPaths, List<List<IntPoint>> addedPaths)
        {
            ValidationHelper.IsNotNull(oldPaths, nameof(oldPaths), Component.Geometry, "{CD54E2DF-06C6-4D58-A6B9-C422EA716091}");
            ValidationHelper.IsNotNull(resultPaths, nameof(resultPaths), Component.Geometry, "{29885571-28F9-4166-8F62-BE33A28CADA8}");
            ValidationHelper.IsNotNull(addedPaths, nameof(addedPaths), Component.Geometry, "{DD7747B6-F1D4-4CCA-9723-5A3F385E34A8}");

            if (!resultPaths.Any()) return false;

            var result = false;
            foreach (var addedPath in addedPaths)
            {
                if(IntersectsPaths(oldPaths, resultPaths, addedPath))
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Pairs each non-empty result path with each old path against one added path, so every
        /// pairing gets its removals; the flag is true when any pairing reported one.
        /// </summary>
        public static bool IntersectsPaths(List<List<IntPoint>> oldPaths, List<List<IntPoint>> resultPaths, List<IntPoint> addedPath)
        {
            ValidationHelper.IsNotNull(oldPaths, nameof(oldPaths), Component.Geometry, "{018252DC-183B-481E-9FE1-AEF2E1B040C7}");
            ValidationHelper.IsNotNull(resultPaths, nameof(resultPaths), Component.Geometry, "{A9567AFB-15DE-4260-AAB5-CAF34C333146}");
            ValidationHelper.IsNotNull(addedPath, nameof(addedPath), Component.Geometry, "{BC9EB551-A36A-4738-800C-06661ECCC907}");

            if (!resultPaths.Any()) return false;

            var result = false;

            foreach (var resultPath in resultPaths)
            {
                if (resultPath.Any())
                {
                    foreach (var oldPath in oldPaths.ToList())
                    {
                        if (IntersectsPaths(oldPath, resultPath, addedPath))
                        {
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Works on one triple: the overlap of oldPath and addedPath is found first, and if there
        /// is none, resultPath is left unchanged and false is returned.
        /// </summary>
        public static bool IntersectsPaths(List<IntPoint> oldPath, List<IntPoint> resultPath, List<IntPoint> addedPath)
        {
            ValidationHelper.IsNotNull(oldPath, nameof(oldPath), Component.Geometry, "{B857867A-0362-45FA-9656-2C30AEB457A1}");
            ValidationHelper.IsNotNull(resultPath, nameof(resultPath), Component.Geometry, "{609462FB-A81B-4EDD-B82B-8F267822435F}");
            ValidationHelper.IsNotNull(addedPath, nameof(addedPath), Component.Geometry, "{5CB96D06-BE7B-419C-BF9A-995182FD82C3}");

            if (!resultPath.Any()) return false;

            var newPaths = GetUnusedIntPaths(oldPath, addedPath);
            if (!newPaths.Any()) return false;

            // The edges of resultPath are built once before the loop, so vertices removed below do
            // not change which edges are visited.
            var newUnusedLines = newPaths.Select(q => MyCreateLines(q).ToList()).ToList();
            var resultPointLines = MyCreateLines(resultPath);            

            var result = false;

            // Each result edge is checked together with its neighbours; because the path is
            // closed, the first edge's previous edge is the last one and the last edge's next edge
            // is the first.
            for (int i = 0; i < resultPointLines.Count; i++)
            {
                var resultPointLine = resultPointLines.ElementAt(i);
                var prev = GetPrevLine(resultPointLines, i);
                var next = GetNextLine(resultPointLines, i);

                if (AddPointPartToPath(resultPath, newUnusedLines, resultPointLine, prev, next)) 
                    result = true;
            }

            return result;
        }

        /// <summary>
        /// For every intersection edge lying wholly on this result edge, removes each of its
        /// endpoints from resultPath unless that endpoint is a turning corner with prev or next.
        /// List.Remove drops only the first equal point and does nothing if none is left, but the
        /// flag is set either way.
        /// </summary>
        private static bool AddPointPartToPath(List<IntPoint> resultPath, List<List<ClipperLine>> newUnusedLines, ClipperLine resultPointLine, ClipperLine? prev, ClipperLine? next)
        {
            var result = false;
            foreach(var outLine in newUnusedLines)
            {                
                foreach (var l in outLine)
                {                    
                    if (resultPointLine.Contains(l, false))
                    {
                        if (!IntersectLinesOne(resultPointLine, prev, next, l.PointA))
                        {
                            resultPath.Remove(l.PointA);
                            result = true;
                        }
                        if (!IntersectLinesOne(resultPointLine, prev, next, l.PointB))
                        {
                            resultPath.Remove(l.PointB);
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Wraps to the last edge for index 0; the only caller passes an index inside a non-empty
        /// list, so a value is always returned.
        /// </summary>
        private static ClipperLine? GetPrevLine(List<ClipperLine> resultPointLines, int index)
        {
            if(index > 0)
            {
                return resultPointLines.ElementAt(index - 1);
            }
            else
            {
                return resultPointLines[resultPointLines.Count - 1];
            }
        }

        private static ClipperLine? GetNextLine(List<ClipperLine> resultPointLines, int index)
        {
            if (index + 1 < resultPointLines.Count)
            {
                return resultPointLines.ElementAt(index + 1);
            }
            else
            {
                return resultPointLines[0];
            }
        }

        /// <summary>
        /// Intersects the two closed polygons with Clipper, which can yield several output
        /// polygons; collinear output vertices are dropped and the output is made strictly simple.
        /// </summary>
        private static List<List<IntPoint>> GetUnusedIntPaths(List<IntPoint> oldPath, List<IntPoint> addedPath)
        {
            var clipper = new Clipper();
            clipper.PreserveCollinear = false;
            clipper.StrictlySimple = true;
            clipper.AddPath(oldPath, PolyType.ptSubject, true);
            clipper.AddPath(addedPath, PolyType.ptClip, true);
            List<List<IntPoint>> sol = new List<List<IntPoint>>();

            clipper.Execute(ClipType.ctIntersection, sol);

            return sol;                        
        }

        /// <summary>
        /// True when point is the vertex shared with prev or with next and the two edges turn
        /// there, marking a real corner that must be kept.
        /// </summary>
        private static bool IntersectLinesOne(ClipperLine? resultPointLine, ClipperLine? prev, ClipperLine? next, IntPoint point)
        {
            if(!resultPointLine.HasValue) return false;
            if(prev.HasValue && IntersectLines(resultPointLine.Value, prev.Value, point)) return true;
            if(next.HasValue && IntersectLines(resultPointLine.Value, next.Value, point)) return true;
            return false;
        }

        /// <summary>
        /// Example: path1 (0,0)-(5,0), path2 (5,0)-(5,3), point (5,0): the shared end is (5,0), the
        /// other ends are (0,0) and (5,3), SignedArea2 gives -15, so the result is true; with path2
        /// (5,0)-(9,0) the area is 0 and the result is false.
        /// </summary>
        private static bool IntersectLines(ClipperLine path1, ClipperLine path2, IntPoint point)
        {
            var intersect = path1.SharedEndpoint(path2);
            if (!intersect.HasValue) return false;
            // A shared endpoint other than the point being tested says nothing about that point.
            if (point != intersect) return false;

            var intersectPath1 = path1.OtherEndpoint(intersect);
            var intersectPath2 = path2.OtherEndpoint(intersect);

            var cross = SignedArea2(intersectPath1.Value, intersectPath2.Value, intersect.Value);

            if (cross != 0) return true;
            return false;
        }

        /// <summary>
        /// Turns a point list into the edges of a closed ring: n points give n edges, the last
        /// joining back to the first. Example: (0,0), (4,0), (4,4) gives (0,0)-(4,0), (4,0)-(4,4),
        /// (4,4)-(0,0); an empty list gives no edges and a single point gives one zero-length edge.
        /// </summary>
        private static List<ClipperLine> MyCreateLines(List<IntPoint> path)
        {
            var result = new List<ClipperLine>();

            for (int i = 0; i < path.Count; i++)
            {
                var pointA = path.ElementAtOrDefault(i);

                IntPoint pointB;
                if (i + 1 == path.Count)
                {
                    pointB = path.ElementAtOrDefault(0);
                }
                else
                {
                    pointB = path.ElementAtOrDefault(1 + i);
                }

                result.Add(new ClipperLine() { PointA = pointA, PointB = pointB });                
            }

            return result;
        }

        #endregion << ADDED >>

        #endregion << CUSTOM >>
    }
}
