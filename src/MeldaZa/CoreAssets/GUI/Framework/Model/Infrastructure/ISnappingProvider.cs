/*
 * Answers snap queries for a cursor position against target sets fed separately through the Update
 * methods: model points, additional key points, reinforcement points, model edges and grid edges.
 * The overloads differ by result: SnapResult for searches driven by SnappingModes, a nullable
 * Point3D for searches over a given point list, and SegmentSnapResult for ray projection.
 */
using System.Collections.Generic;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// Finds the model points and edges the cursor snaps to within <see cref="MaxDistance"/>.
    /// </summary>
    public interface ISnappingProvider
    {
        double MaxDistance { get; set; }

        SnapResult PerformSnap(SnappingModes snappingModes, Point3D position);

        /// <summary>Snaps within <paramref name="maxDistance"/> of the position.</summary>
        SnapResult PerformSnap(SnappingModes snappingModes, Point3D position, double maxDistance);

        Point3D? PerformSnap(IList<Point> points, Point3D position, double maxDistance);

        /// <summary>
        /// Orthogonal snapping takes a start point and a workspace box, the same pair that
        /// IModelEditorViewModel.DrawOrthogonalFences draws with.
        /// </summary>
        Point3D? PerformSnapInOrthogonalMode(IList<Point> sortedPoints, Point3D position, double maxDistance, Point3D startPoint, BoundingBoxData workspace);

        SnapResult PerformSnapInOrthogonalMode(SnappingModes snappingModes, Point3D position, Point3D startPoint, BoundingBoxData workspace);

        SegmentSnapResult PerformRayProjectedSnap(Point3D position, double maxDistance);

        LinearObject PickLinearObject(Point3D position);

        Point3D? GetPointSnappingCoordinates(Point3D position, double maxDistance);

        void UpdateSnapPoints(IEnumerable<SnappingPointData> points);

        void UpdateAdditionalKeyPoints(IEnumerable<SnappingPointData> points);

        void UpdateReinforcementSnapPoints(IEnumerable<SnappingPointData> points);

        void UpdateSnapEdges(IEnumerable<SnappingSegmentData> edges);

        void UpdateGridSnapEdges(IEnumerable<SnappingSegmentData> edges);

        /// <summary>
        /// The flag decides whether the grid edges are cleared along with the other sets.
        /// </summary>
        void Clear(bool clearGrid);
    }
}
