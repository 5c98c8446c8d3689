/*
 * Turns a solver result grid into coloured contour polygons, hatch lines and warnings for each
 * slab element of the analytical mesh. Draw loads the result and the legend bands once, then walks
 * the element grid row by row. Each element either becomes one invalid-coloured quad or is split
 * by SetupCells into four triangles that meet at its centre. For each legend band, the four cells
 * are classified and TryToCreateTriangle cuts from each the polygon lying inside the band, which
 * Draw then colours and fills with point values. The four cell objects are created once per Draw
 * call and reseeded for every element.
 */
using System.Diagnostics;
using MeshUtilities;
using Model;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using Color = System.Drawing.Color;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using G = MeldaZa.CoreAssets.Geometry.Helpers.GeometryHelper;

namespace ContourDrawing
{
    internal sealed class ContourDrawer
    {
        /// <summary>
        /// A cell counts as uniform for a band when all three of its vertices fall within it; when
        /// all four cells do, the element is drawn as one quad.
        /// </summary>
        private const CellCase UniformCase = CellCase.WithinWithinWithin;

        /// <summary>
        /// Element id checked by the Debug.Assert in Draw; it has an effect only in builds that
        /// compile Debug.Assert.
        /// </summary>
        private static int debugElementId = 537;

        public ContoursDrawingData Draw(SolverInterop solver, SolverInteropContext context, ContoursDrawingParameters parameters)
        {
            // A Selected value outside 0 to 254 returns the shared Invalid data before any result
            // is loaded.
            if (parameters.Selected < 0 || parameters.Selected > 254)
            {
                return ContoursDrawingData.Invalid;
            }

            #region Variables

            ContoursDrawingData drawingData = new ContoursDrawingData(parameters);

            // The contour result supplies the nodal values that are banded, while the local-yield
            // data supplies the displacement range and the point values filled into each polygon.
            ResultGrid result = ContoursDrawingEngineHelper.LoadContourResult(solver, context, parameters.Selected, parameters.SubSelection, parameters.SelectionType);
            ContourRenderInfo resultLocalYield = ContoursDrawingEngineHelper.PrepareContourData(solver, context, parameters, result);

            drawingData.DisplacementMaxValue = resultLocalYield.Max * resultLocalYield.UnitConversion;
            drawingData.DisplacementMinValue = resultLocalYield.Min * resultLocalYield.UnitConversion;

            // The band limits come from entries 2 and 3 of contour_value, and they are scaled by
            // the unit factor below before they reach the legend.
            var maxValue = result.contour_value[2];
            var minValue = result.contour_value[3];
            var resultUnitConversionFactor = ContoursDrawingEngineHelper.GetUnitConversionFactor(drawingData, context, (short)parameters.SelectionType, parameters.Selected, (short)parameters.SubSelection, minValue, maxValue);

            var colorTable = ContoursDrawingEngineHelper.CreateContourTable(parameters.ColorTable);

            drawingData.MinValue = minValue * resultUnitConversionFactor;
            drawingData.MaxValue = maxValue * resultUnitConversionFactor;

            bool isMaxAndMinSame;
            // Legend bands are built from the converted range, and ComputeElementNodalValues is
            // given the same factor; isMaxAndMinSame is passed on to every cell Setup.
            var legendItems = ContoursDrawingEngineHelper.BuildLegendItems(drawingData, colorTable, drawingData.MinValue, drawingData.MaxValue, out isMaxAndMinSame);

            int numberOfCountX = context.Analytical.Lines.CountX;
            int numberOfCountY = context.Analytical.Lines.CountY;
            int resultIndex = 0;

            LineGrid lines = context.Analytical.Lines;

            // Each of the two warnings is added at most once per Draw call; these flags record
            // whether it has been added.
            bool isDesignFailedOnElements = false;
            bool isSoilPressureExceededOnElements = false;

            // Reused for every element; SetupCells reseeds their points and values before that
            // element's bands are classified.
            SplitEdgeContourCell bottomCell = new SplitEdgeContourCell("Bottom");
            SplitEdgeContourCell leftCell = new SplitEdgeContourCell("Left");
            SplitEdgeContourCell topCell = new SplitEdgeContourCell("Top");
            SplitEdgeContourCell rightCell = new SplitEdgeContourCell("Right");

            #endregion

            // Reserves room in the element list up front, sized from the element count.
            ListHelper.EnsureTotalCapacity(drawingData.Elements, context.Analytical.NumberOfElements * 4 * 3);

            // Rows then columns; results are read through resultIndex in this same visiting order.
            for (int row = 0; row < numberOfCountY; row++)
            {
                for (int column = 0; column < numberOfCountX; column++)
                {
                    MeshElement element = context.Analytical.GetElementAt(column, row);

                    if (element == null)
                    {
                        continue;
                    }

                    // Elements without a shape or without a slab label are skipped without
                    // consuming a result index.
                    if (element.ModelShape?.SlabLabel == null)
                    {
                        continue;
                    }

                    int id = element.Id;

                    MatResult elementResult = result.GetResult(resultIndex);
                    MatResult elementResultLYI = resultLocalYield.Contours.GetResult(resultIndex);

                    // Missing results skip the element; resultIndex is advanced only further down,
                    // so it counts the elements that got this far.
                    if (elementResult == null || elementResultLYI == null)
                    {
                        continue;
                    }

                    ContoursDrawingEngineHelper.ComputeElementDisplacementValues(element, elementResultLYI, resultLocalYield.UnitConversion, drawingData);

                    var elementProperty = ContoursDrawingEngineHelper.ComputeElementNodalValues(element, elementResult, resultUnitConversionFactor, drawingData);

                    bool hasNoSoilDefined = ContoursDrawingBuilder.HasNoSoilDefined(context, element, (short)parameters.SelectionType, (short)parameters.SubSelection, parameters.Selected);
                    bool isBearingFailed = ContoursDrawingBuilder.IsSoilPressureExceeded(solver, context, element.Id, (short)parameters.SelectionType, (short)parameters.SubSelection, parameters.Selected, elementResult.Prop);
                    // isDesignFailed is checked against the current resultIndex, which is advanced
                    // on the next line.
                    bool isDesignFailed = ContoursDrawingBuilder.ShouldMarkSlabLocation(solver, context, resultIndex, (short)parameters.SelectionType, parameters.Selected);

                    resultIndex++;

                    // A failed element gets a hatch of three parallel diagonals: the full
                    // corner-to-corner line and two half-length lines joining edge midpoints. For
                    // a cell from 0 to 2 in x and y, these run (0,0)-(2,2), (1,0)-(2,1) and
                    // (0,1)-(1,2).
                    if (isDesignFailed || isBearingFailed)
                    {
                        #region Diagonal Crosses

                        Color colorLine = colorTable.HatchColor.Color;
                        var xa = lines.LinesX[column];
                        // column + 1 and row + 1 read the far grid lines, so LinesX and LinesY
                        // need one more entry than there are columns and rows.
                        var xb = lines.LinesX[column + 1];
                        var xav = 0.5 * (xa + xb);
                        var ya = lines.LinesY[row];
                        var yb = lines.LinesY[row + 1];
                        var yav = 0.5 * (ya + yb);
                        drawingData.Lines.Add(new ColoredSegment(new Point3D(xa, ya), new Point3D(xb, yb), colorLine, element));
                        drawingData.Lines.Add(new ColoredSegment(new Point3D(xav, ya), new Point3D(xb, yav), colorLine, element));
                        drawingData.Lines.Add(new ColoredSegment(new Point3D(xa, yav), new Point3D(xav, yb), colorLine, element));

                        // Set for a bearing failure as well as a design failure.
                        elementProperty.DesignFailed = true;

                        #endregion
                    }

                    if (isDesignFailed && !isDesignFailedOnElements)
                    {
                        drawingData.Warnings.Add((OutputMessage)MeldaZa.CoreAssets.Localizer.Strings.StringSteelDesignResultsAreIncomplete_FailedLocationsAreMarkedWithDiagonalPattern);
                        isDesignFailedOnElements = true;
                    }

                    if (isBearingFailed && !isSoilPressureExceededOnElements)
                    {
                        drawingData.Warnings.Add((OutputMessage)MeldaZa.CoreAssets.Localizer.Strings.StringElementsWhereAllowableSoilPressureIsExceeded_AreMarkedWithDiagonalPattern);
                        isSoilPressureExceededOnElements = true;
                    }

                    // Only a design failure or missing soil replaces the contours with a single
                    // invalid-coloured quad; a bearing failure alone keeps its contours under the
                    // hatch.
                    if (isDesignFailed || hasNoSoilDefined)
                    {
                        DrawingElement invalidElement = new DrawingElement(new[] {
                            element.TopRightJoint.Location,
                            element.TopLeftJoint.Location,
                            element.BottomLeftJoint.Location,
                            element.BottomRightJoint.Location }) { Color = colorTable.InvalidElement.Color };

                        // The invalid quad is given point values in the same way as the contour
                        // polygons.
                        ContoursDrawingEngineHelper.FillPointValues(resultLocalYield, invalidElement, drawingData, element);
                        drawingData.Elements.Add(invalidElement);
                    }
                    else
                    {
                        Debug.Assert(id != debugElementId, "Invalid");

                        // Splits the element into four centre triangles and seeds their values;
                        // this must come before Classify so each band is tested against this
                        // element's values.
                        SetupCells(element, ref bottomCell, ref leftCell, ref topCell, ref rightCell, elementProperty, isMaxAndMinSame);

                        // Bands are visited in legend order; the first and last bands are flagged
                        // to Classify through isInitial and isLastIteration.
                        for (int i = 0; i < legendItems.Count; i++)
                        {
                            var legendItem = legendItems[i];

                            bool isLastIteration = i == legendItems.Count - 1;
                            bool isInitial = i == 0;
                            bottomCell.Classify(legendItem.MinValue, legendItem.MaxValue, isLastIteration, isInitial);
                            leftCell.Classify(legendItem.MinValue, legendItem.MaxValue, isLastIteration, isInitial);
                            topCell.Classify(legendItem.MinValue, legendItem.MaxValue, isLastIteration, isInitial);
                            rightCell.Classify(legendItem.MinValue, legendItem.MaxValue, isLastIteration, isInitial);

                            // Marks where this band's polygons begin, so only those are coloured
                            // below.
                            int startIndex = drawingData.Elements.Count;

                            bool isUniform = bottomCell.IsCase(UniformCase) &&
                                             leftCell.IsCase(UniformCase) &&
                                             topCell.IsCase(UniformCase) &&
                                             rightCell.IsCase(UniformCase);

                            // When all four cells lie inside the band, the whole element has one
                            // colour and a single quad replaces the four triangles.
                            if (isUniform)
                            {
                                #region Quad

                                drawingData.Elements.Add(new DrawingElement(new[] {
                                                        element.TopRightJoint.Location,
                                                        element.TopLeftJoint.Location,
                                                        element.BottomLeftJoint.Location,
                                                        element.BottomRightJoint.Location }));

                                #endregion
                            }
                            else
                            {
                                // Otherwise each cell contributes the part of its triangle that
                                // lies inside the band, if any; a cell whose corners all lie below
                                // or all lie above adds nothing.
                                if (TryToCreateTriangle(bottomCell, legendItem.MinValue, legendItem.MaxValue, out DrawingElement triangleBottom))
                                {
                                    drawingData.Elements.Add(triangleBottom);
                                }

                                if (TryToCreateTriangle(rightCell, legendItem.MinValue, legendItem.MaxValue, out DrawingElement triangleRight))
                                {
                                    drawingData.Elements.Add(triangleRight);
                                }

                                if (TryToCreateTriangle(leftCell, legendItem.MinValue, legendItem.MaxValue, out DrawingElement triangleLeft))
                                {
                                    drawingData.Elements.Add(triangleLeft);
                                }

                                if (TryToCreateTriangle(topCell, legendItem.MinValue, legendItem.MaxValue, out DrawingElement triangleTop))
                                {
                                    drawingData.Elements.Add(triangleTop);
                                }
                            }

                            // Colours this band's polygons and fills their point values; polygons
                            // from earlier bands are left untouched.
                            for (int s = startIndex; s < drawingData.Elements.Count; s++)
                            {
                                DrawingElement triangle = drawingData.Elements[s];
                                triangle.Color = legendItem.Color;
                                ContoursDrawingEngineHelper.FillPointValues(resultLocalYield, triangle, drawingData, element);
                            }

                            // Once one band covers the whole element, later bands are not tested
                            // for it.
                            if (isUniform)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return drawingData;
        }

        /// <summary>
        /// Builds, from the cell's CellCase, the polygon of one cell lying between min and max.
        /// Case names read the top, right and left status, as the polygons show. Each corner inside
        /// the band is kept as it is, and each edge crossing a bound adds its interpolated
        /// crossing, giving 3 to 5 vertices. A null max makes the max crossings fall back to the
        /// end vertex of the edge.
        /// </summary>
        private static bool TryToCreateTriangle(SplitEdgeContourCell cell, double min, double? max, out DrawingElement triangle)
        {
            triangle = null;

            switch (cell.Case)
            {
                case CellCase.BelowBelowWithin:
                    // With min 10 and top 5, right 8 and left 15, the top-to-left crossing lies at
                    // |10 - 5| / |15 - 5| = 0.5 of that edge and the right-to-left crossing at 2 /
                    // 7, so the triangle surrounds Left.
                    triangle = new DrawingElement(new[] { cell.InterpolateTopToLeft(min), cell.Left.Location, cell.InterpolateRightToLeft(min) });
                    break;
                case CellCase.BelowBelowAbove:
                    // Left is above and the other two are below, so the band is a strip across
                    // both edges into Left, bounded by the min and max crossings on each: four
                    // points.
                    triangle = new DrawingElement(new[] { cell.InterpolateTopToLeft(min), cell.InterpolateTopToLeft(max), cell.InterpolateRightToLeft(max), cell.InterpolateRightToLeft(min) });
                    break;
                case CellCase.BelowWithinBelow:
                    triangle = new DrawingElement(new[] { cell.InterpolateTopToRight(min), cell.InterpolateLeftToRight(min), cell.Right.Location });
                    break;
                case CellCase.BelowWithinWithin:
                    triangle = new DrawingElement(new[] { cell.InterpolateTopToLeft(min), cell.Left.Location, cell.Right.Location, cell.InterpolateTopToRight(min) });
                    break;
                case CellCase.BelowWithinAbove:
                    triangle = new DrawingElement(new[] { cell.InterpolateTopToLeft(min), cell.InterpolateTopToLeft(max), cell.InterpolateRightToLeft(max), cell.Right.Location, cell.InterpolateTopToRight(min) });
                    break;
                case CellCase.BelowAboveBelow:
                    triangle = new DrawingElement(new[] { cell.InterpolateTopToRight(min), cell.InterpolateTopToRight(max), cell.InterpolateLeftToRight(max), cell.InterpolateLeftToRight(min) });
                    break;
                case CellCase.BelowAboveWithin:
                    triangle = new DrawingElement(new[] { cell.InterpolateTopToRight(min), cell.InterpolateTopToLeft(min), cell.Left.Location, cell.InterpolateLeftToRight(max), cell.InterpolateTopToRight(max) });
                    break;
                case CellCase.BelowAboveAbove:
                    triangle = new DrawingElement(new[] { cell.InterpolateTopToLeft(min), cell.InterpolateTopToRight(min), cell.InterpolateTopToRight(max), cell.InterpolateTopToLeft(max) });
                    break;
                case CellCase.WithinBelowBelow:
                    triangle = new DrawingElement(new[] { cell.Top.Location, cell.InterpolateLeftToTop(min), cell.InterpolateRightToTop(min) });
                    break;
                case CellCase.WithinBelowWithin:
                    triangle = new DrawingElement(new[] { cell.Top.Location, cell.Left.Location, cell.InterpolateRightToLeft(min), cell.InterpolateRightToTop(min) });
                    break;
                case CellCase.WithinBelowAbove:
                    triangle = new DrawingElement(new[] { cell.Top.Location, cell.InterpolateTopToLeft(max), cell.InterpolateRightToLeft(max), cell.InterpolateRightToLeft(min), cell.InterpolateRightToTop(min) });
                    break;
                case CellCase.WithinWithinBelow:
                    triangle = new DrawingElement(new[] { cell.Top.Location, cell.InterpolateLeftToTop(min), cell.InterpolateLeftToRight(min), cell.Right.Location });
                    break;
                case CellCase.WithinWithinWithin:
                    // All three corners are inside the band, so the whole cell triangle is kept.
                    triangle = new DrawingElement(new[] { cell.Left.Location, cell.Right.Location, cell.Top.Location });
                    break;
                case CellCase.WithinWithinAbove:
                    triangle = new DrawingElement(new[] { cell.Top.Location, cell.InterpolateTopToLeft(max), cell.InterpolateRightToLeft(max), cell.Right.Location });
                    break;
                case CellCase.WithinAboveBelow:
                    triangle = new DrawingElement(new[] { cell.Top.Location, cell.InterpolateLeftToTop(min), cell.InterpolateLeftToRight(min), cell.InterpolateLeftToRight(max), cell.InterpolateTopToRight(max) });
                    break;
                case CellCase.WithinAboveWithin:
                    triangle = new DrawingElement(new[] { cell.Top.Location, cell.Left.Location, cell.InterpolateLeftToRight(max), cell.InterpolateTopToRight(max) });
                    break;
                case CellCase.WithinAboveAbove:
                    triangle = new DrawingElement(new[] { cell.Top.Location, cell.InterpolateTopToLeft(max), cell.InterpolateTopToRight(max) });
                    break;
                case CellCase.AboveBelowBelow:
                    triangle = new DrawingElement(new[] { cell.InterpolateLeftToTop(min), cell.InterpolateLeftToTop(max), cell.InterpolateRightToTop(max), cell.InterpolateRightToTop(min) });
                    break;
                case CellCase.AboveBelowWithin:
                    triangle = new DrawingElement(new[] { cell.InterpolateRightToTop(min), cell.InterpolateRightToTop(max), cell.InterpolateLeftToTop(max), cell.Left.Location, cell.InterpolateRightToLeft(min) });
                    break;
                case CellCase.AboveBelowAbove:
                    triangle = new DrawingElement(new[] { cell.InterpolateRightToTop(min), cell.InterpolateRightToTop(max), cell.InterpolateRightToLeft(max), cell.InterpolateRightToLeft(min) });
                    break;
                case CellCase.AboveWithinBelow:
                    triangle = new DrawingElement(new[] { cell.InterpolateLeftToTop(max), cell.InterpolateLeftToTop(min), cell.InterpolateLeftToRight(min), cell.Right.Location, cell.InterpolateRightToTop(max) });
                    break;
                case CellCase.AboveWithinWithin:
                    triangle = new DrawingElement(new[] { cell.InterpolateLeftToTop(max), cell.Left.Location, cell.Right.Location, cell.InterpolateRightToTop(max) });
                    break;
                case CellCase.AboveWithinAbove:
                    triangle = new DrawingElement(new[] { cell.InterpolateRightToTop(max), cell.InterpolateRightToLeft(max), cell.Right.Location });
                    break;
                case CellCase.AboveAboveBelow:
                    triangle = new DrawingElement(new[] { cell.InterpolateLeftToTop(min), cell.InterpolateLeftToTop(max), cell.InterpolateLeftToRight(max), cell.InterpolateLeftToRight(min) });
                    break;
                case CellCase.AboveAboveWithin:
                    triangle = new DrawingElement(new[] { cell.InterpolateLeftToTop(max), cell.Left.Location, cell.InterpolateLeftToRight(max) });
                    break;
                // BelowBelowBelow and AboveAboveAbove land here: the cell misses the band and
                // triangle stays null.
                default:
                    break;
            }

            return triangle != null;
        }

        /// <summary>
        /// Splits the element at its centre into four triangles, one per side. Each cell takes its
        /// two corners in the same turning order around the element (bottom: bottom-left to
        /// bottom-right, right: bottom-right to top-right, and so on), with the centre and its
        /// value as Top. The halfway points between each corner and the centre are valued by
        /// bilinear interpolation over the element and passed to both cells next to them, so
        /// neighbouring cells share the same points and values. The parameters are ref so the Setup
        /// calls act on the caller's own cell variables.
        /// </summary>
        private void SetupCells(MeshElement element, ref SplitEdgeContourCell bottomCell, ref SplitEdgeContourCell leftCell, ref SplitEdgeContourCell topCell, ref SplitEdgeContourCell rightCell, CornerValues elementProperty, bool isMaxAndMinSame)
        {
            Point center = new Point(element.Center.X, element.Center.Y);

            // Each point lies halfway along the line from a corner to the centre.
            Point bottomLeftMid = G.Interpolate(element.BottomLeftJoint.Location, center, 0.5);
            Point bottomRightMid = G.Interpolate(element.BottomRightJoint.Location, center, 0.5);
            Point topRightMid = G.Interpolate(element.TopRightJoint.Location, center, 0.5);
            Point topLeftMid = G.Interpolate(element.TopLeftJoint.Location, center, 0.5);

            double bottomLeftMidValue = BilinearInterpolator.Interpolate(element, elementProperty, bottomLeftMid);
            double bottomRightMidValue = BilinearInterpolator.Interpolate(element, elementProperty, bottomRightMid);
            double topRightMidValue = BilinearInterpolator.Interpolate(element, elementProperty, topRightMid);
            double topLeftMidValue = BilinearInterpolator.Interpolate(element, elementProperty, topLeftMid);

            bottomCell.Setup(element.BottomLeftJoint.Location, element.BottomRightJoint.Location, center, elementProperty.BottomLeft, elementProperty.BottomRight, elementProperty.Center, isMaxAndMinSame);
            bottomCell.Setup(bottomLeftMid, bottomLeftMidValue, bottomRightMid, bottomRightMidValue);

            leftCell.Setup(element.TopLeftJoint.Location, element.BottomLeftJoint.Location, center, elementProperty.TopLeft, elementProperty.BottomLeft, elementProperty.Center, isMaxAndMinSame);
            leftCell.Setup(topLeftMid, topLeftMidValue, bottomLeftMid, bottomLeftMidValue);

            topCell.Setup(element.TopRightJoint.Location, element.TopLeftJoint.Location, center, elementProperty.TopRight, elementProperty.TopLeft, elementProperty.Center, isMaxAndMinSame);
            topCell.Setup(topRightMid, topRightMidValue, topLeftMid, topLeftMidValue);

            rightCell.Setup(element.BottomRightJoint.Location, element.TopRightJoint.Location, center, elementProperty.BottomRight, elementProperty.TopRight, elementProperty.Center, isMaxAndMinSame);
            rightCell.Setup(bottomRightMid, bottomRightMidValue, topRightMid, topRightMidValue);
        }
    }
}
