namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows.Media;
    using Geometry.Helpers;
    using GUI.DesktopControls.Basic;
    using GUI.DesktopControls.Data;
    using GUI.Framework.Model;
    using GUI.Framework.Model.Entities;
    using GUI.Framework.ModelEditor.Infrastructure;
    using GUI.Framework.Tools;
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using MeldaZa.CoreAssets.Infrastructure.Data;

    /// <summary>
    /// Implementation of the drawing results manager service - the IDrawingResultsManager implementation.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed partial class DrawingResultsManager : IDrawingResultsManager
    {
        /// <summary>
        /// The settings manager service.
        /// </summary>
        private readonly IBasicSettingsManager settingsManager;

        /// <summary>
        /// The drawing results factory.
        /// </summary>
        private readonly IDrawingResultsFactory drawingResultsFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawingResultsManager"/> class.
        /// </summary>
        /// <param name="settingsManager">The settings manager service.</param>
        /// <param name="drawingResultsFactory">The drawing results factory.</param>
        public DrawingResultsManager(IBasicSettingsManager settingsManager, IDrawingResultsFactory drawingResultsFactory)
        {
            this.settingsManager = settingsManager;
            this.drawingResultsFactory = drawingResultsFactory;
        }

        /// <summary>
        /// Setups the grid lines.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="drawingResult">The drawing result displaying grid lines.</param>
        /// <param name="gridLines">The grid lines.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupGridLines(VisibilityLayer visibilityLayer, IMultilineDrawingResult drawingResult, IEnumerable<GridLineDefinitionModel> gridLines)
        {
            // Each setup method checks every argument before touching anything, so a null argument
            // leaves the layer and the drawing results unchanged.
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{BEB08E4F-C4A8-48E9-8F27-F472656F1801}");
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{0594CD5A-CF6F-4427-8981-7F3A3F5C58FC}");
            ValidationHelper.IsNotNull(gridLines, nameof(gridLines), Component.GUIFramework, "{9F6DA546-DBE8-4EBE-9B4D-305586059C50}");

            // Colour and thickness come from user settings on every call, so a change in settings
            // shows up the next time the grid is set up.
            drawingResult.LineColor = settingsManager.VisualizationGridLineColor;
            drawingResult.LineThickness = settingsManager.VisualizationGridLineThickness;

            // The result is added even when there are no grid lines, in which case it is left with
            // an empty position list.
            visibilityLayer.Add(drawingResult);

            // Positions are consumed in pairs, start then end, one pair per grid line; two grid
            // lines give four points and two segments.
            drawingResult.Positions = PointsConverter.ToPoints3D(gridLines.SelectMany(item => new[] { item.GridLineData.LineSegment.StartPoint, item.GridLineData.LineSegment.EndPoint }));
        }

        /// <summary>
        /// Setups the grid lines.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="darkerGridLinesDrawingResult">The drawing result displaying darker grid lines.</param>
        /// <param name="gridLinesDrawingResult">The drawing result displaying grid lines.</param>
        /// <param name="gridLines">The grid lines.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupGridLines(VisibilityLayer visibilityLayer, IMultilineDrawingResult darkerGridLinesDrawingResult, IMultilineDrawingResult gridLinesDrawingResult, IEnumerable<GridLineDefinitionModel> gridLines)
        {
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{3E15BEBD-7EC5-4C26-80C0-34BF72D863BD}");
            ValidationHelper.IsNotNull(darkerGridLinesDrawingResult, nameof(darkerGridLinesDrawingResult), Component.GUIFramework, "{DE4EF806-CE0A-45BD-B4DF-7C78E0E67E12}");
            ValidationHelper.IsNotNull(gridLinesDrawingResult, nameof(gridLinesDrawingResult), Component.GUIFramework, "{D304C355-5984-45AF-B383-7FA75C924C81}");
            ValidationHelper.IsNotNull(gridLines, nameof(gridLines), Component.GUIFramework, "{1B933982-99CD-4E5F-8EDE-F42CE6A68B13}");

            // Darker lines are the emphasised lines that come every few lines; they take their own
            // colour and thickness so they stand out from the ordinary lines.
            darkerGridLinesDrawingResult.LineColor = settingsManager.VisualizationDarkerGridLineColor;
            darkerGridLinesDrawingResult.LineThickness = settingsManager.VisualizationDarkerGridLineThickness;

            gridLinesDrawingResult.LineColor = settingsManager.VisualizationGridLineColor;
            gridLinesDrawingResult.LineThickness = settingsManager.VisualizationGridLineThickness;

            // Both results are always added, even when one of the groups ends up empty.
            visibilityLayer.Add(darkerGridLinesDrawingResult);
            visibilityLayer.Add(gridLinesDrawingResult);

            // This splits the lines so that each one lands in exactly one of the two groups; lines
            // at angles other than 0 or 90 are never emphasised.
            MyRegroupGridLines(gridLines, out IList<GridLineDefinitionModel> darkerGridLines, out IList<GridLineDefinitionModel> otherGridLines);

            darkerGridLinesDrawingResult.Positions = PointsConverter.ToPoints3D(darkerGridLines.SelectMany(item => new[] { item.GridLineData.LineSegment.StartPoint, item.GridLineData.LineSegment.EndPoint }));
            gridLinesDrawingResult.Positions = PointsConverter.ToPoints3D(otherGridLines.SelectMany(item => new[] { item.GridLineData.LineSegment.StartPoint, item.GridLineData.LineSegment.EndPoint }));
        }

        /// <summary>
        /// Setups the selected grid lines.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="drawingResult">The drawing result displaying selected grid lines.</param>
        /// <param name="selectedGridLines">The selected grid lines.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupSelectedGridLines(VisibilityLayer visibilityLayer, IMultilineDrawingResult drawingResult, HashSet<GridLineDefinitionModel> selectedGridLines)
        {
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{C8BCF897-1022-4DB4-94AE-F37F0646A545}");
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{C8BCF897-1022-4DB4-94AE-F37F0646A545}");
            ValidationHelper.IsNotNull(selectedGridLines, nameof(selectedGridLines), Component.GUIFramework, "{3DC09C7B-0B21-47A7-AA2E-27AE610113C6}");

            // An empty selection takes the result off the layer rather than leaving an empty one
            // there.
            if (selectedGridLines.Any())
            {
                drawingResult.LineColor = settingsManager.VisualizationSelectedGridLineColor;
                drawingResult.LineThickness = settingsManager.VisualizationSelectedGridLineThickness;

                visibilityLayer.Add(drawingResult);
                // The 0.032 height puts the selected lines above the ordinary grid lines, so the
                // highlight is drawn on top.
                drawingResult.Positions = PointsConverter.ToPoints3D(selectedGridLines.SelectMany(item => new[] { item.GridLineData.LineSegment.StartPoint, item.GridLineData.LineSegment.EndPoint }), 0.032);
            }
            else
            {
                visibilityLayer.Remove(drawingResult);
            }
        }

        /// <summary>
        /// Setups the linear objects.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="linesDrawingResult">The drawing result displaying linear objects.</param>
        /// <param name="nodesDrawingResult">The drawing result displaying nodes of linear objects.</param>
        /// <param name="linearObjects">The linear objects.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupLinearObjects(VisibilityLayer visibilityLayer, IMultilineDrawingResult linesDrawingResult, IPointsDrawingResult nodesDrawingResult, IEnumerable<LinearObject> linearObjects)
        {
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{9B7A3E99-0762-4233-BD3B-D5CC21372973}");
            ValidationHelper.IsNotNull(linesDrawingResult, nameof(linesDrawingResult), Component.GUIFramework, "{9B7A3E99-0762-4233-BD3B-D5CC21372973}");
            ValidationHelper.IsNotNull(nodesDrawingResult, nameof(nodesDrawingResult), Component.GUIFramework, "{54EF9A98-E4E1-4820-B7D1-668258852DB2}");
            ValidationHelper.IsNotNull(linearObjects, nameof(linearObjects), Component.GUIFramework, "{1D547871-0377-4D15-81D3-59C1A416B298}");

            // With no linear objects, both the lines and their nodes are removed, so no stale
            // geometry from an earlier call is left on screen.
            if (!linearObjects.Any())
            {
                visibilityLayer.Remove(linesDrawingResult);
                visibilityLayer.Remove(nodesDrawingResult);

                return;
            }

            linesDrawingResult.LineColor = settingsManager.VisualizationDefaultLinearObjectColor;
            linesDrawingResult.LineThickness = settingsManager.VisualizationDefaultLinearObjectThickness;

            // The 0.02 height keeps the lines above the grid; the nodes go at 0.022 and the
            // selected lines also at 0.022, both a step higher.
            List<Point3D> lineTransformedPoints = MyGetMultilinePoints(linearObjects, 0.02);

            visibilityLayer.Add(linesDrawingResult);
            linesDrawingResult.Positions = lineTransformedPoints;

            nodesDrawingResult.PointColor = settingsManager.VisualizationShapeVertexColor;
            nodesDrawingResult.PointSize = settingsManager.VisualizationShapeVertexSize;

            visibilityLayer.Add(nodesDrawingResult);
            // Distinct collapses the endpoints that neighbouring objects share into one node, and
            // SetZ lifts each node to 0.022 so it is drawn over its lines.
            nodesDrawingResult.Points = PointsConverter.SetZ(lineTransformedPoints.Distinct(), 0.022);
        }

        /// <summary>
        /// Setups the orthogonal fences.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="linesDrawingResult">The drawing result displaying orthogonal fences.</param>
        /// <param name="linearObjects">The linear objects.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupOrthogonalFences(VisibilityLayer visibilityLayer, IDashedMultilineDrawingResult linesDrawingResult, IEnumerable<LinearObject> linearObjects)
        {
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{D0AE7483-6A04-489A-9ABA-AF045E2D3E24}");
            ValidationHelper.IsNotNull(linesDrawingResult, nameof(linesDrawingResult), Component.GUIFramework, "{E1086308-17FE-427D-BB17-55461B0FA005}");
            ValidationHelper.IsNotNull(linearObjects, nameof(linearObjects), Component.GUIFramework, "{54AF1DD8-0EEE-481B-83FA-CCE0A62AC4EB}");

            if (!linearObjects.Any())
            {
                visibilityLayer.Remove(linesDrawingResult);

                return;
            }

            // The orange colour and 1.5 thickness are fixed here and do not come from user
            // settings.
            linesDrawingResult.LineColor = Colors.Orange;
            linesDrawingResult.LineThickness = 1.5;

            // These use the same 0.02 height as the ordinary linear objects.
            List<Point3D> lineTransformedPoints = MyGetMultilinePoints(linearObjects, 0.02);

            visibilityLayer.Add(linesDrawingResult);
            linesDrawingResult.Positions = lineTransformedPoints;
        }

        /// <summary>
        /// Setups the selected linear objects.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="drawingResult">The drawing result displaying selected linear objects.</param>
        /// <param name="selectedLinearObjects">The selected linear objects.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupSelectedLinearObjects(VisibilityLayer visibilityLayer, IMultilineDrawingResult drawingResult, HashSet<LinearObject> selectedLinearObjects)
        {
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{B6737611-5F5A-4E60-9C52-9D587C2EACA3}");
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{FAB44EB6-9596-4D60-BDE7-63C9000CBEE3}");
            ValidationHelper.IsNotNull(selectedLinearObjects, nameof(selectedLinearObjects), Component.GUIFramework, "{9DEF3E80-DEC0-40D4-ABF5-B3722096AE34}");

            if (selectedLinearObjects.Any())
            {
                drawingResult.LineColor = settingsManager.VisualizationSelectedShapeEdgeColor;
                // The thickness is the ordinary linear-object thickness; only the colour marks the
                // selection, and the 0.022 height keeps it over the unselected lines.
                drawingResult.LineThickness = settingsManager.VisualizationDefaultLinearObjectThickness;

                visibilityLayer.Add(drawingResult);
                drawingResult.Positions = MyGetMultilinePoints(selectedLinearObjects, 0.022);
            }
            else
            {
                visibilityLayer.Remove(drawingResult);
            }
        }

        /// <summary>
        /// Setups the custom nodes.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="drawingResult">The drawing result displaying custom nodes.</param>
        /// <param name="customNodes">The custom nodes.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupCustomNodes(VisibilityLayer visibilityLayer, IPointsDrawingResult drawingResult, IList<NodeModel> customNodes)
        {
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{C3AE4F00-C8E4-464E-8DDF-F3304D7D168B}");
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{F7E20E58-E0A4-4BD2-8AEC-4ACF36ACC90F}");
            ValidationHelper.IsNotNull(customNodes, nameof(customNodes), Component.GUIFramework, "{DADF0AB9-A54E-4767-BBDA-9424B7A690BD}");

            drawingResult.PointColor = settingsManager.VisualizationDefaultCustomNodeColor;
            drawingResult.PointSize = settingsManager.VisualizationDefaultCustomNodeSize;
            // Points are assigned before the empty check, so an empty list clears the result's
            // points and the result is also removed from the layer.
            drawingResult.Points = PointsConverter.ToPoints3D(customNodes.Select(item => item.Location), 0.024);

            if (customNodes.Any())
            {
                // The 0.024 height puts custom nodes above linear-object nodes, which sit at
                // 0.022.
                visibilityLayer.Add(drawingResult);
            }
            else
            {
                visibilityLayer.Remove(drawingResult);
            }
        }

        /// <summary>
        /// Removes the custom nodes.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="drawingResult">The drawing result displaying custom nodes.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void RemoveCustomNodes(VisibilityLayer visibilityLayer, IPointsDrawingResult drawingResult)
        {
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{DADF07F2-5720-4FE7-A779-D03FD71827C8}");
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{18550153-A8F5-4389-83F3-7CFEC0A1BC37}");

            visibilityLayer.Remove(drawingResult);
        }

        /// <summary>
        /// Setups the highlighted nodes.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="drawingResult">The drawing result displaying highlighted nodes.</param>
        /// <param name="customNodes">The highlighted nodes.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupHighlightedNodes(VisibilityLayer visibilityLayer, IPointsDrawingResult drawingResult, IList<NodeModel> customNodes)
        {
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{C3AE4F00-C8E4-464E-8DDF-F3304D7D168B}");
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{F7E20E58-E0A4-4BD2-8AEC-4ACF36ACC90F}");
            ValidationHelper.IsNotNull(customNodes, nameof(customNodes), Component.GUIFramework, "{DADF0AB9-A54E-4767-BBDA-9424B7A690BD}");

            drawingResult.PointColor = settingsManager.VisualizationDefaultHighlightedNodeColor;
            drawingResult.PointSize = settingsManager.VisualizationDefaultCustomNodeSize;
            // Highlighted nodes share the custom-node size and the 0.024 height and differ only in
            // colour; a result passed to both methods shows whichever call ran last.
            drawingResult.Points = PointsConverter.ToPoints3D(customNodes.Select(item => item.Location), 0.024);

            if (customNodes.Any())
            {
                visibilityLayer.Add(drawingResult);
            }
            else
            {
                visibilityLayer.Remove(drawingResult);
            }
        }

        /// <summary>
        /// Setups the selected custom nodes.
        /// </summary>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="drawingResult">The drawing result displaying selected custom nodes.</param>
        /// <param name="selectedCustomNodes">The selected custom nodes.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupSelectedCustomNodes(VisibilityLayer visibilityLayer, IPointsDrawingResult drawingResult, HashSet<Point> selectedCustomNodes)
        {
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{0BE99447-D5BC-4C23-A496-5AB449D79790}");
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{12FD6D26-B00C-410E-87A4-D16BBB974592}");
            ValidationHelper.IsNotNull(selectedCustomNodes, nameof(selectedCustomNodes), Component.GUIFramework, "{137A542F-75A8-449C-94C1-014A5B480355}");

            if (selectedCustomNodes.Any())
            {
                drawingResult.PointColor = settingsManager.VisualizationSelectedCustomNodeColor;
                drawingResult.PointSize = settingsManager.VisualizationDefaultCustomNodeSize;

                visibilityLayer.Add(drawingResult);
                // The 0.034 height keeps selected nodes above the selected grid lines, which sit
                // at 0.032, and above all other nodes.
                drawingResult.Points = PointsConverter.ToPoints3D(selectedCustomNodes, 0.034);
            }
            else
            {
                visibilityLayer.Remove(drawingResult);
            }
        }

        /// <summary>
        /// Prepares the polygons drawing data.
        /// </summary>
        /// <param name="shapeDataModel">The shape data model.</param>
        /// <param name="zCoordinateOfShape">The z-coordinate of shape.</param>
        /// <param name="zCoordinateOfEdge">The z-coordinate of edge.</param>
        /// <param name="zCoordinateOfNode">The z-coordinate of node.</param>
        /// <param name="outerEdgeColor">Color of the outer edge.</param>
        /// <param name="fillColor">Color of the fill.</param>
        /// <returns>The polygons drawing data.</returns>
        public PolygonsDrawingData PreparePolygonsDrawingData(ShapeDataModel shapeDataModel, double zCoordinateOfShape, double zCoordinateOfEdge, double zCoordinateOfNode, Color? outerEdgeColor = null, Color? fillColor = null)
        {
            ValidationHelper.IsNotNull(shapeDataModel, nameof(shapeDataModel), Component.GUIFramework, "{E74ECDCC-128C-4DCE-9DDA-51162B5A7C6D}");

            // If an argument is null, setup the default value
            if (!fillColor.HasValue)
            {
                fillColor = settingsManager.VisualizationShapeFillColor;
            }

            if (!outerEdgeColor.HasValue)
            {
                outerEdgeColor = settingsManager.VisualizationShapeEdgeColor;
            }

            var edgeThickness = settingsManager.VisualizationShapeEdgeThickness;
            // One line format is shared by outer and inner edges, so opening outlines look the
            // same as outer outlines.
            var lineFormat = new LineFormat(outerEdgeColor.Value, edgeThickness);

            // This method takes its vertex size and colour from the additional-figure settings,
            // while the with-nodes variant uses the shape-vertex settings.
            var pointSize = settingsManager.VisualizationAdditionalFigureVertexSize;
            var pointColor = settingsManager.VisualizationAdditionalFigureVertexColor;

            // Each polygon keeps its IsOpening flag, so openings can be told apart from outer
            // surfaces in the drawing data.
            return new PolygonsDrawingData(shapeDataModel.Polygons.Select(item => new PolygonDrawingData(item.Points2D, item.IsOpening)).ToList())
            {
                OuterLinesFormat = lineFormat,
                InnerLinesFormat = lineFormat,
                OuterSurfacesFillColor = fillColor,
                VerticalOffsetOfShape = zCoordinateOfShape,
                VerticalOffsetOfEdge = zCoordinateOfEdge,
                VerticalOffsetOfNode = zCoordinateOfNode,
                PointSize = pointSize,
                PointColor = pointColor,
            };
        }

        /// <summary>
        /// Prepares the polygons with nodes drawing data.
        /// </summary>
        /// <param name="shapeDataModel">The shape data model.</param>
        /// <param name="zCoordinateOfShape">The z-coordinate of shape.</param>
        /// <param name="zCoordinateOfEdge">The z-coordinate of edge.</param>
        /// <param name="zCoordinateOfNode">The z-coordinate of node.</param>
        /// <param name="outerEdgeColor">Color of the outer edge.</param>
        /// <param name="fillColor">Color of the fill.</param>
        /// <returns>The polygons drawing data.</returns>
        public PolygonsDrawingData PreparePolygonsWithNodesDrawingData(ShapeDataModel shapeDataModel, double zCoordinateOfShape, double zCoordinateOfEdge, double zCoordinateOfNode, Color? outerEdgeColor = null, Color? fillColor = null)
        {
            ValidationHelper.IsNotNull(shapeDataModel, nameof(shapeDataModel), Component.GUIFramework, "{E74ECDCC-128C-4DCE-9DDA-51162B5A7C6D}");

            // If an argument is null, setup the default value
            if (!fillColor.HasValue)
            {
                fillColor = settingsManager.VisualizationShapeFillColor;
            }

            if (!outerEdgeColor.HasValue)
            {
                outerEdgeColor = settingsManager.VisualizationShapeEdgeColor;
            }

            var edgeThickness = settingsManager.VisualizationShapeEdgeThickness;
            var lineFormat = new LineFormat(outerEdgeColor.Value, edgeThickness);

            // This is the only part that differs from PreparePolygonsDrawingData: the vertices use
            // the shape-vertex settings.
            var pointSize = settingsManager.VisualizationShapeVertexSize;
            var pointColor = settingsManager.VisualizationShapeVertexColor;

            return new PolygonsDrawingData(shapeDataModel.Polygons.Select(item => new PolygonDrawingData(item.Points2D, item.IsOpening)).ToList())
            {
                OuterLinesFormat = lineFormat,
                InnerLinesFormat = lineFormat,
                OuterSurfacesFillColor = fillColor,
                VerticalOffsetOfShape = zCoordinateOfShape,
                VerticalOffsetOfEdge = zCoordinateOfEdge,
                VerticalOffsetOfNode = zCoordinateOfNode,
                PointSize = pointSize,
                PointColor = pointColor,
            };
        }

        /// <summary>
        /// Prepares the additional figures drawing data.
        /// </summary>
        /// <param name="shapeDataModel">The shape data model.</param>
        /// <param name="zCoordinateOfShape">The z-coordinate of shape.</param>
        /// <param name="zCoordinateOfEdge">The z-coordinate of edge.</param>
        /// <param name="zCoordinateOfNode">The z-coordinate of node.</param>
        /// <param name="outerEdgeColor">Color of the outer edge.</param>
        /// <param name="fillColor">Color of the fill.</param>
        /// <returns>The polygons drawing data.</returns>
        public PolygonsDrawingData PrepareAdditionalFiguresDrawingData(ShapeDataModel shapeDataModel, double zCoordinateOfShape, double zCoordinateOfEdge, double zCoordinateOfNode, Color? outerEdgeColor = null, Color? fillColor = null)
        {
            ValidationHelper.IsNotNull(shapeDataModel, nameof(shapeDataModel), Component.GUIFramework, "{E74ECDCC-128C-4DCE-9DDA-51162B5A7C6D}");

            // If an argument is null, setup the default value
            if (!fillColor.HasValue)
            {
                // Every default here comes from the additional-figure settings, so these figures
                // are styled apart from ordinary shapes.
                fillColor = settingsManager.VisualizationAdditionalFigureFillColor;
            }

            if (!outerEdgeColor.HasValue)
            {
                outerEdgeColor = settingsManager.VisualizationAdditionalFigureEdgeColor;
            }

            var edgeThickness = settingsManager.VisualizationAdditionalFigureEdgeThickness;
            var lineFormat = new LineFormat(outerEdgeColor.Value, edgeThickness);

            var pointSize = settingsManager.VisualizationAdditionalFigureVertexSize;
            var pointColor = settingsManager.VisualizationAdditionalFigureVertexColor;

            return new PolygonsDrawingData(shapeDataModel.Polygons.Select(item => new PolygonDrawingData(item.Points2D, item.IsOpening)).ToList())
            {
                OuterLinesFormat = lineFormat,
                InnerLinesFormat = lineFormat,
                OuterSurfacesFillColor = fillColor,
                VerticalOffsetOfShape = zCoordinateOfShape,
                VerticalOffsetOfEdge = zCoordinateOfEdge,
                VerticalOffsetOfNode = zCoordinateOfNode,
                PointSize = pointSize,
                PointColor = pointColor,
            };
        }
    }
}
