#define CODE_ANALYSIS

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using GeometryUtilities;
    using MeldaZa.CoreAssets.Geometry.Data;
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;

    /// <summary>
    /// Helpers for Clipper-based area operations. Coordinates are scaled to integers through
    /// PointsConverter before clipping, so any offset distance has to be scaled by the same factor.
    /// </summary>
    public static class BooleanOperationsHelper
    {
        /// <summary>
        /// Offsets (expands/contracts) the points.
        /// </summary>
        /// <param name="points">The input points.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="miterLimit">The miter limit.</param>
        /// <returns>
        /// Offsetted points.
        /// </returns>
        /// <exception cref="ArgumentNullException">if <paramref name="points" /> is <see langword="null" />.</exception>
        public static IList<Infrastructure.Data.Point> OffsetPoints(IReadOnlyCollection<Infrastructure.Data.Point> points, double offset, double miterLimit)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Infrastructure.Exceptions.Component.Geometry, "{DD2FA23D-18BD-4D46-8B25-0E42773E62CB}");

            var inputPaths = PointsConverter.FromIntPoints(points);
            // The offset is multiplied by ScaleFactor because the paths are now in scaled integer
            // space. Without this step the outline would grow or shrink by a distance ScaleFactor
            // times too small.
            offset *= PointsConverter.ScaleFactor;
            // The second argument is Clipper's arc tolerance. It only matters for round joins, and
            // these paths are added with miter joins.
            var clipperOffset = new ClipperLib.ClipperOffset(miterLimit, 0.25);
            clipperOffset.AddPath(inputPaths, ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon);
            var output = new List<List<ClipperLib.IntPoint>>();
            clipperOffset.Execute(ref output, offset);
            // Only a single resulting ring is returned. A null result means the offset produced no
            // ring (for example, an inward offset that erased the outline) or split the outline
            // into more than one ring.
            return output?.Count == 1 ? PointsConverter.FromIntPoints(output[0]) : null;
        }

        /// <summary>
        /// Offsets (expands/contracts) the points.
        /// </summary>
        /// <param name="points">The input points.</param>
        /// <param name="offset">The offset.</param>
        /// <returns>
        /// Offsetted points.
        /// </returns>
        public static IList<Infrastructure.Data.Point> OffsetPoints(IReadOnlyCollection<Infrastructure.Data.Point> points, double offset) => OffsetPoints(points, offset, 2.0);

        /// <summary>
        /// Offsets (expands/contracts) the points.
        /// </summary>
        /// <param name="points">The input points.</param>
        /// <param name="offset">The offset.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="points" /> is <see langword="null" />.</exception>
        public static IList<Infrastructure.Data.Point3D> OffsetPoints(IReadOnlyCollection<Infrastructure.Data.Point3D> points, double offset)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Infrastructure.Exceptions.Component.SectionEditor, "{0BD9941C-40BE-49BA-A1E2-F706904C01C5}");

            // Unlike the 2D overload, this one converts with PointsConverter.Convert. The result
            // is therefore built as Point3D.
            var inputPaths = PointsConverter.Convert(points);
            offset *= PointsConverter.ScaleFactor;
            var clipperOffset = new ClipperLib.ClipperOffset(2.0, 0.25);
            clipperOffset.AddPath(inputPaths, ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon);
            var output = new List<List<ClipperLib.IntPoint>>();
            clipperOffset.Execute(ref output, offset);
            // As in the 2D overload, anything other than exactly one output ring gives null.
            return output?.Count == 1 ? PointsConverter.Convert(output[0]) : null;
        }

        /// <summary>
        /// Tries the union the shapes.
        /// </summary>
        /// <param name="shapes">The shapes.</param>
        /// <param name="polygon">The polygon.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="shapes" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="polygon" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException">if <paramref name="shapes" /> contains no shapes.</exception>
        public static bool Union(IList<ShapeData> shapes, PolygonData polygon)
        {
            ValidationHelper.IsNotNull(shapes, nameof(shapes), Infrastructure.Exceptions.Component.Geometry, "{2D17AA64-E3F1-41B1-8CF6-667B4F6D45B3}");
            ValidationHelper.IsNotNull(polygon, nameof(polygon), Infrastructure.Exceptions.Component.Geometry, "{4B578BFC-3142-40D9-B524-66B6E48F6540}");
            // An empty list is rejected with an exception rather than returning false, because
            // there would be no first shape to accumulate into.
            if (!shapes.Any())
            {
                throw new Infrastructure.Exceptions.ArgumentOutOfRangeException(nameof(shapes), "{B47BF0EB-FE2E-4574-B2B3-38DEA3EF0754}", Component.Geometry);
            }

            // The first shape receives the polygon and every later shape, and it is mutated in
            // place. If a step fails partway through, the first shape keeps the merges already
            // made and the method returns false.
            var firstShape = shapes[0];
            if (!Union(firstShape, polygon))
            {
                return false;
            }

            for (var i = 1; i < shapes.Count; i++)
            {
                if (!Union(firstShape, shapes[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Unions the specified polygons.
        /// </summary>
        /// <param name="polygons">The polygons.</param>
        /// <param name="strictlySimple">if set to <see langword="true" /> [strictly simple].</param>
        /// <param name="preserveCollinearPoints">if set to <see langword="true" /> [preserve collinear points].</param>
        public static bool Union(IList<PolygonData> polygons, bool strictlySimple, bool preserveCollinearPoints)
        {
            ValidationHelper.IsNotNull(polygons, nameof(polygons), Infrastructure.Exceptions.Component.Geometry, "{D1D6CCFA-E81A-4D59-8A4D-7E52D730FF08}");
            if (!polygons.Any())
            {
                throw new Infrastructure.Exceptions.ArgumentOutOfRangeException(nameof(polygons), "{386316EC-8030-4304-B26E-17391E10F8ED}", Component.Geometry);
            }

            // The result is accumulated in a separate one-element list seeded with the first
            // polygon. Each later polygon is unioned into it, replacing its contents.
            var firstPolygon = polygons.Take(1).ToList();
            for (int i = 1; i < polygons.Count; i++)
            {
                // The third Union overload replaces the list it is given with the merged result. A
                // failure at any step returns false and leaves the caller's list untouched.
                if (!Union(polygons[i], firstPolygon, strictlySimple, preserveCollinearPoints))
                {
                    return false;
                }
            }

            // The caller's list is overwritten only after every union has succeeded.
            polygons.Clear();
            foreach (var item in firstPolygon)
            {
                polygons.Add(item);
            }

            return true;
        }

        /// <summary>
        /// Makes union operation on the two shapes.
        /// </summary>
        /// <param name="firstPolygon">The first shape.</param>
        /// <param name="secondPolygons">The second polygons.</param>
        /// <param name="strictlySimple">if set to <see langword="true" /> [strictly simple].</param>
        /// <param name="preserveCollinearPoints">if set to <see langword="true" /> [preserve collinear points].</param>
        /// <returns>
        /// <see langword="true" /> if polygons were united successfully; <see langword="false" /> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">if <paramref name="firstPolygon" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="secondPolygons" /> is <see langword="null" />.</exception>
        public static bool Union(PolygonData firstPolygon, IList<PolygonData> secondPolygons, bool strictlySimple = true, bool preserveCollinearPoints = true)
        {
            ValidationHelper.IsNotNull(firstPolygon, "polygon", Infrastructure.Exceptions.Component.Geometry, "{A91F8344-E117-4CF5-87B8-F710049AED39}");
            ValidationHelper.IsNotNull(secondPolygons, "otherPolygons", Infrastructure.Exceptions.Component.Geometry, "{254D58FE-02BD-4E78-914A-69478A74C45A}");

            var clipper = GetClipper();
            clipper.StrictlySimple = strictlySimple;
            clipper.PreserveCollinear = preserveCollinearPoints;

            var parentPolygons = ShapeToClipperPolygonsConverter.Convert(firstPolygon);
            var childPolygons = ShapeToClipperPolygonsConverter.Convert(secondPolygons);
            clipper.AddPath(parentPolygons, ClipperLib.PolyType.ptSubject, true);
            clipper.AddPaths(childPolygons, ClipperLib.PolyType.ptClip, true);
            var combinedPolygons = new List<List<ClipperLib.IntPoint>>();
            // Clipper's result is passed through UnionPaths so that overlapping and touching rings
            // are normalised under even-odd fill with the same simplicity and collinear settings.
            if (clipper.Execute(ClipperLib.ClipType.ctUnion, combinedPolygons))
            {
                combinedPolygons = UnionPaths(combinedPolygons, preserveCollinear: preserveCollinearPoints, strictlySimple: strictlySimple);
                // Near-duplicate points and back-and-forth spikes are removed from each ring
                // before the rings are turned back into polygons.
                combinedPolygons.ForEach(item => Cleanup(item));
                var validPolygons = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(combinedPolygons);
                // If any ring that is not degenerate still fails ValidatePolygon, the whole union
                // is rejected and secondPolygons is left as it was.
                if (RemoveDegeneratePolygons(validPolygons))
                {
                    // This helper may rewrite combinedPolygons. When it returns true, the polygons
                    // are rebuilt from the modified paths.
                    if (ClipperHelper.IntersectsPaths(childPolygons.ToList(), combinedPolygons, parentPolygons.ToList()))
                    {
                        validPolygons = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(combinedPolygons);
                    }

                    // The caller's list is replaced only on success. Its contents become the
                    // merged result, not the original second polygons.
                    secondPolygons.Clear();
                    foreach (var item in validPolygons)
                    {
                        secondPolygons.Add(item);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unions the specified firstShape.
        /// </summary>
        /// <param name="firstShape">The first shape.</param>
        /// <param name="secondShape">The second shape.</param>
        /// <returns>
        /// <see langword="true" /> if <paramref name="firstShape" /> is united with <paramref name="secondShape" /> successfully; <see langword="false" /> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">if <paramref name="firstShape" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="secondShape" /> is <see langword="null" />.</exception>
        public static bool Union(ShapeData firstShape, ShapeData secondShape)
        {
            ValidationHelper.IsNotNull(firstShape, nameof(firstShape), Infrastructure.Exceptions.Component.Geometry, "{BFB8A97F-1E2F-4003-BFD3-AFE0A28E711B}");
            ValidationHelper.IsNotNull(secondShape, nameof(secondShape), Infrastructure.Exceptions.Component.Geometry, "{110A7A94-B6F3-456E-8D70-EDDE4593BEC0}");

            var clipper = GetClipper();

            var parentPolygons = ShapeToClipperPolygonsConverter.Convert(firstShape);
            var childPolygons = ShapeToClipperPolygonsConverter.Convert(secondShape);
            clipper.AddPaths(parentPolygons, ClipperLib.PolyType.ptSubject, true);
            clipper.AddPaths(childPolygons, ClipperLib.PolyType.ptClip, true);
            var combinedPolygons = new List<List<ClipperLib.IntPoint>>();
            if (clipper.Execute(ClipperLib.ClipType.ctUnion, combinedPolygons))
            {
                // UnionPaths runs here with its defaults (even-odd fill, strictly simple,
                // collinear points kept). No Cleanup pass is made, unlike the PolygonData list
                // overload.
                combinedPolygons = UnionPaths(combinedPolygons);
                var polygons = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(combinedPolygons);
                if (RemoveDegeneratePolygons(polygons))
                {
                    // Here the parent polygons are passed first and the child polygons last, which
                    // is the reverse of the order used in the PolygonData list overload.
                    if (ClipperHelper.IntersectsPaths(parentPolygons.ToList(), combinedPolygons, childPolygons.ToList()))
                    {
                        polygons = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(combinedPolygons);
                    }

                    // The first shape is replaced in place, and only after validation has passed.
                    firstShape.Clear();
                    firstShape.AddRange(polygons);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Makes union operation on the first shape with the second one.
        /// </summary>
        /// <param name="firstShape">The first shape.</param>
        /// <param name="secondPolygon">The second polygon.</param>
        /// <returns>
        /// <see langword="true" /> if first shape was united with second polygon successfully; <see langword="false" /> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">if <paramref name="firstShape" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="secondPolygon" /> is <see langword="null" />.</exception>
        public static bool Union(ShapeData firstShape, PolygonData secondPolygon)
        {
            ValidationHelper.IsNotNull(firstShape, "shape", Infrastructure.Exceptions.Component.Geometry, "{34D92DFD-FBB1-49B5-B065-8F0D0452AB67}");
            ValidationHelper.IsNotNull(secondPolygon, "polygon", Infrastructure.Exceptions.Component.Geometry, "{9294F359-58A5-42E8-87A5-F5FB8224CEC0}");

            var clipper = GetClipper();
            // GetClipper already sets PreserveCollinear, so this assignment does not change the
            // behaviour.
            clipper.PreserveCollinear = true;

            var firstPolygons = ShapeToClipperPolygonsConverter.Convert(firstShape);
            var secondPolygons = ShapeToClipperPolygonsConverter.Convert(secondPolygon);
            clipper.AddPaths(firstPolygons, ClipperLib.PolyType.ptSubject, true);
            clipper.AddPath(secondPolygons, ClipperLib.PolyType.ptClip, true);
            var resultUnion = new List<List<ClipperLib.IntPoint>>();
            if (clipper.Execute(ClipperLib.ClipType.ctUnion, resultUnion))
            {
                resultUnion = UnionPaths(resultUnion);
                var polygons = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(resultUnion);
                if (RemoveDegeneratePolygons(polygons))
                {
                    if (ClipperHelper.IntersectsPaths(firstPolygons.ToList(), resultUnion, secondPolygons.ToList()))
                    {
                        polygons = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(resultUnion);
                    }

                    firstShape.Clear();
                    firstShape.AddRange(polygons);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tries to union the shapes.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="additionalShapes">The additional shapes.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="shape" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="additionalShapes" /> is <see langword="null" />.</exception>
        public static bool Union(ShapeData shape, IEnumerable<ShapeData> additionalShapes)
        {
            ValidationHelper.IsNotNull(shape, "ShapeGeometryData", Infrastructure.Exceptions.Component.Geometry, "{7C1B638E-59A9-4A67-AFE2-A33F8AC4EDB6}");
            ValidationHelper.IsNotNull(additionalShapes, "shapesData", Infrastructure.Exceptions.Component.Geometry, "{71BF9DC9-F912-4086-9926-EA0D747AD22C}");

            // Shapes are merged one at a time. A failure stops the loop with the earlier merges
            // already applied to the shape.
            foreach (var item in additionalShapes)
            {
                if (!Union(shape, item))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether this specified shape data is closed.
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified polygon is closed; otherwise, <see langword="false" />.
        /// </returns>
        public static bool HasUniqueVertices(PolygonData polygon) =>
            polygon != null && polygon.Points2D.Distinct().Count() == polygon.Points2DCount - 1;

        /// <summary>
        /// Determines whether this specified polygon is valid in terms of the edges.
        /// </summary>
        /// <param name="polygon">The polygon to validate.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified polygon is valid; otherwise, <see langword="false" />.
        /// </returns>
        public static bool HasNoSelfIntersections(PolygonData polygon)
        {
            if (polygon == null)
            {
                return false;
            }

            if (!ValidatePolygon(polygon))
            {
                return false;
            }

            // Each segment's bounding box is computed once up front. This lets the O(n²) pair loop
            // skip the exact intersection test for most pairs.
            var segments = polygon.Segments;
            var segmentsBoundingBoxes = new BoundingBoxData[segments.Count];
            for (int i = 0; i < segments.Count; i++)
            {
                var segment = segments[i];
                segmentsBoundingBoxes[i] = new BoundingBoxData(segment.StartPoint, segment.EndPoint);
            }

            for (var i = 0; i < segments.Count; i++)
            {
                var segment = segments[i];
                var segmentBoundingBox = segmentsBoundingBoxes[i];
                // Every ordered pair is tested, so each pair is checked twice. The loop is simple,
                // but its cost is quadratic in the number of segments.
                for (int j = 0; j < segments.Count; j++)
                {
                    if (j != i)
                    {
                        var secondSegment = segments[j];
                        var secondSegmentBoundingBox = segmentsBoundingBoxes[j];
                        if (segmentBoundingBox.Overlaps(secondSegmentBoundingBox))
                        {
                            var secondSegmentStartPointIntersection = SegmentGeometry.Intersection(segment, secondSegment);
                            if (secondSegmentStartPointIntersection != null)
                            {
                                // A crossing is allowed only when it is exactly the endpoint the
                                // two segments share, as happens with adjacent edges. Any other
                                // contact counts as a self-intersection.
                                var secondSegmentEndPointIntersection = segment.GetSharedEndpoint(secondSegment);
                                if (secondSegmentEndPointIntersection == null ||
                                    !PointsConverter.AreEqual(secondSegmentEndPointIntersection.Value, secondSegmentStartPointIntersection.Value))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Validates the polygon.
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        public static bool ValidatePolygon(PolygonData polygon)
        {
            var isClosed = HasUniqueVertices(polygon);
            // The ring must pass both the unique-vertex rule and the SQL Server check that the
            // geometry is a single closed ring.
            var result = polygon != null && isClosed && SqlGeometryHelper.IsSingleClosedRing(polygon.SqlGeometry);
            return result;
        }

        /// <summary>
        /// Determines whether this polygon is degenerate.
        /// </summary>
        /// <param name="polygon">The polygon to check.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified is degenerate; otherwise, <see langword="false" />.
        /// </returns>
        public static bool IsDegenerate(PolygonData polygon)
        {
            // The returned value is driven by IsValidAreaGeometry, and a null result counts as
            // false.
            return polygon != null && SqlGeometryHelper.IsValidAreaGeometry(polygon.SqlGeometry) == false;
        }

        /// <summary>
        /// Determines whether the specified polygons are valid.
        /// </summary>
        /// <param name="polygons">The polygons.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified polygons are valid; otherwise, <see langword="false" />.
        /// </returns>
        public static bool RemoveDegeneratePolygons(IList<PolygonData> polygons)
        {
            if (polygons != null)
            {
                if (polygons.Any())
                {
                    // The loop walks backwards so that RemoveAt does not shift the indices still
                    // to be visited.
                    for (var index = polygons.Count - 1; index >= 0; index--)
                    {
                        var polygon = polygons[index];
                        // Polygons flagged here are dropped silently. Any other polygon that fails
                        // validation makes the whole list fail, and items after it in reverse
                        // order are not examined.
                        if (IsDegenerate(polygon))
                        {
                            polygons.RemoveAt(index);
                        }
                        else if (!ValidatePolygon(polygon))
                        {
                            return false;
                        }
                    }

                    // An empty or null list counts as valid.
                    return true;
                }
                    return true;
            }

            return true;
        }

        /// <summary>
        /// Subtracts the specified <paramref name="polygon" /> from this shape.
        /// </summary>
        /// <param name="existingShape">The existing shape.</param>
        /// <param name="polygon">The polygon.</param>
        /// <returns><see langword="true" /> if subtract operation was successful, <see langword="false" /> otherwise.</returns>
        public static bool Subtract(ShapeData existingShape, PolygonData polygon)
        {
            ValidationHelper.IsNotNull(polygon, nameof(polygon), Infrastructure.Exceptions.Component.Geometry, "{D41FE35E-FB29-4A6E-A4A7-2D99EAE1D998}");
            return Subtract(existingShape, new[] { polygon });
        }

        /// <summary>
        /// Subtracts the specified <paramref name="shapePolygons" /> from this shape.
        /// </summary>
        /// <param name="existingShape">The existing shape.</param>
        /// <param name="shapePolygons">The shape polygons.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="existingShape" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="shapePolygons" /> is <see langword="null" />.</exception>
        public static bool Subtract(ShapeData existingShape, IEnumerable<PolygonData> shapePolygons)
        {
            ValidationHelper.IsNotNull(existingShape, nameof(existingShape), Infrastructure.Exceptions.Component.Geometry, "{16AA372A-6B27-4766-988C-02F4C8D4BDFB}");
            ValidationHelper.IsNotNull(shapePolygons, nameof(shapePolygons), Infrastructure.Exceptions.Component.Geometry, "{F1F0E383-7CBD-48A2-B85F-15A5B781B1C7}");

            var clipper = GetClipper();
            var existingShapeClipperPolygons = ShapeToClipperPolygonsConverter.Convert(existingShape);
            var shapeClipperPolygons = ShapeToClipperPolygonsConverter.Convert(shapePolygons);

            clipper.AddPaths(existingShapeClipperPolygons, ClipperLib.PolyType.ptSubject, true);
            clipper.AddPaths(shapeClipperPolygons, ClipperLib.PolyType.ptClip, true);
            var resultUnion = new List<List<ClipperLib.IntPoint>>();
            if (clipper.Execute(ClipperLib.ClipType.ctDifference, resultUnion))
            {
                resultUnion = UnionPaths(resultUnion);
                var polygons = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(resultUnion);
                // The shape is replaced only if the difference yields valid polygons. An empty
                // difference clears the shape and still returns true.
                if (RemoveDegeneratePolygons(polygons))
                {
                    existingShape.Clear();
                    existingShape.AddRange(polygons);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether this shape intersects.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="polygon">The polygon.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified shape intersects; otherwise, <see langword="false"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">if <paramref name="shape" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="polygon" /> is <see langword="null" />.</exception>
        public static bool Intersects(ShapeData shape, PolygonData polygon)
        {
            ValidationHelper.IsNotNull(shape, nameof(shape), Infrastructure.Exceptions.Component.Geometry, "{9408E7A6-7D3F-422F-893D-CC68206174E6}");
            ValidationHelper.IsNotNull(polygon, nameof(polygon), Infrastructure.Exceptions.Component.Geometry, "{8142E895-7F0D-47EE-9DBD-837AC61F803A}");

            var intersection = Intersection(shape, polygon);
            // A null result (no bounding-box overlap or a failed clip) and an empty result both
            // mean "no intersection".
            return intersection != null && intersection.Any();
        }

        /// <summary>
        /// Determines whether [intersects] [the specified shapes to check].
        /// </summary>
        /// <param name="shapesToCheck">The shapes to check.</param>
        /// <param name="polygon">The polygon.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="shapesToCheck" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="polygon" /> is <see langword="null" />.</exception>
        public static bool Intersects(List<ShapeData> shapesToCheck, PolygonData polygon)
        {
            ValidationHelper.IsNotNull(shapesToCheck, "shapes", Infrastructure.Exceptions.Component.Geometry, "{A7AD334E-AE3B-452C-9150-7D383E2B2ABC}");
            ValidationHelper.IsNotNull(polygon, nameof(polygon), Infrastructure.Exceptions.Component.Geometry, "{67940233-39D4-4C35-99BA-9EA81A93FB8B}");

            foreach (var shape in shapesToCheck)
            {
                var intersection = Intersection(shape, polygon);
                if (intersection != null && intersection.Any())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the intersections.
        /// </summary>
        /// <param name="firstShape">The first shape.</param>
        /// <param name="secondShape">The second shape.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="firstShape" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="secondShape" /> is <see langword="null" />.</exception>
        public static IList<PolygonData> Intersection(ShapeData firstShape, ShapeData secondShape)
        {
            ValidationHelper.IsNotNull(firstShape, nameof(firstShape), Infrastructure.Exceptions.Component.Geometry, "{BE98F343-E8A7-494D-8C4C-138EBA3C7BC1}");
            ValidationHelper.IsNotNull(secondShape, nameof(secondShape), Infrastructure.Exceptions.Component.Geometry, "{A1AC7965-FD13-444A-978E-138BDADBBF68}");

            var clipper = GetClipper();
            var parentPolygons = ShapeToClipperPolygonsConverter.Convert(firstShape);
            var childPolygons = ShapeToClipperPolygonsConverter.Convert(secondShape);
            clipper.AddPaths(parentPolygons, ClipperLib.PolyType.ptSubject, true);
            clipper.AddPaths(childPolygons, ClipperLib.PolyType.ptClip, true);
            var combinedPolygons = new List<List<ClipperLib.IntPoint>>();
            if (clipper.Execute(ClipperLib.ClipType.ctIntersection, combinedPolygons))
            {
                combinedPolygons = UnionPaths(combinedPolygons);
                var polygons = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(combinedPolygons);
                // The return value is ignored. Degenerate polygons are removed, but invalid ones
                // are still returned.
                RemoveDegeneratePolygons(polygons);
                return polygons;
            }

            return null;
        }

        /// <summary>
        /// Gets the intersections with specified shapes.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="shapesToCheck">The shapes to check.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="shape" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="shapesToCheck" /> is <see langword="null" />.</exception>
        public static IList<ShapesIntersectionResult> Intersection(ShapeData shape, IEnumerable<ShapeData> shapesToCheck)
        {
            ValidationHelper.IsNotNull(shape, nameof(shape), Infrastructure.Exceptions.Component.Geometry, "{71E1CE18-1FA0-48D5-932D-140EB48905FF}");
            ValidationHelper.IsNotNull(shapesToCheck, nameof(shapesToCheck), Infrastructure.Exceptions.Component.Geometry, "{C33465A0-63C1-4E44-A0B9-019B7130F2AF}");

            var result = new List<ShapesIntersectionResult>();
            if (shape.PolygonsCount < 1)
            {
                return result;
            }

            // Only the first polygon's bounding box is used as a quick reject. Later polygons of
            // either shape are not considered by this filter.
            var boundingBox = shape[0].BoundingBoxData;

            foreach (var shapeToCheck in shapesToCheck)
            {
                if (shapeToCheck.PolygonsCount < 1) continue;
                var toCheckPolygon = shapeToCheck[0];
                if (!boundingBox.Overlaps(toCheckPolygon.BoundingBoxData))
                {
                    continue;
                }

                // The argument order is swapped here, so shapeToCheck is the clipping subject and
                // shape is the clip.
                var intersectionResult = Intersection(shapeToCheck, shape);
                if (intersectionResult != null && intersectionResult.Any())
                {
                    result.Add(new ShapesIntersectionResult(shapeToCheck, intersectionResult));
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the intersections with the specified shapes.
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        /// <param name="shapesToCheck">The shapes to check.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="polygon" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="shapesToCheck" /> is <see langword="null" />.</exception>
        public static IList<ShapesIntersectionResult> Intersection(PolygonData polygon, IEnumerable<ShapeData> shapesToCheck)
        {
            ValidationHelper.IsNotNull(polygon, nameof(polygon), Infrastructure.Exceptions.Component.Geometry, "{79A6B7F6-7FD3-4109-ADA0-EC19C2702AD0}");
            ValidationHelper.IsNotNull(shapesToCheck, nameof(shapesToCheck), Infrastructure.Exceptions.Component.Geometry, "{D005D5BB-B334-4C80-B82D-65AC6BAF69F5}");

            var result = new List<ShapesIntersectionResult>();
            foreach (var shapeToCheck in shapesToCheck)
            {
                var intersection = Intersection(shapeToCheck, polygon);
                if (intersection == null)
                {
                    continue;
                }

                var polygons = intersection.ToList();
                if (polygons.Any())
                {
                    result.Add(new ShapesIntersectionResult(shapeToCheck, polygons));
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the intersections.
        /// </summary>
        /// <param name="polygon1">The first polygon..</param>
        /// <param name="polygon2">The second polygon.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="polygon1" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="polygon2" /> is <see langword="null" />.</exception>
        public static IEnumerable<PolygonData> Intersection(PolygonData polygon1, PolygonData polygon2)
        {
            ValidationHelper.IsNotNull(polygon1, nameof(polygon1), Infrastructure.Exceptions.Component.Geometry, "{A85FBBB5-B5BB-4858-8F38-69AC09B1A2E1}");
            ValidationHelper.IsNotNull(polygon2, nameof(polygon2), Infrastructure.Exceptions.Component.Geometry, "{95EFABF0-0849-40DB-821B-D7E5777F1A5D}");

            var clipper = GetClipper();

            var firstPolygons = ShapeToClipperPolygonsConverter.Convert(polygon1);
            var secondPolygons = ShapeToClipperPolygonsConverter.Convert(polygon2);
            clipper.AddPath(firstPolygons, ClipperLib.PolyType.ptSubject, true);
            clipper.AddPath(secondPolygons, ClipperLib.PolyType.ptClip, true);
            var intersectPolygons = new List<List<ClipperLib.IntPoint>>();
            if (clipper.Execute(ClipperLib.ClipType.ctIntersection, intersectPolygons))
            {
                intersectPolygons = UnionPaths(intersectPolygons);
                return ShapeToClipperPolygonsConverter.ConvertClipperPolygons(intersectPolygons);
            }

            return null;
        }

        /// <summary>
        /// Gets the intersections with specified polygon.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="polygon">The polygon.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="shape" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="polygon" /> is <see langword="null" />.</exception>
        public static IEnumerable<PolygonData> Intersection(ShapeData shape, PolygonData polygon)
        {
            ValidationHelper.IsNotNull(shape, "existingShape", Infrastructure.Exceptions.Component.Geometry, "{B8C2657B-2C9B-4028-9A16-4EBBB58B6F8B}");
            ValidationHelper.IsNotNull(polygon, nameof(polygon), Infrastructure.Exceptions.Component.Geometry, "{E2A1E782-7A87-4C13-9A33-9CBCC54970F6}");
            // Returns null without clipping when the shape is empty or none of its polygons' boxes
            // overlap the polygon's box.
            if (shape.PolygonsCount < 1 || !ValidateBoundingBoxes(shape, polygon))
            {
                return null;
            }

            var clipper = GetClipper();

            var firstPolygons = ShapeToClipperPolygonsConverter.Convert(shape);
            var secondPolygons = ShapeToClipperPolygonsConverter.Convert(polygon);
            clipper.AddPaths(firstPolygons, ClipperLib.PolyType.ptSubject, true);
            clipper.AddPath(secondPolygons, ClipperLib.PolyType.ptClip, true);
            var intersectPolygons = new List<List<ClipperLib.IntPoint>>();
            if (clipper.Execute(ClipperLib.ClipType.ctIntersection, intersectPolygons))
            {
                intersectPolygons = UnionPaths(intersectPolygons);
                return ShapeToClipperPolygonsConverter.ConvertClipperPolygons(intersectPolygons);
            }

            return null;
        }

        /// <summary>
        /// Adjacent points within one unit on both axes are collapsed, repeating until a full pass
        /// finds nothing. The epsilon parameter is accepted, but the comparison always uses 1.
        /// </summary>
        internal static void RemoveDuplicatePoints(IList<ClipperLib.IntPoint> points, long epsilon = 1)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Infrastructure.Exceptions.Component.Geometry, "{FABC4418-CB9C-4BAD-9F48-1C9440714BAF}");
            bool found = true;
            while (found)
            {
                found = false;
                // The scan stops at index 1, so the first and last points are never compared. A
                // closing duplicate therefore survives.
                for (int index = points.Count - 1; index > 0; index--)
                {
                    var currentPoint = points[index];
                    var nextPoint = points[index - 1];
                    if (AreEqual(currentPoint, nextPoint, 1))
                    {
                        points.RemoveAt(index);
                        found = true;
                    }
                }
            }
        }

        /// <summary>
        /// This is a per-axis (box) tolerance, not a distance. For example, (0,0) and (1,1) count
        /// as equal with epsilon 1.
        /// </summary>
        internal static bool AreEqual(ClipperLib.IntPoint first, ClipperLib.IntPoint second, long epsilon = 1) => Math.Abs(first.X - second.X) <= epsilon && Math.Abs(first.Y - second.Y) <= epsilon;

        internal static void Cleanup(IList<ClipperLib.IntPoint> points)
        {
            if (points.Count < 3)
            {
                return;
            }

            // Rings with fewer than three points are left untouched, both before and after
            // duplicate removal.
            RemoveDuplicatePoints(points, 1);
            if (points.Count < 3)
            {
                return;
            }

            for (var index = points.Count - 1; index >= 0; index--)
            {
                var previousIndex = points.PreviousIndex(index);
                var nextIndex = points.NextIndex(index);
                var previousPoint = points[previousIndex];
                var nextPoint = points[nextIndex];
                // When the neighbours on either side of a point coincide, the point is the tip of
                // a zero-width spike. Both the tip and the following point are removed.
                if (AreEqual(previousPoint, nextPoint, 1))
                {
                    // The higher index is removed first so the other index stays valid, and the
                    // loop index is kept within the shortened list.
                    points.RemoveAt(Math.Max(index, nextIndex));
                    points.RemoveAt(Math.Min(index, nextIndex));
                    index = Math.Min(index, points.Count);
                }

                if (points.Count < 3)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Every operation gets a fresh Clipper, so state from one call never leaks into another.
        /// </summary>
        private static ClipperLib.Clipper GetClipper() => new ClipperLib.Clipper { PreserveCollinear = true };
        private static bool ValidateBoundingBoxes(ShapeData first, PolygonData second)
        {
            foreach (var polygon in first.Polygons)
            {
                if (second.BoundingBoxData.Overlaps(polygon.BoundingBoxData))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unions the specified polygons.
        /// </summary>
        /// <param name="polygon1">The polygon1.</param>
        /// <param name="polygon2">The polygon2.</param>
        /// <param name="output">The output.</param>
        /// <param name="holes">The holes.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="polygon1" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="polygon2" /> is <see langword="null" />.</exception>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        public static bool Union(PolygonData polygon1, PolygonData polygon2, out PolygonData output, out List<PolygonData> holes)
        {
            ValidationHelper.IsNotNull(polygon1, nameof(polygon1), Infrastructure.Exceptions.Component.Geometry, "{5BBD6F39-611B-47A4-A6BB-059EC585A264}");
            ValidationHelper.IsNotNull(polygon2, nameof(polygon2), Infrastructure.Exceptions.Component.Geometry, "{FAC6FA41-8C07-4972-9EA4-0CB63E164D6C}");
            output = null;
            holes = new List<PolygonData>();
            var clipper = GetClipper();
            var firstPoly = ShapeToClipperPolygonsConverter.Convert(polygon1);
            var secondPoly = ShapeToClipperPolygonsConverter.Convert(polygon2);
            clipper.AddPath(firstPoly, ClipperLib.PolyType.ptSubject, true);
            clipper.AddPath(secondPoly, ClipperLib.PolyType.ptClip, true);
            var resultUnion = new List<List<ClipperLib.IntPoint>>();
            if (clipper.Execute(ClipperLib.ClipType.ctUnion, resultUnion))
            {
                if (resultUnion.Any())
                {
                    output = ShapeToClipperPolygonsConverter.ToPolygonData(resultUnion.First());
                    holes.AddRange(ShapeToClipperPolygonsConverter.ConvertClipperPolygons(resultUnion.Skip(1).ToList()));
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Unions the specified shapePolygons.
        /// </summary>
        /// <param name="shapePolygons">The shape polygons.</param>
        /// <param name="outputShapePolygons">The output shape polygons.</param>
        /// <param name="innerOutputPolygons">The inner output polygons.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="shapePolygons" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="outputShapePolygons" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="innerOutputPolygons" /> is <see langword="null" />.</exception>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static bool Union(List<PolygonData> shapePolygons, List<PolygonData> outputShapePolygons, List<PolygonData> innerOutputPolygons)
        {
            ValidationHelper.IsNotNull(shapePolygons, nameof(shapePolygons), Infrastructure.Exceptions.Component.Geometry, "{9F92A1F3-7B2A-4527-9A24-4CBE411F1752}");
            ValidationHelper.IsNotNull(outputShapePolygons, nameof(outputShapePolygons), Infrastructure.Exceptions.Component.Geometry, "{274390F2-5F32-42ED-99BB-78ACC6ADD9E9}");
            ValidationHelper.IsNotNull(innerOutputPolygons, nameof(innerOutputPolygons), Infrastructure.Exceptions.Component.Geometry, "{C8817AC0-9985-48F4-AA29-0663F1FA46AA}");
            outputShapePolygons.Clear();
            innerOutputPolygons.Clear();
            // Works on a copy, so the caller's input list is never modified.
            var restInputShapePolygons = new List<PolygonData>(shapePolygons);
            do
            {
                if (!restInputShapePolygons.Any())
                {
                    break;
                }

                var toUnion = restInputShapePolygons[0];
                // Everything else still pending is a merge candidate. Identity is compared by
                // reference, so an equal duplicate instance is still treated as a candidate.
                var intersectedShapes = restInputShapePolygons.Where(d => !ReferenceEquals(d, toUnion)).ToList();
                bool unionOccurred = false;
                foreach (var shapePolygon in intersectedShapes)
                {
                    if (!Intersects(toUnion.IntPoints, shapePolygon.IntPoints))
                    {
                        continue;
                    }

                    // Holes produced by each pairwise merge are collected as they appear. They are
                    // not re-merged or checked against later merges.
                    if (!Union(toUnion, shapePolygon, out var modifiedShape, out var innerPolygons))
                    {
                        return false;
                    }

                    innerOutputPolygons.AddRange(innerPolygons);
                    unionOccurred = true;
                    // When the merge yields no outline, the first item stays in the list and the
                    // search moves on to the next candidate.
                    if (modifiedShape == null)
                    {
                        continue;
                    }

                    // The merged outline goes to the back of the list and is compared again later.
                    // This lets chains of overlapping polygons collapse step by step.
                    restInputShapePolygons.RemoveAt(0);
                    restInputShapePolygons.Remove(shapePolygon);
                    restInputShapePolygons.Add(modifiedShape);
                    break;
                }

                // A polygon that overlaps nothing is final and leaves the work list. This is what
                // guarantees the loop eventually ends.
                if (!unionOccurred)
                {
                    restInputShapePolygons.RemoveAt(0);
                    outputShapePolygons.Add(toUnion);
                }
            }
            while (true);

            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        internal static bool Intersects(List<ClipperLib.IntPoint> polygon, List<ClipperLib.IntPoint> otherPolygon)
        {
            var clipper = GetClipper();
            clipper.AddPath(polygon, ClipperLib.PolyType.ptSubject, true);
            clipper.AddPath(otherPolygon, ClipperLib.PolyType.ptClip, true);
            var resultingPolygons = new List<List<ClipperLib.IntPoint>>();
            // Touching without any shared area produces no output paths, so it does not count as
            // intersecting.
            return clipper.Execute(ClipperLib.ClipType.ctIntersection, resultingPolygons) && resultingPolygons.Any();
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        internal static bool SplitShapePolygons(ShapeData parent, List<List<ClipperLib.IntPoint>> inputPolygons, List<List<ClipperLib.IntPoint>> holes)
        {
            inputPolygons.Clear();
            holes.Clear();
            var parentUnion = new List<PolygonData>();
            var innerParentUnion = new List<PolygonData>();
            // The first polygon is treated as the outer boundary and is skipped. Only the rest are
            // merged before being subtracted from it.
            if (!Union(parent.Polygons.Skip(1).ToList(), parentUnion, innerParentUnion))
            {
                return false;
            }

            inputPolygons.AddRange(ShapeToClipperPolygonsConverter.Convert(parentUnion));
            holes.AddRange(ShapeToClipperPolygonsConverter.Convert(innerParentUnion));
            return true;
        }

        /// <summary>
        /// Simplifies this instance.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="shape" /> is <see langword="null" />.</exception>
        /// <returns><see langword="true" /> if simplification succeeded; otherwise, <see langword="false" />.</returns>
        public static bool SimplifyShape(ShapeData shape)
        {
            ValidationHelper.IsNotNull(shape, nameof(shape), Infrastructure.Exceptions.Component.Geometry, "{9EFA48BD-560C-4E12-8D0F-391F41BD64BA}");
            if (shape.PolygonsCount < 1)
            {
                return false;
            }

            var clipper = GetClipper();
            // The first polygon is the subject. All other polygons, merged together, are clipped
            // away from it.
            clipper.AddPath(ShapeToClipperPolygonsConverter.Convert(shape.Polygons.First()), ClipperLib.PolyType.ptSubject, true);
            var holesClipperPaths = new List<List<ClipperLib.IntPoint>>();
            if (shape.PolygonsCount > 1)
            {
                var inputClipperPaths = new List<List<ClipperLib.IntPoint>>();
                if (!SplitShapePolygons(shape, inputClipperPaths, holesClipperPaths))
                {
                    return false;
                }

                clipper.AddPaths(inputClipperPaths, ClipperLib.PolyType.ptClip, true);
            }

            var result = new List<List<ClipperLib.IntPoint>>();
            if (clipper.Execute(ClipperLib.ClipType.ctDifference, result))
            {
                result = UnionPaths(result);
                var shapeResult = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(result);
                var holesResult = ShapeToClipperPolygonsConverter.ConvertClipperPolygons(holesClipperPaths);
                // The shape is replaced only when both the outline result and the hole result pass
                // validation.
                if (RemoveDegeneratePolygons(shapeResult) && RemoveDegeneratePolygons(holesResult))
                {
                    shape.Clear();
                    shape.AddRange(shapeResult);
                    // Holes produced while merging the inner polygons are appended after the
                    // outlines, in that order.
                    shape.AddRange(holesResult);
                    return true;
                }
            }

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        internal static List<List<ClipperLib.IntPoint>> UnionPaths(List<List<ClipperLib.IntPoint>> inputPolygons, ClipperLib.PolyFillType fillType = ClipperLib.PolyFillType.pftEvenOdd, bool strictlySimple = true, bool preserveCollinear = true)
        {
            var outputPolygons = new List<List<ClipperLib.IntPoint>>();
            var clipper = new ClipperLib.Clipper { StrictlySimple = strictlySimple, PreserveCollinear = preserveCollinear };
            clipper.AddPaths(inputPolygons, ClipperLib.PolyType.ptSubject, true);
            // With even-odd fill, areas covered an even number of times drop out. Overlapping
            // input rings can therefore leave gaps instead of merging.
            clipper.Execute(ClipperLib.ClipType.ctUnion, outputPolygons, fillType, fillType);
            return outputPolygons;
        }
    }
}
