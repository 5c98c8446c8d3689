using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Grid;
using MeldaZa.CoreAssets.GUI.Framework.Model;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor
{
    public sealed partial class DrawingResultsManager
    {
        /// <summary>
        /// Gets the multiline points.
        /// </summary>
        /// <param name="linearObjects">The linear objects.</param>
        /// <param name="visualOffset">The visual offset.</param>
        /// <returns>The multiline points.</returns>
        private static List<Point3D> MyGetMultilinePoints(IEnumerable<LinearObject> linearObjects, double visualOffset)
        {
            // The result holds two points per object, start then end, as the multiline drawing
            // results expect; an empty input gives an empty list.
            var result = new List<Point3D>();

            foreach (var linearObject in linearObjects)
            {
                result.Add(PointsConverter.ToPoint3D(linearObject.StartPoint, visualOffset));
                result.Add(PointsConverter.ToPoint3D(linearObject.EndPoint, visualOffset));
            }

            return result;
        }

        /// <summary>
        /// Applies the grid line annotation colors.
        /// </summary>
        /// <param name="annotationDrawingResult">The annotation drawing result.</param>
        /// <param name="isSelection">if set to <c>true</c> the annotation is selected.</param>
        private void MyApplyGridLineAnnotationColors(IAnnotationDrawingResult annotationDrawingResult, bool isSelection)
        {
            if (isSelection)
            {
                annotationDrawingResult.SetAnnotationBackground(settingsManager.VisualizationSelectedGridLineAnnotationBackgroundColor);
                annotationDrawingResult.SetAnnotationForeground(settingsManager.VisualizationSelectedGridLineAnnotationForegroundColor);
                annotationDrawingResult.SetAnnotationBorder(settingsManager.VisualizationSelectedGridLineAnnotationBorderColor);
            }
            else
            {
                annotationDrawingResult.SetAnnotationBackground(settingsManager.VisualizationGridLineAnnotationBackgroundColor);
                annotationDrawingResult.SetAnnotationForeground(settingsManager.VisualizationGridLineAnnotationForegroundColor);
                annotationDrawingResult.SetAnnotationBorder(settingsManager.VisualizationGridLineAnnotationBorderColor);
            }
        }

        /// <summary>
        /// Gets the annotation center point.
        /// </summary>
        /// <param name="gridLineDefinition">The grid line definition.</param>
        /// <param name="isSelection">if set to <c>true</c> grid line is selected.</param>
        /// <param name="annotationsRadius">The annotations radius.</param>
        /// <param name="gridLineAnnotationDrawingResults">The grid line annotation drawing results.</param>
        /// <param name="annotationAngle">The annotation angle.</param>
        /// <returns>The annotation center point.</returns>
        private static Point MyGetAnnotationCenterPoint(GridLineDefinitionModel gridLineDefinition, bool isSelection, double annotationsRadius,
            HashSet<IAnnotationDrawingResult> gridLineAnnotationDrawingResults, double annotationAngle)
        {
            Point annotationCenterPoint;

            if (isSelection)
            {
                // First throws when no unselected label has this text; if two labels share the
                // text, the first match found is the one used.
                annotationCenterPoint = PointsConverter.ToPoint2D(gridLineAnnotationDrawingResults
                    .First(item => item.Text == gridLineDefinition.Label).Position);
            }
            else
            {
                // The positions of the labels already placed are passed in, so the new label can
                // be placed with respect to the labels already there.
                annotationCenterPoint = AnnotationsHelper.GetGridLineAnnotationCenterPoint(gridLineDefinition, annotationAngle, annotationsRadius,
                    gridLineAnnotationDrawingResults.Select(item => item.Position).ToList());
            }

            return annotationCenterPoint;
        }

        /// <summary>
        /// Regroups the grid lines.
        /// </summary>
        /// <param name="allGridLines">The all the grid lines.</param>
        /// <param name="darkerGridLines">The grid lines to draw in darker color.</param>
        /// <param name="otherGridLines">The rest of the grid lines to draw.</param>
        private static void MyRegroupGridLines(IEnumerable<GridLineDefinitionModel> allGridLines,
            out IList<GridLineDefinitionModel> darkerGridLines, out IList<GridLineDefinitionModel> otherGridLines)
        {
            // The angles are compared exactly, so a line at 89.9999 degrees is sorted into the
            // other-angle group and never emphasised.
            var xAxisParallelGridLines = allGridLines.Where(item => item.Angle == 0.0).ToList();
            var yAxisParallelGridLines = allGridLines.Where(item => item.Angle == 90.0).ToList();

            var otherAngleGridLines = allGridLines.Where(item => item.Angle != 0.0 && item.Angle != 90.0).ToList();

            darkerGridLines = new List<GridLineDefinitionModel>();
            otherGridLines = new List<GridLineDefinitionModel>(otherAngleGridLines);

            // Without a line at LogicalY 0, every eligible group is counted from its first item in
            // the order given, so which lines get emphasised depends on the input order.
            if (!xAxisParallelGridLines.Any(item => item.LogicalY == 0.0))
            {
                // There is no grid line with LogicalY == 0
                MyRegroupOneTypeOfGridLines(xAxisParallelGridLines, darkerGridLines, otherGridLines, false);
                MyRegroupOneTypeOfGridLines(yAxisParallelGridLines, darkerGridLines, otherGridLines, false);
            }
            else
            {
                var xLinesAboveZero = xAxisParallelGridLines.Where(item => item.LogicalY >= 0.0).ToList();
                // The line at zero falls into both lists because of >= and <=; skipping it in the
                // descending list stops it from being added twice, and counting then moves outward
                // from zero on both sides.
                var xLinesBelowZero = xAxisParallelGridLines.Where(item => item.LogicalY <= 0.0).OrderByDescending(item => item.LogicalY).ToList();

                MyRegroupOneTypeOfGridLines(xLinesAboveZero, darkerGridLines, otherGridLines, false);
                MyRegroupOneTypeOfGridLines(xLinesBelowZero, darkerGridLines, otherGridLines, true);

                var yLinesRightFromZero = yAxisParallelGridLines.Where(item => item.LogicalX >= 0.0).ToList();
                // The vertical lines are only split around zero when a horizontal line sits at
                // zero; the first left line is skipped only when it sits at LogicalX 0.
                var yLinesLeftFromZero = yAxisParallelGridLines.Where(item => item.LogicalX <= 0.0).OrderByDescending(item => item.LogicalX).ToList();

                MyRegroupOneTypeOfGridLines(yLinesRightFromZero, darkerGridLines, otherGridLines, false);
                MyRegroupOneTypeOfGridLines(yLinesLeftFromZero, darkerGridLines, otherGridLines,
                    yLinesLeftFromZero.Any(item => item.LogicalX == 0.0));
            }
        }

        /// <summary>
        /// Regroups one type of the grid lines.
        /// </summary>
        /// <param name="gridLines">The same angle grid lines.</param>
        /// <param name="darkerGridLines">The grid lines to draw in darker color.</param>
        /// <param name="otherGridLines">The rest of the grid lines to draw.</param>
        /// <param name="skipFirstLine">if set to <c>true</c> skip the first line in the grid lines list (zero index).</param>
        private static void MyRegroupOneTypeOfGridLines(List<GridLineDefinitionModel> gridLines, IList<GridLineDefinitionModel> darkerGridLines,
            IList<GridLineDefinitionModel> otherGridLines, bool skipFirstLine)
        {
            // The index is counted from the start of the list even when the first item is skipped,
            // so with a step of 5 the items at 5, 10, ... get emphasised on both sides of zero.
            for (var i = skipFirstLine ? 1 : 0; i < gridLines.Count; i++)
            {
                if (i % GridLinesHelper.DarkerGridLinesStep == 0)
                {
                    darkerGridLines.Add(gridLines[i]);
                }
                else
                {
                    otherGridLines.Add(gridLines[i]);
                }
            }
        }
    }
}
