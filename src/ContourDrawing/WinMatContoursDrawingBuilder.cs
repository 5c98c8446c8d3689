/*
 * Turns a solved mat result into colored contour geometry. For each analytical mesh element it
 * loads the element's corner and center values and splits the element into four triangles that fan
 * out from its center. For every legend band it then cuts each triangle down to the part whose
 * values fall inside that band. Draw drives the pass, FillPositionalPolygons resets four reused
 * ContourCell triangles for each element, and CreateDrawingPolygon maps each triangle's band case
 * to a polygon. Elements flagged by the soil or slab checks get a diagonal hatch, and missing or
 * invalid ones get one flat fill instead of contours.
 */
using MeshUtilities;
using Model;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Localizer;
using System.Collections.Generic;
using System.Drawing;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace ContourDrawing
{
    /// <summary>
    /// Holds no per-call state besides the filledCase constant. All working data lives in locals of
    /// Draw and in the returned ContoursDrawingData.
    /// </summary>
    internal sealed class WinMatContoursDrawingBuilder
    {
        /// <summary>
        /// A triangle in this case lies entirely within the current legend band. When all four
        /// triangles of an element match it, the element is drawn as one quadrilateral instead of
        /// four pieces.
        /// </summary>
        private const CellCase filledCase = CellCase.AllInside;

        /// <summary>
        /// Builds a fresh ContoursDrawingData for the selected result. Elements are visited row by
        /// row, with yIdx outer and xIdx inner. Within one element, legend bands are handled in
        /// legend order, so result.Elements holds each element's polygons grouped by band in that
        /// order.
        /// </summary>
        public ContoursDrawingData Draw(SolverInterop interop, SolverInteropContext context, ContoursDrawingParameters parameters)
        {
            var type = parameters.Selected;
            var subType = parameters.SubSelection;
            var selectionType = parameters.SelectionType;

            // A Selected value outside 0 to 254, for example -1 or 255, skips all loading and
            // returns the shared ContoursDrawingData.Invalid instance.
            if (type >= 0 && type <= 254)
            {
                ContoursDrawingData result = new ContoursDrawingData(parameters);

                ResultGrid locationResultData = ContoursDrawingEngineHelper.LoadContourResult(interop, context, type, subType, selectionType);
                ContourRenderInfo displacementsResultData = ContoursDrawingEngineHelper.PrepareContourData(interop, context, parameters, locationResultData);
                // The displacement range is stored in display units by multiplying the raw solver
                // extremes by the displacement data's own conversion factor. That factor is
                // separate from the contour scaleFactor computed below.
                result.DisplacementMaxValue = displacementsResultData.Max * displacementsResultData.UnitConversion;
                result.DisplacementMinValue = displacementsResultData.Min * displacementsResultData.UnitConversion;

                // Entries 2 and 3 of contour_value are read as the raw maximum and minimum of the
                // selected result. They stay in solver units until they are multiplied by
                // scaleFactor.
                float maxValue = locationResultData.contour_value[2];
                float minValue = locationResultData.contour_value[3];

                // The factor is derived from the selection and the raw range. It is applied both
                // to the legend range and to every nodal value, so bands and element values are
                // compared in the same units.
                float scaleFactor = ContoursDrawingEngineHelper.GetUnitConversionFactor(result, context, (short)selectionType, type, (short)subType, minValue, maxValue);

                ContourColorScheme colorScheme = ContoursDrawingEngineHelper.CreateContourTable(parameters.ColorTable);

                // Example: a raw min of -2 and max of 8 with scaleFactor 0.5 give a range of -1 to
                // 4. BuildLegendItems is handed these stored values, so they are set before it is
                // called.
                result.MinValue = minValue * scaleFactor;
                result.MaxValue = maxValue * scaleFactor;
                bool isDiscontinuousLegend;
                // isDiscontinuousLegend comes out of the legend build and is handed to every
                // triangle's Setup for each element.
                List<ContourLegendItem> legendItems = ContoursDrawingEngineHelper.BuildLegendItems(result, colorScheme, result.MinValue, result.MaxValue, out isDiscontinuousLegend);

                int elementsCountX = context.Analytical.Lines.CountX;
                int elementsCountY = context.Analytical.Lines.CountY;

                // Counts only elements that pass the null and slab-label checks, so it is a
                // position in the result lists, not in the grid. For example, in a 3 by 2 grid
                // with one null cell, the five remaining elements use indices 0 to 4.
                int resultIdx = 0;
                LineGrid grid = context.Analytical.Lines;

                // These flags limit each of the two hatch warnings to one entry per Draw call,
                // however many elements are flagged.
                bool missingSymbolsElementFound = false;
                bool badSoilBearingFound = false;

                // The four triangles are allocated once and reused for every element.
                // FillPositionalPolygons must run for the current element before any ComputeCase
                // or CreateDrawingPolygon call on them.
                ContourCell bottomPolygon = new ContourCell("Bottom");
                ContourCell leftPolygon = new ContourCell("Left");
                ContourCell topPolygon = new ContourCell("Top");
                ContourCell rightPolygon = new ContourCell("Right");

                ListHelper.EnsureTotalCapacity(result.Elements, context.Analytical.NumberOfElements * 4 * 3); // reserve space for n_elements * 4 contour polygons * 3 points

                for (int yIdx = 0; yIdx < elementsCountY; yIdx++)
                {
                    for (int xIdx = 0; xIdx < elementsCountX; xIdx++)
                    {
                        MeshElement element = context.Analytical.GetElementAt(xIdx, yIdx);
                        // Grid positions without an element produce no output and do not advance
                        // resultIdx.
                        if (element == null)
                            continue;

                        // Elements without a slab label are skipped the same way and also do not
                        // consume a result index.
                        if (element.ModelShape?.SlabLabel == null)
                            continue;

                        // Element's ID is not always equal to the loop counter.
                        var elementId = element.Id;

                        // Both result sets are read at the same resultIdx. They must therefore
                        // list elements in the same order as this row-by-row loop visits them.
                        MatResult valueResult = locationResultData.GetResult(resultIdx);
                        MatResult displacementResult = displacementsResultData.Contours.GetResult(resultIdx);

                        ContoursDrawingEngineHelper.ComputeElementDisplacementValues(element, displacementResult, displacementsResultData.UnitConversion, result);

                        // The returned corner and center values are already multiplied by
                        // scaleFactor, so they can be compared directly with the scaled legend
                        // bounds.
                        CornerValues elementNodalValue = ContoursDrawingEngineHelper.ComputeElementNodalValues(element, valueResult, scaleFactor, result);

                        bool valueMissing = ContoursDrawingBuilder.HasNoSoilDefined(context, element, (short)parameters.SelectionType, (short)parameters.SubSelection, parameters.Selected);
                        bool badSoilBearing = ContoursDrawingBuilder.IsSoilPressureExceeded(interop, context, element.Id, (short)parameters.SelectionType, (short)parameters.SubSelection, parameters.Selected, valueResult.Prop);
                        // ShouldMarkSlabLocation receives resultIdx before the increment, which is
                        // the same index used for both GetResult calls above.
                        bool missingSymbolElement = ContoursDrawingBuilder.ShouldMarkSlabLocation(interop, context, resultIdx, (short)parameters.SelectionType, parameters.Selected);

                        // Advanced here, after every index-based lookup for this element and
                        // before any continue below. An element that later takes the fallback path
                        // therefore still consumes its index.
                        resultIdx++;

                        #region Symbol pattern
                        // The hatch is drawn whenever either flag is set. A bad-soil element alone
                        // still gets its contour fill underneath, because only
                        // missingSymbolElement or valueMissing skip the contours.
                        if (missingSymbolElement || badSoilBearing)
                        {
                            Color lineColor = colorScheme.HatchColor.Color;

                            // LinesX and LinesY hold grid line coordinates, so cell xIdx spans
                            // LinesX[xIdx] to LinesX[xIdx + 1]. Each array needs one more entry
                            // than the element count along its axis.
                            double xMin = grid.LinesX[xIdx];
                            double xMax = grid.LinesX[xIdx + 1];
                            double xMid = 0.5 * (xMin + xMax);

                            double yMin = grid.LinesY[yIdx];
                            double yMax = grid.LinesY[yIdx + 1];
                            double yMid = 0.5 * (yMin + yMax);

                            // Three parallel diagonals are drawn: the full corner-to-corner line
                            // plus two half-length lines through the edge midpoints. For a cell
                            // from (0,0) to (2,2) they run (0,0)-(2,2), (1,0)-(2,1) and
                            // (0,1)-(1,2).
                            result.Lines.Add(new ColoredSegment(new Point3D(xMin, yMin), new Point3D(xMax, yMax), lineColor, element));
                            result.Lines.Add(new ColoredSegment(new Point3D(xMid, yMin), new Point3D(xMax, yMid), lineColor, element));
                            result.Lines.Add(new ColoredSegment(new Point3D(xMin, yMid), new Point3D(xMid, yMax), lineColor, element));

                            if (missingSymbolElement && !missingSymbolsElementFound)
                            {
                                result.Warnings.Add(Strings.StringSteelDesignResultsAreIncomplete_FailedLocationsAreMarkedWithDiagonalPattern);
                                missingSymbolsElementFound = true;
                            }

                            if (badSoilBearing && !badSoilBearingFound)
                            {
                                result.Warnings.Add(Strings.StringElementsWhereAllowableSoilPressureIsExceeded_AreMarkedWithDiagonalPattern);
                                badSoilBearingFound = true;
                            }
                        }
                        #endregion Symbol pattern

                        // missing / bad element can be detected using symbol patterns. No contour drawing is necessary in those cases.
                        if (missingSymbolElement || valueMissing)
                        {   // in case the element is missing or value was missing draw the rectangle on some background color
                            // The fallback is a single quadrilateral with corners in the order top
                            // right, top left, bottom left, bottom right. This is the same order
                            // used for a full-band element below.
                            DrawingElement drawingElement = new DrawingElement(element.TopRightJoint.Location, element.TopLeftJoint.Location, element.BottomLeftJoint.Location, element.BottomRightJoint.Location);
                            drawingElement.Color = colorScheme.InvalidElement.Color;
                            // Point values are still filled, so the fallback polygon carries
                            // per-vertex values like the contour pieces do.
                            ContoursDrawingEngineHelper.FillPointValues(displacementsResultData, drawingElement, result, element);
                            result.Elements.Add(drawingElement);
                            // Skipping the legend loop means this element contributes exactly one
                            // polygon, in the invalid color.
                            continue;
                        }

                        var _ = element.Id;
                        // Loads the four triangles with this element's corner locations, center
                        // point and values. The legend loop below reads them, so this has to run
                        // first.
                        FillPositionalPolygons(element, ref bottomPolygon, ref leftPolygon, ref topPolygon, ref rightPolygon, elementNodalValue, isDiscontinuousLegend);

                        #region fill per legend level
                        for (int levelIdx = 0; levelIdx < legendItems.Count; ++levelIdx)
                        {
                            ContourLegendItem legendItem = legendItems[levelIdx];
                            bool inLast = (levelIdx == legendItems.Count - 1);
                            bool inFirst = (levelIdx == 0);

                            // Each triangle's case is updated for this band before HasCase and
                            // CreateDrawingPolygon read it. The first and last flags go with it so
                            // ComputeCase knows when it is at either end of the legend.
                            bottomPolygon.ComputeCase(legendItem.MinValue, legendItem.MaxValue, inLast, inFirst);
                            leftPolygon.ComputeCase(legendItem.MinValue, legendItem.MaxValue, inLast, inFirst);
                            topPolygon.ComputeCase(legendItem.MinValue, legendItem.MaxValue, inLast, inFirst);
                            rightPolygon.ComputeCase(legendItem.MinValue, legendItem.MaxValue, inLast, inFirst);

                            // Marks where this band's new polygons start, so the coloring loop
                            // below touches only polygons created for this band and element.
                            int index = result.Elements.Count; // remember count fill from here

                            // One quadrilateral replaces four triangles only when every triangle
                            // is fully inside the band. Any other mix goes through the
                            // per-triangle cutting.
                            if (bottomPolygon.HasCase(filledCase) && leftPolygon.HasCase(filledCase) && topPolygon.HasCase(filledCase) && rightPolygon.HasCase(filledCase))
                            {
                                // if no contour polygons inside just normal square polygon
                                result.Elements.Add(new DrawingElement(element.TopRightJoint.Location, element.TopLeftJoint.Location, element.BottomLeftJoint.Location, element.BottomRightJoint.Location));
                            }
                            else
                            {
                                // for bottom polygon time to define its contour lines and create polygons
                                DrawingElement drawingElement;
                                // Triangles are added in the order bottom, right, left, top. A
                                // triangle whose case yields no geometry adds nothing, so a band
                                // can contribute zero to four polygons per element.
                                if (CreateDrawingPolygon(bottomPolygon, legendItem.MinValue, legendItem.MaxValue, out drawingElement))
                                {
                                    result.Elements.Add(drawingElement);
                                }

                                // and also for right --
                                if (CreateDrawingPolygon(rightPolygon, legendItem.MinValue, legendItem.MaxValue, out drawingElement))
                                {
                                    result.Elements.Add(drawingElement);
                                }

                                // and also for left --
                                if (CreateDrawingPolygon(leftPolygon, legendItem.MinValue, legendItem.MaxValue, out drawingElement))
                                {
                                    result.Elements.Add(drawingElement);
                                }

                                // and also for top --
                                if (CreateDrawingPolygon(topPolygon, legendItem.MinValue, legendItem.MaxValue, out drawingElement))
                                {
                                    result.Elements.Add(drawingElement);
                                }
                            }

                            // for all elements created above using the same color for the entire contour polygon
                            for (int i = index; i < result.Elements.Count; ++i)
                            {
                                // CreateDrawingPolygon returns uncolored geometry. Color and point
                                // values are therefore assigned here, to every polygon this band
                                // produced.
                                DrawingElement coloredElement = result.Elements[i];
                                coloredElement.Color = legendItem.Color;
                                ContoursDrawingEngineHelper.FillPointValues(displacementsResultData, coloredElement, result, element);
                            }
                        }
                        #endregion fill per legend level
                    }
                }
                return result;
            }

            // This is the same static instance for every invalid selection, not a new object.
            return ContoursDrawingData.Invalid;
        }

        /// <summary>
        /// Builds the part of one triangle that lies within a legend band. It uses some of the
        /// triangle's corner locations plus points interpolated on its edges at minLegendValue or
        /// maxLegendValue, choosing them by the case set in ComputeCase. AllBelow, AllAbove and any
        /// unlisted case leave element null and return false.
        /// </summary>
        private static bool CreateDrawingPolygon(ContourCell polygon, double minLegendValue, double? maxLegendValue, out DrawingElement element)
        {
            element = null;

            switch (polygon.caseIndex)
            {
                case CellCase.LeftIn:
                    // Three points: the left corner plus the minLegendValue crossings on the two
                    // edges that meet at that corner.
                    element = new DrawingElement(polygon.InterpolateTopToLeft(minLegendValue), polygon.left.Location, polygon.InterpolateRightToLeft(minLegendValue));
                    break;
                case CellCase.LeftAbove:
                    // Four points: a strip bounded by the min and max crossings on the same two
                    // edges that meet at the left corner.
                    element = new DrawingElement(polygon.InterpolateTopToLeft(minLegendValue), polygon.InterpolateTopToLeft(maxLegendValue), polygon.InterpolateRightToLeft(maxLegendValue), polygon.InterpolateRightToLeft(minLegendValue));
                    break;
                case CellCase.RightIn:
                    element = new DrawingElement(polygon.InterpolateTopToRight(minLegendValue), polygon.InterpolateLeftToRight(minLegendValue), polygon.right.Location);
                    break;
                case CellCase.LeftInRightIn:
                    element = new DrawingElement(polygon.InterpolateTopToLeft(minLegendValue), polygon.left.Location, polygon.right.Location, polygon.InterpolateTopToRight(minLegendValue));
                    break;
                case CellCase.LeftAboveRightIn:
                    // Five points: both crossings on the top-left edge, the max crossing on the
                    // right-left edge, the right corner, and the min crossing on the top-right
                    // edge.
                    element = new DrawingElement(polygon.InterpolateTopToLeft(minLegendValue), polygon.InterpolateTopToLeft(maxLegendValue), polygon.InterpolateRightToLeft(maxLegendValue), polygon.right.Location, polygon.InterpolateTopToRight(minLegendValue));
                    break;
                case CellCase.RightAbove:
                    element = new DrawingElement(polygon.InterpolateTopToRight(minLegendValue), polygon.InterpolateTopToRight(maxLegendValue), polygon.InterpolateLeftToRight(maxLegendValue), polygon.InterpolateLeftToRight(minLegendValue));
                    break;
                case CellCase.LeftInRightAbove:
                    element = new DrawingElement(polygon.InterpolateTopToRight(minLegendValue), polygon.InterpolateTopToLeft(minLegendValue), polygon.left.Location, polygon.InterpolateLeftToRight(maxLegendValue), polygon.InterpolateTopToRight(maxLegendValue));
                    break;
                case CellCase.LeftAboveRightAbove:
                    element = new DrawingElement(polygon.InterpolateTopToLeft(minLegendValue), polygon.InterpolateTopToRight(minLegendValue), polygon.InterpolateTopToRight(maxLegendValue), polygon.InterpolateTopToLeft(maxLegendValue));
                    break;
                case CellCase.TopIn:
                    element = new DrawingElement(polygon.top.Location, polygon.InterpolateLeftToTop(minLegendValue), polygon.InterpolateRightToTop(minLegendValue));
                    break;
                case CellCase.LeftInTopIn:
                    element = new DrawingElement(polygon.top.Location, polygon.left.Location, polygon.InterpolateRightToLeft(minLegendValue), polygon.InterpolateRightToTop(minLegendValue));
                    break;
                case CellCase.LeftAboveTopIn:
                    element = new DrawingElement(polygon.top.Location, polygon.InterpolateTopToLeft(maxLegendValue), polygon.InterpolateRightToLeft(maxLegendValue), polygon.InterpolateRightToLeft(minLegendValue), polygon.InterpolateRightToTop(minLegendValue));
                    break;
                case CellCase.RightInTopIn:
                    element = new DrawingElement(polygon.top.Location, polygon.InterpolateLeftToTop(minLegendValue), polygon.InterpolateLeftToRight(minLegendValue), polygon.right.Location);
                    break;
                case CellCase.AllInside:
                    // The whole triangle. It is reached only when at least one of the element's
                    // other triangles is not fully inside, because otherwise Draw uses the single
                    // quadrilateral.
                    element = new DrawingElement(polygon.left.Location, polygon.right.Location, polygon.top.Location);
                    break;
                case CellCase.LeftAboveRightInTopIn:
                    element = new DrawingElement(polygon.top.Location, polygon.InterpolateTopToLeft(maxLegendValue), polygon.InterpolateRightToLeft(maxLegendValue), polygon.right.Location);
                    break;
                case CellCase.RightAboveTopIn:
                    element = new DrawingElement(polygon.top.Location, polygon.InterpolateLeftToTop(minLegendValue), polygon.InterpolateLeftToRight(minLegendValue), polygon.InterpolateLeftToRight(maxLegendValue), polygon.InterpolateTopToRight(maxLegendValue));
                    break;
                case CellCase.LeftInRightAboveTopIn:
                    element = new DrawingElement(polygon.top.Location, polygon.left.Location, polygon.InterpolateLeftToRight(maxLegendValue), polygon.InterpolateTopToRight(maxLegendValue));
                    break;
                case CellCase.LeftAboveRightAboveTopIn:
                    element = new DrawingElement(polygon.top.Location, polygon.InterpolateTopToLeft(maxLegendValue), polygon.InterpolateTopToRight(maxLegendValue));
                    break;
                case CellCase.TopAbove:
                    element = new DrawingElement(polygon.InterpolateLeftToTop(minLegendValue), polygon.InterpolateLeftToTop(maxLegendValue), polygon.InterpolateRightToTop(maxLegendValue), polygon.InterpolateRightToTop(minLegendValue));
                    break;
                case CellCase.LeftInTopAbove:
                    element = new DrawingElement(polygon.InterpolateRightToTop(minLegendValue), polygon.InterpolateRightToTop(maxLegendValue), polygon.InterpolateLeftToTop(maxLegendValue), polygon.left.Location, polygon.InterpolateRightToLeft(minLegendValue));
                    break;
                case CellCase.LeftAboveTopAbove:
                    element = new DrawingElement(polygon.InterpolateRightToTop(minLegendValue), polygon.InterpolateRightToTop(maxLegendValue), polygon.InterpolateRightToLeft(maxLegendValue), polygon.InterpolateRightToLeft(minLegendValue));
                    break;
                case CellCase.RightInTopAbove:
                    element = new DrawingElement(polygon.InterpolateLeftToTop(maxLegendValue), polygon.InterpolateLeftToTop(minLegendValue), polygon.InterpolateLeftToRight(minLegendValue), polygon.right.Location, polygon.InterpolateRightToTop(maxLegendValue));
                    break;
                case CellCase.LeftInRightInTopAbove:
                    element = new DrawingElement(polygon.InterpolateLeftToTop(maxLegendValue), polygon.left.Location, polygon.right.Location, polygon.InterpolateRightToTop(maxLegendValue));
                    break;
                case CellCase.LeftAboveRightInTopAbove:
                    element = new DrawingElement(polygon.InterpolateRightToTop(maxLegendValue), polygon.InterpolateRightToLeft(maxLegendValue), polygon.right.Location);
                    break;
                case CellCase.RightAboveTopAbove:
                    element = new DrawingElement(polygon.InterpolateLeftToTop(minLegendValue), polygon.InterpolateLeftToTop(maxLegendValue), polygon.InterpolateLeftToRight(maxLegendValue), polygon.InterpolateLeftToRight(minLegendValue));
                    break;
                case CellCase.LeftInRightAboveTopAbove:
                    element = new DrawingElement(polygon.InterpolateLeftToTop(maxLegendValue), polygon.left.Location, polygon.InterpolateLeftToRight(maxLegendValue));
                    break;
                case CellCase.AllBelow:
                // The triangle lies wholly outside this band, so there is no polygon for it.
                case CellCase.AllAbove:
                    break;
            }

            // True exactly when the matched case produced geometry.
            return element != null;
        }

        /// <summary>
        /// Sets up each triangle from two adjacent corners and the element center. The corner pairs
        /// walk the outline bottom-left, bottom-right, top-right, top-left and back, so all four
        /// triangles share one winding direction.
        /// </summary>
        private void FillPositionalPolygons(MeshElement element, ref ContourCell bottom, ref ContourCell left, ref ContourCell top, ref ContourCell right, CornerValues elementNodalValue, bool isDiscontinuousLegend)
        {
            // Only X and Y of the element center are kept for the shared apex of all four
            // triangles.
            Point center = new Point(element.Center.X, element.Center.Y);

            bottom.Setup(element.BottomLeftJoint.Location, element.BottomRightJoint.Location, center, elementNodalValue.BottomLeft, elementNodalValue.BottomRight, elementNodalValue.Center, isDiscontinuousLegend);
            left.Setup(element.TopLeftJoint.Location, element.BottomLeftJoint.Location, center, elementNodalValue.TopLeft, elementNodalValue.BottomLeft, elementNodalValue.Center, isDiscontinuousLegend);
            top.Setup(element.TopRightJoint.Location, element.TopLeftJoint.Location, center, elementNodalValue.TopRight, elementNodalValue.TopLeft, elementNodalValue.Center, isDiscontinuousLegend);
            right.Setup(element.BottomRightJoint.Location, element.TopRightJoint.Location, center, elementNodalValue.BottomRight, elementNodalValue.TopRight, elementNodalValue.Center, isDiscontinuousLegend);
        }
    }
}
