/*
 * Builds the annotation layer of a grid view: a label bubble for each grid line, plus the
 * connector segments that join labels to their lines. SetupGridLineAnnotation creates and styles
 * one label, places it, and registers it in both the caller's set and the visibility layer. It
 * then returns the label's two connector endpoints. The SetupAnnotationConnectors overloads
 * flatten such endpoint pairs into multiline positions, styled either as ordinary and darker grid
 * lines or as selected ones. A selection flag raises drawn elements to Z 0.09, above every other
 * fixed offset this class uses, and a selected label reuses the position of the unselected label
 * with the same text, so the unselected pass must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Grid;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor
{
    public sealed partial class DrawingResultsManager : IDrawingResultsManager
    {
        /// <summary>
        /// Setups the annotation connectors.
        /// </summary>
        /// <param name="connectors">The connectors.</param>
        /// <param name="darkerConnectors">The darker connectors.</param>
        /// <param name="isSelection">if set to true the connectors are selected.</param>
        /// <param name="drawingResult">The drawing result.</param>
        /// <param name="darkerDrawingResult">The darker drawing result.</param>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupAnnotationConnectors(IEnumerable<Tuple<Point3D, Point3D>> connectors, IEnumerable<Tuple<Point3D, Point3D>> darkerConnectors,
            bool isSelection, IMultilineDrawingResult drawingResult, IMultilineDrawingResult darkerDrawingResult, VisibilityLayer visibilityLayer)
        {
            // Every null check runs before any drawing result is modified, so a call that throws
            // DesigntimeException here leaves all inputs untouched.
            ValidationHelper.IsNotNull(connectors, nameof(connectors), Component.GUIFramework, "{36998391-4776-4B65-9D43-FFE8FB00099E}");
            ValidationHelper.IsNotNull(darkerConnectors, nameof(darkerConnectors), Component.GUIFramework, "{94FA97C6-2101-49E2-99F9-40429431D180}");
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{3C8A5D08-FFD2-428A-8E84-1B3448702D74}");
            ValidationHelper.IsNotNull(darkerDrawingResult, nameof(darkerDrawingResult), Component.GUIFramework, "{820ACBB2-2032-4841-9E47-EA05A12EC500}");
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{AD01EDF1-77D6-4F4A-B0BE-5AEFB3329E88}");

            // Setup darker drawing results
            darkerDrawingResult.LineColor = settingsManager.VisualizationDarkerGridLineColor;
            // The darker result always gets darker-grid styling and the other result plain grid
            // styling; in this overload isSelection changes only the height, never the colour.
            darkerDrawingResult.LineThickness = settingsManager.VisualizationDarkerGridLineThickness;

            drawingResult.LineColor = settingsManager.VisualizationGridLineColor;
            drawingResult.LineThickness = settingsManager.VisualizationGridLineThickness;

            // Selected connectors sit at Z 0.09, the same height as selected labels in
            // SetupGridLineAnnotation; unselected ones lie at 0.
            double offsetOfAnnotationConnectors = isSelection
                ? 0.09
                : 0;

            // Each connector tuple becomes two consecutive points, start then end, so 3 connectors
            // yield 6 positions ordered (a1, b1, a2, b2, a3, b3); the capacity is preset to that
            // size.
            var transformedConnectors = new List<Point3D>(connectors.Count() * 2);

            foreach (var connector in connectors)
            {
                transformedConnectors.Add(PointsConverter.SetZ(connector.Item1, offsetOfAnnotationConnectors));
                transformedConnectors.Add(PointsConverter.SetZ(connector.Item2, offsetOfAnnotationConnectors));
            }

            // The result is added to the layer first and then given its positions; the darker
            // result below follows the same order.
            visibilityLayer.Add(drawingResult);
            drawingResult.Positions = transformedConnectors;

            var transformedDarkerConnectors = new List<Point3D>(connectors.Count() * 2);

            // Darker connectors use the same height offset as the normal ones, so both sets share
            // one plane.
            foreach (var connector in darkerConnectors)
            {
                transformedDarkerConnectors.Add(PointsConverter.SetZ(connector.Item1, offsetOfAnnotationConnectors));
                transformedDarkerConnectors.Add(PointsConverter.SetZ(connector.Item2, offsetOfAnnotationConnectors));
            }

            visibilityLayer.Add(darkerDrawingResult);
            darkerDrawingResult.Positions = transformedDarkerConnectors;
        }

        /// <summary>
        /// Setups the annotation connectors.
        /// </summary>
        /// <param name="connectors">The connectors.</param>
        /// <param name="isSelection">if set to true the connectors are selected.</param>
        /// <param name="drawingResult">The drawing result.</param>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public void SetupAnnotationConnectors(IEnumerable<Tuple<Point3D, Point3D>> connectors, bool isSelection, IMultilineDrawingResult drawingResult, VisibilityLayer visibilityLayer)
        {
            ValidationHelper.IsNotNull(connectors, nameof(connectors), Component.GUIFramework, "{36998391-4776-4B65-9D43-FFE8FB00099E}");
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{3C8A5D08-FFD2-428A-8E84-1B3448702D74}");
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{AD01EDF1-77D6-4F4A-B0BE-5AEFB3329E88}");

            // Unlike the four-result overload, the selection flag here switches colour and
            // thickness between the selected-grid and plain-grid settings.
            if (isSelection)
            {
                drawingResult.LineColor = settingsManager.VisualizationSelectedGridLineColor;
                drawingResult.LineThickness = settingsManager.VisualizationSelectedGridLineThickness;
            }
            else
            {
                drawingResult.LineColor = settingsManager.VisualizationGridLineColor;
                drawingResult.LineThickness = settingsManager.VisualizationGridLineThickness;
            }

            // Same height rule as the other overload: 0.09 when selected, 0 otherwise.
            double offsetOfAnnotationConnectors = isSelection
                ? 0.09
                : 0;

            var transformedConnectors = new List<Point3D>(connectors.Count() * 2);

            foreach (var connector in connectors)
            {
                transformedConnectors.Add(PointsConverter.SetZ(connector.Item1, offsetOfAnnotationConnectors));
                transformedConnectors.Add(PointsConverter.SetZ(connector.Item2, offsetOfAnnotationConnectors));
            }

            visibilityLayer.Add(drawingResult);
            drawingResult.Positions = transformedConnectors;
        }

        /// <summary>
        /// Setups the grid line annotation.
        /// </summary>
        /// <param name="gridLine">The grid line.</param>
        /// <param name="isSelection">if set to <c>true</c> the grid line is selected.</param>
        /// <param name="visibilityLayer">The visibility layer.</param>
        /// <param name="annotationsRadius">The annotations radius.</param>
        /// <param name="drawingResults">The drawing results.</param>
        /// <param name="selectionDrawingResults">The selection drawing results.</param>
        /// <returns>The annotation's connector points.</returns>
        /// <exception cref="DesigntimeException">If any param has invalid value.</exception>
        public Tuple<Point3D, Point3D> SetupGridLineAnnotation(GridLineDefinitionModel gridLine, bool isSelection, VisibilityLayer visibilityLayer, double annotationsRadius,
            HashSet<IAnnotationDrawingResult> drawingResults, HashSet<IAnnotationDrawingResult> selectionDrawingResults)
        {
            ValidationHelper.IsNotNull(gridLine, nameof(gridLine), Component.GUIFramework, "{2DF00D00-E7F2-48F9-B289-6F3D5E4E717D}");
            ValidationHelper.IsNotNull(visibilityLayer, nameof(visibilityLayer), Component.GUIFramework, "{2220126D-8A26-4BA2-AFE7-6B9611EB122B}");
            ValidationHelper.IsNotNull(drawingResults, nameof(drawingResults), Component.GUIFramework, "{B6DEA42C-555C-4B81-BDE8-C7D1640D472A}");
            ValidationHelper.IsNotNull(selectionDrawingResults, nameof(selectionDrawingResults), Component.GUIFramework, "{4DF98877-512D-45B1-BABD-98EF3A5745C0}");

            // The new label goes into the selection set when selected, otherwise into the plain
            // set; only the plain set is read back for positioning.
            var annotationDrawingResults = isSelection
                ? selectionDrawingResults
                : drawingResults;

            // Unselected labels sit at 0.016 and selected ones at 0.09, so a selected label is
            // drawn above its unselected twin at the same X and Y.
            const double AnnotationAdditionalVerticalOffset = 0.016;
            var offsetOfSelection = isSelection
                ? 0.09
                : AnnotationAdditionalVerticalOffset;

            // Create annotation
            var annotationDrawingResult = drawingResultsFactory.CreateAnnotationDrawingResult();
            // Text, radius and colours are assigned between BeginInit and EndInit, and the
            // position is set before EndInit as well.
            annotationDrawingResult.BeginInit();
            annotationDrawingResult.Text = gridLine.Label;
            annotationDrawingResult.SetAnnotationRadius(annotationsRadius);
            // MyApplyGridLineAnnotationColors picks either the selected background, foreground and
            // border settings or the plain ones.
            MyApplyGridLineAnnotationColors(annotationDrawingResult, isSelection);

            // The angle is computed once and reused for both the centre point and the connector
            // endpoints, so the label and its connectors agree.
            double annotationAngle = AnnotationsHelper.GetGridLineAnnotationAngle(gridLine);
            // The plain drawingResults set is passed even when selected. In that case the centre
            // is copied from the first plain label whose Text equals gridLine.Label; First throws
            // InvalidOperationException if none exists, and with duplicate labels the match
            // depends on set order. When not selected, AnnotationsHelper receives the positions of
            // all labels already placed.
            var annotationCenterPoint = MyGetAnnotationCenterPoint(gridLine, isSelection, annotationsRadius, drawingResults, annotationAngle);

            // Only X and Y come from the computed centre; Z is the selection-dependent offset
            // chosen above.
            annotationDrawingResult.Position = new Point3D(annotationCenterPoint.X, annotationCenterPoint.Y, offsetOfSelection);
            annotationDrawingResult.EndInit();

            // Registering the label in the set matters for later calls: later unselected calls see
            // its position, and a later selected call can find it by its text.
            annotationDrawingResults.Add(annotationDrawingResult);
            visibilityLayer.Add(annotationDrawingResult);

            // The endpoints are derived from the same centre, angle and radius used for the label,
            // and are returned as a pair shaped like the tuples SetupAnnotationConnectors takes.
            return AnnotationsHelper.GetGridLineAnnotationConnectorPoints(gridLine, annotationCenterPoint, annotationAngle, annotationsRadius);
        }
    }
}
