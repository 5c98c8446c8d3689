/*
 * Places the circular labels (annotations) of an editor's grid lines. It works out each label's
 * centre, its display angle, its radius (scaled by the workspace size) and the connector segment
 * that ties it to its line. Every method anchors a horizontal or vertical line at its start point
 * and any other line at its end point, so the three public methods that locate a label for one
 * line agree on the anchor. GetSortedGridLinesWithoutAnnotation picks and orders the lines still
 * needing a label. GetGridLineAnnotationCenterPoint uses the positions already placed to avoid
 * overlaps, and GetWorkspaceWithAnnotationsSize then grows the workspace box to fit every label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Point3D = MeldaZa.CoreAssets.Infrastructure.Data.Point3D;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Grid
{
    public static class AnnotationsHelper
    {
        #region [Constants]

        /// <summary>
        /// Scaled by the workspace size coefficient in MyCalculateDefaultDistanceFromWorkspace: for
        /// a 200 x 100 workspace the coefficient is 1.5, so the default gap is 4.5.
        /// </summary>
        private const int CnstAnnotationDistanceFromWorkspace = 3;

        /// <summary>
        /// Shrinks the radius used in overlap tests by 5% (radius 2 is tested as 1.9), so
        /// neighbouring labels may touch slightly without being pushed away.
        /// </summary>
        private const double CnstAnnotationOverlapingMarginCoefficient = 0.05;

        #endregion

        #region [Interface Implementation]

        /// <summary>
        /// Item1 is a point on the label circle and Item2 is the grid line's anchor point (lifted
        /// to 3D). Together they give the connector drawn between label and line.
        /// </summary>
        public static Tuple<Point3D, Point3D> GetGridLineAnnotationConnectorPoints(GridLineDefinitionModel gridLineDefinition, Point annotationCenterPoint, double annotationAngle, double annotationsRadius)
        {
            ValidationHelper.IsNotNull(gridLineDefinition, nameof(gridLineDefinition), Component.GUIFramework, "{5235FB43-FE91-42BC-875D-7143B223D33D}");

            bool isHorizontal = Tolerance.IsHorizontalAngle(gridLineDefinition.Angle);
            bool isVertical = Tolerance.IsVerticalAngle(gridLineDefinition.Angle);

            // Same anchor rule as the other placement methods, so the connector ends where the
            // label was placed from.
            var gridLinePoint = isHorizontal || isVertical ? gridLineDefinition.GridLineData.LineSegment.StartPoint : gridLineDefinition.GridLineData.LineSegment.EndPoint;
            // The label centre was placed along annotationAngle away from this anchor. Stepping
            // back by the negated radius along the same angle gives the rim point facing the line;
            // Z is set to 0.
            var annotationPoint = GeometryHelper.ConstructPointAtAngle(annotationCenterPoint, annotationAngle, -annotationsRadius);

            return new Tuple<Point3D, Point3D>(new Point3D(annotationPoint.X, annotationPoint.Y, 0), PointsConverter.ToPoint3D(gridLinePoint));
        }

        /// <summary>
        /// The new annotation center position should not be overlapped with workspace or any annotation position, to achieve this we calculate first default place
        /// for new annotation then try to put new annotation in default place until there is not overlapping, if not find spot then we change place with step of annotation diameter
        /// i.e. new annotation position = step * index
        /// </summary>
        public static Point GetGridLineAnnotationCenterPoint(GridLineDefinitionModel gridLineDefinition, double annotationAngle, double annotationsRadius, IReadOnlyList<Point3D> existingAnnotationsPositions)
        {
            ValidationHelper.IsNotNull(gridLineDefinition, nameof(gridLineDefinition), Component.GUIFramework, "{D0082882-3FE8-434B-8607-4A9D8C89A544}");

            bool isHorizontal = Tolerance.IsHorizontalAngle(gridLineDefinition.Angle);
            bool isVertical = Tolerance.IsVerticalAngle(gridLineDefinition.Angle);
            bool isHorizontalOrVertical = isHorizontal || isVertical;

            // Horizontal and vertical lines are labelled at their start, slanted lines at their
            // end.
            var gridLinePoint = !isHorizontalOrVertical
                ? gridLineDefinition.GridLineData.LineSegment.EndPoint
                : gridLineDefinition.GridLineData.LineSegment.StartPoint;

            var existingAnnotationsPositionsPoint2D = PointsConverter.ToPoints2D(existingAnnotationsPositions);

            // Gap between the anchor and the near edge of the label circle on the first try.
            double defaultDistanceFromWorkspace = MyCalculateDefaultDistanceFromWorkspace(gridLineDefinition);

            Point newAnnotationPosition;
            // Moving by one diameter clears the circle that was hit before.
            double annotationMoveStep = annotationsRadius * 2;
            int stepMultiplier = 0;

            double currentOffsetForWorkspace;

            // Runs at least once, so with no existing labels the first candidate is kept. Centre
            // distances are default + k·diameter + radius: with default 4.5 and radius 2 the tries
            // are at 6.5, 10.5, 14.5 and so on.
            do
            {
                currentOffsetForWorkspace = defaultDistanceFromWorkspace + (stepMultiplier * annotationMoveStep);
                newAnnotationPosition = GeometryHelper.ConstructPointAtAngle(gridLinePoint, annotationAngle, currentOffsetForWorkspace + annotationsRadius);

                stepMultiplier++;

            }  while (MyDoesNewAnnotationOverlapExistingAnnotation(newAnnotationPosition, existingAnnotationsPositionsPoint2D, annotationsRadius - (annotationsRadius * CnstAnnotationOverlapingMarginCoefficient)));

            // Only horizontal and vertical labels are also tested against the workspace edges;
            // slanted ones keep the position found above.
            if (isHorizontalOrVertical)
            {
                // Restarting at 1 makes the first workspace retry one diameter beyond the last
                // offset of the loop above.
                stepMultiplier = 1;
                double currentOffsetForAnnotation = 0;

                while (MyDoesAnnotationOverlapWorkspace(newAnnotationPosition, annotationsRadius, gridLineDefinition.GridLineData.EditorWorkspaceSize))
                {
                    // currentOffsetForWorkspace still holds the offset of the accepted candidate,
                    // because the multiplier was incremented after that offset was computed.
                    currentOffsetForAnnotation = currentOffsetForWorkspace + (stepMultiplier * annotationMoveStep);
                    newAnnotationPosition = GeometryHelper.ConstructPointAtAngle(gridLinePoint, annotationAngle, currentOffsetForAnnotation + annotationsRadius);

                    stepMultiplier++;
                }

                // A multiplier above 1 means the label was moved off the workspace. The new spot
                // was never tested against other labels, so the search continues outward from the
                // new offset.
                if (stepMultiplier > 1)
                {
                    stepMultiplier = 1;
                    currentOffsetForWorkspace = currentOffsetForAnnotation;

                    while (MyDoesNewAnnotationOverlapExistingAnnotation(newAnnotationPosition, existingAnnotationsPositionsPoint2D, annotationsRadius - (annotationsRadius * CnstAnnotationOverlapingMarginCoefficient)))
                    {
                        currentOffsetForAnnotation = currentOffsetForWorkspace + (stepMultiplier * annotationMoveStep);
                        newAnnotationPosition = GeometryHelper.ConstructPointAtAngle(gridLinePoint, annotationAngle, currentOffsetForAnnotation + annotationsRadius);

                        stepMultiplier++;
                    }
                }
            }

            return newAnnotationPosition;
        }

        public static double GetGridLineAnnotationAngle(GridLineDefinitionModel gridLineDefinition)
        {
            ValidationHelper.IsNotNull(gridLineDefinition, nameof(gridLineDefinition), Component.GUIFramework, "{FC032CCE-1E41-4597-8996-79059F49F1C9}");

            bool isHorizontal = Tolerance.IsHorizontalAngle(gridLineDefinition.Angle);
            bool isVertical = Tolerance.IsVerticalAngle(gridLineDefinition.Angle);
            bool isHorizontalOrVertical = isHorizontal || isVertical;

            var gridLinePoint = isHorizontalOrVertical 
                ? gridLineDefinition.GridLineData.LineSegment.StartPoint 
                : gridLineDefinition.GridLineData.LineSegment.EndPoint;

            // Coarse equality is used because the anchor only needs to lie on a workspace edge
            // within tolerance to count as touching it.
            Func<double, double, bool> isEqual = Tolerance.AreEqualCoarse;

            var workspace = gridLineDefinition.GridLineData.EditorWorkspaceSize;
            // Direction in degrees from the line's other endpoint towards the anchor, so slanted
            // labels continue past the line's end.
            var angle = MyGetAngle(gridLineDefinition.GridLineData.LineSegment.StartPoint, gridLineDefinition.GridLineData.LineSegment.EndPoint, gridLinePoint);

            // These flags tell which workspace edges the anchor lies on; they choose the fixed
            // display angle of horizontal and vertical lines.
            var isLeft = isEqual(gridLinePoint.X, workspace.MinX);
            var isRight = isEqual(gridLinePoint.X, workspace.MaxX);
            var isBottom = isEqual(gridLinePoint.Y, workspace.MinY);
            var isTop = isEqual(gridLinePoint.Y, workspace.MaxY);

            return MyGetGridLineAnnotationDisplayAngle(isHorizontal, isVertical, isLeft, isRight, isBottom, isTop, angle);
        }

        public static double CalculateAnnotationRadius(double workspaceWidth, double workspaceHeight)
        {
            // Average of width and height divided by 100. For 200 x 100 this is 1.5, giving a
            // radius of 3.825. A zero sum falls back to 1, giving 2.55.
            double annotationMultiplierCoefficient = Math.Abs((workspaceWidth + workspaceHeight) / 2 / 100);
            annotationMultiplierCoefficient = annotationMultiplierCoefficient <= 0 ? 1 : annotationMultiplierCoefficient;

            return 2.55 * annotationMultiplierCoefficient;
        }

        /// <summary>
        /// Returns labelled lines that have no annotation yet: horizontal and vertical ones first,
        /// sorted by start point X then Y, then the rest sorted by end point X then Y. Each group
        /// is keyed on the anchor point its labels use.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static List<GridLineDefinitionModel> GetSortedGridLinesWithoutAnnotation(IList<GridLineDefinitionModel> gridLineDefinitions, IList<GridLineDefinitionModel> gridLinesWithExistingAnnotation)
        {
            // Lines with an empty or whitespace label get no annotation. The list is reversed
            // before sorting, so lines with equal keys keep their reversed input order, because
            // OrderBy is stable.
            var gridLinesToAssignAnnotationTo = gridLineDefinitions.Where(grid => !String.IsNullOrWhiteSpace(grid.Label) && !gridLinesWithExistingAnnotation.Contains(grid)).Reverse().ToList();

            var horizontalAndVerticalGridLines = gridLinesToAssignAnnotationTo.Where(grid => Tolerance.IsHorizontalAngle(grid.Angle) || Tolerance.IsVerticalAngle(grid.Angle)).ToList();
            // Deferred query; it runs at the ToList on the next sort, after the list it checks has
            // been reordered but with the same contents.
            var leftGridsOtherThanHorizontalAndVertical = gridLinesToAssignAnnotationTo.Where(grid => !horizontalAndVerticalGridLines.Contains(grid));

            horizontalAndVerticalGridLines = horizontalAndVerticalGridLines.OrderBy(grid => grid.GridLineData.LineSegment.StartPoint.X).ThenBy(grid => grid.GridLineData.LineSegment.StartPoint.Y).ToList();
            leftGridsOtherThanHorizontalAndVertical = leftGridsOtherThanHorizontalAndVertical.OrderBy(grid => grid.GridLineData.LineSegment.EndPoint.X).ThenBy(grid => grid.GridLineData.LineSegment.EndPoint.Y).ToList();

            var resultGridLines = horizontalAndVerticalGridLines.ToList();
            resultGridLines.AddRange(leftGridsOtherThanHorizontalAndVertical);

            return resultGridLines;
        }

        /// <summary>
        /// Grows the workspace box to also contain each label's circle. For example, a label at
        /// X=105 with radius 3 and workspace MaxX 100 gives MaxX 108. Min and Max throw on an empty
        /// sequence, so at least one drawing result is required.
        /// </summary>
        public static BoundingBoxData GetWorkspaceWithAnnotationsSize(HashSet<IAnnotationDrawingResult> annotationDrawingResults, BoundingBoxDataLight workspaceSize, double annotationsRadius)
        {
            ValidationHelper.IsNotNull(workspaceSize, nameof(workspaceSize), Component.GUIFramework, "{787ED655-89F7-4849-9D7A-4D8809FB82FD}");

            var annotationPositions = annotationDrawingResults.Select(grid => grid.Position).ToList();

            var newWorkspaceMinX = Math.Min(annotationPositions.Min(position => position.X) - annotationsRadius, workspaceSize.MinX);
            var newWorkspaceMaxX = Math.Max(annotationPositions.Max(position => position.X) + annotationsRadius, workspaceSize.MaxX);
            var newWorkspaceMinY = Math.Min(annotationPositions.Min(position => position.Y) - annotationsRadius, workspaceSize.MinY);
            var newWorkspaceMaxY = Math.Max(annotationPositions.Max(position => position.Y) + annotationsRadius, workspaceSize.MaxY);

            var combinedWorkspace = new BoundingBoxData(newWorkspaceMinX, newWorkspaceMaxX, newWorkspaceMinY, newWorkspaceMaxY);

            return combinedWorkspace;
        }

        #endregion

        #region [Local Methods]

        /// <summary>
        /// Uses whichever endpoint is not the reference point and passes it first, so the angle
        /// runs from that endpoint to the reference.
        /// </summary>
        private static double MyGetAngle(Point startPoint, Point endPoint, Point referencePoint)
        {
            var seconPoint = startPoint == referencePoint ? endPoint : startPoint;

            return GeometryHelper.AngleBetweenDegrees(seconPoint.X, seconPoint.Y, referencePoint.X, referencePoint.Y);
        }

        /// <summary>
        /// Slanted lines keep the computed angle. Horizontal and vertical lines snap to the
        /// direction of the workspace edge their anchor lies on: the bottom-left corner first (-180
        /// for horizontal, 270 for vertical), then left, bottom, top, right. With no edge matched,
        /// the computed angle is kept.
        /// </summary>
        private static double MyGetGridLineAnnotationDisplayAngle(bool isHorizontal, bool isVertical, bool isLeft, bool isRight, bool isBottom, bool isTop, double angle)
        {
            if (!isHorizontal && !isVertical)
            {
                return angle;
            }

            if (isLeft && isBottom)
            {
                if (isHorizontal)
                {
                    angle = -180;
                }
                else if (isVertical)
                {
                    angle = 270;
                }
            }
            else if (isLeft)
            {
                angle = 180;
            }
            else if (isBottom)
            {
                angle = 270;
            }
            else if (isTop)
            {
                angle = 90;
            }
            else if (isRight)
            {
                angle = 0;
            }

            return angle;
        }

        /// <summary>
        /// 3 times the average of width and height over 100: a 200 x 100 workspace gives 4.5.
        /// </summary>
        private static double MyCalculateDefaultDistanceFromWorkspace(GridLineDefinitionModel gridLineDefinition)
        {
            var workspace = gridLineDefinition.GridLineData.EditorWorkspaceSize;
            double workspaceMultiplierCoefficient = (workspace.Width + workspace.Height) / 2 / 100;
            var defaultDistance = CnstAnnotationDistanceFromWorkspace * workspaceMultiplierCoefficient;

            return defaultDistance;
        }

        /// <summary>
        /// Returns true at the first existing centre that IsInAnnulus flags, passing the same
        /// reduced radius for both radius arguments; an empty list gives false.
        /// </summary>
        private static bool MyDoesNewAnnotationOverlapExistingAnnotation(Point newAnnotationPosition, IEnumerable<Point> existingAnnotationsPositions, double annotationsRadius)
        {
            foreach (var annotationCenter in existingAnnotationsPositions)
            {
                bool doesOverlap = GeometryHelper.IsInAnnulus(annotationCenter.X, annotationCenter.Y, annotationsRadius, newAnnotationPosition.X, newAnnotationPosition.Y, annotationsRadius);

                if (doesOverlap)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the right and top edges are measured. The label overlaps if its centre is closer
        /// than one radius to either edge, and a missing (null) distance to either edge is also
        /// treated as overlap.
        /// </summary>
        private static bool MyDoesAnnotationOverlapWorkspace(Point annotationPosition, double annotationRadius, BoundingBoxData workspace)
        {
            double? distanceFromRightSide = SegmentGeometry.Distance(workspace.RightEdge, annotationPosition);
            double? distanceFromTopSide = SegmentGeometry.Distance(workspace.TopEdge, annotationPosition);

            if (distanceFromRightSide != null && distanceFromTopSide != null)
            {
                if (Math.Min(distanceFromRightSide.Value, distanceFromTopSide.Value) < annotationRadius)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
