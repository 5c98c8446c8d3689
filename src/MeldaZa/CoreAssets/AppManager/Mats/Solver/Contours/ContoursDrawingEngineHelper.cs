/*
 * Provides helpers for drawing contours of mat solver results: choosing a color scheme, loading
 * result grids through the solver's file interop, scaling raw values into display units with a
 * legend caption, splitting a value range into colored legend bands, and filling corner and point
 * values for mesh elements. PrepareContourData decides whether a second, displacement grid is
 * needed and what scale it uses. ComputeElementNodalValues and ComputeElementDisplacementValues
 * then fill an element's corner values and seed the location-keyed caches on ContoursDrawingData.
 * FillPointValues reads those caches and interpolates from the element's stored corners on a miss,
 * so the compute methods must run for an element before its drawing points are filled.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours
{
    using ReportFormatting;
    using ContourDrawing;
    using Model;
    using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
    using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
    using MeldaZa.CoreAssets.GUI.DesktopControls;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Units;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    internal static class ContoursDrawingEngineHelper
    {
        /// <summary>
        /// Creates the contour table.
        /// </summary>
        /// <param name="tableType">Type of the table.</param>
        /// <returns></returns>
        internal static ContourColorScheme CreateContourTable(ContourColorTable tableType)
        {
            // Only the two known table kinds map to a scheme; any other enum value, including an
            // out-of-range cast integer, throws rather than falling back to a default.
            switch (tableType)
            {
                case ContourColorTable.Standard:
                    return new ContourTableStandard();
                case ContourColorTable.Alternate:
                    return new ContourTableAlternate();
                default:
                    throw new ArgumentOutOfRangeException(nameof(tableType), tableType, null);
            }
        }

        /// <summary>
        /// Loads the contour result.
        /// </summary>
        /// <param name="solverInterop">The solver interop.</param>
        /// <param name="input">The input.</param>
        /// <param name="type">The type.</param>
        /// <param name="subType">Type of the sub.</param>
        /// <param name="selectionType">Type of the selection.</param>
        /// <returns></returns>
        internal static ResultGrid LoadContourResult(SolverInterop solverInterop, SolverInteropContext input, short type, ContourSubSelection subType, ContourSelectionType selectionType)
        {
            ResultGrid contour;
            // A new file reader is built over the solver's files on every call; nothing is kept
            // between calls.
            ResultContourFileInterop file = new ResultContourFileInterop(solverInterop.SolverFiles);

            // The design grid and the other grids take the same two short codes in swapped
            // positions: design passes the result type before the sub-selection, and every other
            // selection type passes the sub-selection first.
            if (selectionType == ContourSelectionType.Design)
            {
                contour = file.LoadContour(input.Input, type, (short)subType, (short)selectionType);
            }
            else
            {
                contour = file.LoadContour(input.Input, (short)subType, type, (short)selectionType);
            }

            return contour;
        }

        /// <summary>
        /// Stores the corner values in the cache.
        /// </summary>
        /// <param name="cache">The cache.</param>
        /// <param name="element">The element.</param>
        /// <param name="result">The result.</param>
        internal static void StoreCornerValues(Dictionary<Point3D, double> cache, MeshElement element, CornerValues result)
        {
            // Keys are joint locations rather than element ids, so a joint shared by neighbouring
            // elements holds a single entry, and whichever element is stored last overwrites the
            // value.
            cache[element.TopLeftJoint.LocationInternal] = result.TopLeft;
            cache[element.TopRightJoint.LocationInternal] = result.TopRight;
            cache[element.BottomLeftJoint.LocationInternal] = result.BottomLeft;
            cache[element.BottomRightJoint.LocationInternal] = result.BottomRight;
            // The center key is rebuilt from X and Y only, the same way the center is keyed when
            // it is interpolated, so later lookups for that point match it.
            cache[new Point3D(element.Center.X, element.Center.Y)] = result.Center;
        }

        /// <summary>
        /// Builds the legend items.
        /// </summary>
        /// <param name="solverResult">The solver result.</param>
        /// <param name="input">The input.</param>
        /// <param name="minLegendItemValue">The minimum legend item value.</param>
        /// <param name="maxLegendItemValue">The maximum legend item value.</param>
        /// <param name="bonMinIsNegative">if set to <c>true</c> [bon minimum is negative].</param>
        /// <returns></returns>
        internal static List<ContourLegendItem> BuildLegendItems(ContoursDrawingData solverResult, ContourColorScheme input, double minLegendItemValue, double maxLegendItemValue, out bool bonMinIsNegative)
        {
            List<ContourLegendItem> listLegendItems = new List<ContourLegendItem>();
            // The out flag defaults to false and is set only on the design branch below.
            bonMinIsNegative = false;

            // This branch applies to design selections 6 to 9 that are not drawn with the World
            // algorithm: the lowest color gets an open-ended band for every value below the
            // minimum, and the remaining colors split the range.
            if (solverResult.Parameters.Algorithm != ContourAlgorithm.World && solverResult.Parameters.SelectionType == ContourSelectionType.Design &&
                solverResult.Parameters.Selected >= 6 && solverResult.Parameters.Selected <= 9)
            {
                bonMinIsNegative = true;
                // MinValue is double.MinValue so any value under minLegendItemValue falls into
                // this first band; its lower text is left empty because there is no finite bound
                // to print.
                listLegendItems.Add(new ContourLegendItem()
                {
                    Color = input.Entries[0].Color,
                    MinValue = double.MinValue,
                    MaxValue = minLegendItemValue,
                    MinText = string.Empty,
                    MaxText = NumberFormatter.Format(minLegendItemValue, NativeNumberFormat.F10_3)
                });

                // Count - 1 colors share the range here because entry 0 is already used. For
                // example, min 0, max 10 and 6 colors give a step of 2 and bands 0-2, 2-4, 4-6,
                // 6-8 and 8-10.
                double legendItemDifference = (maxLegendItemValue - minLegendItemValue) / (input.Count - 1);
                for (int i = 1; i < input.Count; i++)
                {
                    // The first and last bands take the exact bounds instead of the computed ones,
                    // so rounding in the step cannot leave a gap or overshoot at either end.
                    double minLegend = i == 1 ? minLegendItemValue : minLegendItemValue + (i - 1) * legendItemDifference;
                    double maxLegend = i == input.Count - 1 ? maxLegendItemValue : minLegendItemValue + i * legendItemDifference;
                    listLegendItems.Add(new ContourLegendItem()
                    {
                        Color = input.Entries[i].Color,
                        MinValue = minLegend,
                        MaxValue = maxLegend,
                        MinText = NumberFormatter.Format(minLegend, NativeNumberFormat.F10_3),
                        MaxText = NumberFormatter.Format(maxLegend, NativeNumberFormat.F10_3)
                    });
                }

                // The returned list stays in ascending build order, while the drawing data
                // receives the same items sorted by MinValue and then reversed, so its legend
                // reads from highest to lowest. AddRange appends, so items already in LegendItems
                // are kept.
                solverResult.LegendItems.AddRange(listLegendItems.OrderBy(li => li.MinValue).Reverse());
                return listLegendItems;
            }

            // All colors share the range evenly here. For example, min 0, max 10 and 5 colors give
            // a step of 2 and bands 0-2 up to 8-10.
            double legend = (maxLegendItemValue - minLegendItemValue) / input.Count;
            for (int i = 0; i < input.Count; i++)
            {
                double minLegend = minLegendItemValue + i * legend;
                double maxLegend = minLegendItemValue + (i + 1) * legend;

                // The top band is pinned to the exact maximum so accumulated rounding in i *
                // legend cannot leave the top value outside every band.
                if (i == input.Count - 1)
                {
                    maxLegend = maxLegendItemValue;
                }

                listLegendItems.Add(new ContourLegendItem
                {
                    Color = input.Entries[i].Color,
                    MinValue = minLegend,
                    MaxValue = maxLegend,
                    MinText = NumberFormatter.Format(minLegend, NativeNumberFormat.F10_3),
                    MaxText = NumberFormatter.Format(maxLegend, NativeNumberFormat.F10_3)
                });
            }

            solverResult.LegendItems.AddRange(listLegendItems.OrderBy(li => li.MinValue).Reverse());
            return listLegendItems;
        }

        /// <summary>
        /// Gets the unit conversion factor.
        /// </summary>
        /// <param name="solverResult">The solver result.</param>
        /// <param name="input">The input.</param>
        /// <param name="soiltype">The soiltype.</param>
        /// <param name="selCon">The sel con.</param>
        /// <param name="hillTyp">The hill typ.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <returns></returns>
        internal static float GetUnitConversionFactor(ContoursDrawingData solverResult, SolverInteropContext input, int soiltype, int selCon, int hillTyp, float minValue, float maxValue)
        {
            // A factor of 1 and empty captions remain when no case below matches, so unknown
            // selections are drawn and labelled unscaled.
            float unitConversion = 1;
            string legendCaption = string.Empty;
            string legendCaptionInfo = string.Empty;
            // Each factor converts from the solver's internal unit to the unit the user chose for
            // that quantity, and is paired with the symbol of that display unit. All four are
            // computed up front even though only one is used.
            float conversion2 = (float)LengthConverter.GetLengthConversionFactor(input.SolverUnits.MAT_THICKNESS_UNIT, (LengthUnit)input.InputUnits.DisplacementTranslation.UnitCode);
            string symbol2 = input.InputUnits.DisplacementTranslation.DefaultUnit.UnitSymbol.Symbol;
            string symbol3 = input.InputUnits.ReinforcementAreaPerLength.DefaultUnit.UnitSymbol.Symbol;
            float conversion3 = (float)AreaPerLengthConverter.GetAreaPerLengthConversionFactor(input.SolverUnits.MAT_AREA_PER_LENGTH, (AreaPerLengthUnit)input.InputUnits.ReinforcementAreaPerLength.UnitCode);
            string symbol4 = input.InputUnits.SoilAllowablePressure.DefaultUnit.UnitSymbol.Symbol;
            float conversion4 = (float)ForcePerAreaConverter.GetPressureConversionFactor(input.SolverUnits.MAT_QA_UNIT, (ForcePerAreaUnit)input.InputUnits.SoilAllowablePressure.UnitCode);
            string symbol5 = input.InputUnits.InternalForceIntensityMomentPerLength.DefaultUnit.UnitSymbol.Symbol;
            float conversion5 = (float)MomentPerLengthConverter.MomentPerLengthConversionFactor(input.SolverUnits.MAT_MOM_PER_LENGTH, (MomentPerLengthUnit)input.InputUnits.InternalForceIntensityMomentPerLength.UnitCode);

            // soiltype chooses the table. Case 0 is keyed by selCon, cases 1 and 2 by hillTyp.
            // Moment captions use the moment-per-length factor, the As captions area per length,
            // Qz pressure, and Dz displacement length.
            switch (soiltype)
            {
                case 0:

                    // selCon 10 has no case, so it keeps the factor of 1 and an empty caption.
                    switch (selCon)
                    {
                        case 0:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Mux(T)";
                            break;
                        case 1:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Mux(B)";
                            break;
                        case 2:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Muy(T)";
                            break;
                        case 3:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Muy(B)";
                            break;
                        case 4:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Mr1(T)";
                            break;
                        case 5:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Mr2(B)";
                            break;
                        case 6:
                            unitConversion = conversion3;
                            legendCaptionInfo = symbol3;
                            legendCaption = "Asx(T)";
                            break;
                        case 7:
                            unitConversion = conversion3;
                            legendCaptionInfo = symbol3;
                            legendCaption = "Asx(B)";
                            break;
                        case 8:
                            unitConversion = conversion3;
                            legendCaptionInfo = symbol3;
                            legendCaption = "Asy(T)";
                            break;
                        case 9:
                            unitConversion = conversion3;
                            legendCaptionInfo = symbol3;
                            legendCaption = "Asy(B)";
                            break;
                        case 11:
                            unitConversion = conversion4;
                            legendCaptionInfo = symbol4;
                            legendCaption = "Qz(dn)";
                            break;
                        case 12:
                            unitConversion = conversion2;
                            legendCaptionInfo = symbol2;
                            legendCaption = "Dz(up)";
                            break;
                        case 13:
                            unitConversion = conversion2;
                            legendCaptionInfo = symbol2;
                            legendCaption = "Dz(dn)";
                            break;
                    }
                    break;
                case 1:

                    switch (hillTyp)
                    {
                        case 1:
                            unitConversion = conversion4;
                            legendCaptionInfo = symbol4;
                            legendCaption = "Qz";
                            break;
                        case 0:
                            unitConversion = conversion2;
                            legendCaptionInfo = symbol2;
                            legendCaption = "Dz";
                            break;
                    }
                    break;
                case 2:

                    switch (hillTyp)
                    {
                        case 0:
                            unitConversion = conversion2;
                            legendCaptionInfo = symbol2;
                            legendCaption = "Dz";
                            break;
                        case 1:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Mxx";
                            break;
                        case 2:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Myy";
                            break;
                        case 3:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Mxy";
                            break;
                        case 4:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Mr1";
                            break;
                        case 5:
                            unitConversion = conversion5;
                            legendCaptionInfo = symbol5;
                            legendCaption = "Mr2";
                            break;
                    }
                    break;
            }

            // With a null target only the factor is returned; PrepareContourData uses this to get
            // a scale without touching the legend text.
            if (solverResult != null)
            {
                solverResult.LegendCaption = legendCaption;
                // Both limits are scaled by the chosen factor before formatting. For example,
                // maxValue 2.5 with a factor of 1000 is shown as 2500 followed by the unit symbol.
                solverResult.LegendInfo = "Max = " + NumberFormatter.Format(maxValue * unitConversion, NativeNumberFormat.F10_3) + " " + legendCaptionInfo + "; Min = " + NumberFormatter.Format(minValue * unitConversion, NativeNumberFormat.F10_3) + " " + legendCaptionInfo;
            }

            return unitConversion;
        }

        /// <summary>
        /// Computes the element nodal values.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="result">The result.</param>
        /// <param name="unitConversion">The unit conversion.</param>
        /// <param name="solverResult">The solver result.</param>
        /// <returns></returns>
        internal static CornerValues ComputeElementNodalValues(MeshElement element, MatResult result, float unitConversion, ContoursDrawingData solverResult)
        {
            // The four raw values map to corners in the order TopRight, BottomRight, TopLeft,
            // BottomLeft; changing this order flips the contour within each element.
            element.NodalValues = new CornerValues()
            {
                TopRight = result.Prop[0] * unitConversion,
                BottomRight = result.Prop[1] * unitConversion,
                TopLeft = result.Prop[2] * unitConversion,
                BottomLeft = result.Prop[3] * unitConversion
            };

            CornerValues internalValues = element.NodalValues;
            // The id-keyed entry is written before the center is interpolated below, while the
            // location cache is filled after it.
            solverResult.ElementNodalValues[element.Id] = internalValues;

            // The center is interpolated from the four corners at the element center's X and Y,
            // then cached under the same X,Y key that StoreCornerValues builds.
            internalValues.Center = BilinearInterpolator.Interpolate(element, internalValues, new Point3D(element.Center.X, element.Center.Y));
            StoreCornerValues(solverResult.ElementValuesCache, element, internalValues);

            return internalValues;
        }

        /// <summary>
        /// Fills the point values.
        /// </summary>
        /// <param name="solver">The contour render info.</param>
        /// <param name="drawingElement">The drawing element.</param>
        /// <param name="solverInteropResult">The solver interop result.</param>
        /// <param name="element">The element.</param>
        internal static void FillPointValues(ContourRenderInfo solver, DrawingElement drawingElement, ContoursDrawingData solverInteropResult, MeshElement element)
        {
            // Each drawing point first reuses a cached value for its exact location. Only on a
            // miss is it interpolated from the element's stored nodal corners, and then cached so
            // later points at that location reuse it.
            for (int i = 0; i < drawingElement.Points.Length; i++)
            {
                Point3D point = drawingElement.Points[i];

                double pointValue;
                if (solverInteropResult.ElementValuesCache.TryGetValue(point, out pointValue))
                {
                    drawingElement.PointValues[i] = pointValue;
                }
                else
                {
                    // This relies on ComputeElementNodalValues having already set
                    // element.NodalValues for this element.
                    pointValue = BilinearInterpolator.Interpolate(element, element.NodalValues, point);
                    drawingElement.PointValues[i] = pointValue;
                    solverInteropResult.ElementValuesCache[point] = pointValue;
                }
            }

            // When the selected result is itself a displacement, the contour values are the
            // displacements, so they are copied across and cached instead of being interpolated a
            // second time. CopyTo needs DisplacementValues to be at least as long as PointValues.
            if (solver.CurrentSelectionIsDisplacement)
            {
                drawingElement.PointValues.CopyTo(drawingElement.DisplacementValues, 0);
                for (int index = 0; index < drawingElement.Points.Length; index++)
                {
                    Point3D point = drawingElement.Points[index];
                    solverInteropResult.ElementDisplacementValuesCache[point] = drawingElement.DisplacementValues[index];
                }

                return;
            }

            // Otherwise displacement values come from the displacement cache or from the element's
            // displacement corners, which requires ComputeElementDisplacementValues to have run
            // for this element.
            for (int index = 0; index < drawingElement.Points.Length; index++)
            {
                Point3D point = drawingElement.Points[index];

                double pointValue;
                if (solverInteropResult.ElementDisplacementValuesCache.TryGetValue(point, out pointValue))
                {
                    drawingElement.DisplacementValues[index] = pointValue;
                }
                else
                {
                    pointValue = BilinearInterpolator.Interpolate(element, element.DisplacementValues, point);
                    drawingElement.DisplacementValues[index] = pointValue;
                    solverInteropResult.ElementDisplacementValuesCache[point] = pointValue;
                }
            }
        }

        /// <summary>
        /// Computes the element displacement values.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="result">The result.</param>
        /// <param name="unitConversion">The unit conversion.</param>
        /// <param name="solverResult">The solver result.</param>
        /// <returns></returns>
        internal static CornerValues ComputeElementDisplacementValues(MeshElement element, MatResult result, float unitConversion, ContoursDrawingData solverResult)
        {
            // Same corner order and scaling as ComputeElementNodalValues, but the results go into
            // the displacement field and the displacement caches, so both sets can be held for one
            // element.
            element.DisplacementValues = new CornerValues()
            {
                TopRight = result.Prop[0] * unitConversion,
                BottomRight = result.Prop[1] * unitConversion,
                TopLeft = result.Prop[2] * unitConversion,
                BottomLeft = result.Prop[3] * unitConversion
            };

            CornerValues internalValues = element.DisplacementValues;
            solverResult.ElementDisplacementValues[element.Id] = internalValues;

            // The center is interpolated from the displacement corners and cached by location
            // together with them.
            internalValues.Center = BilinearInterpolator.Interpolate(element, internalValues, new Point3D(element.Center.X, element.Center.Y));
            StoreCornerValues(solverResult.ElementDisplacementValuesCache, element, internalValues);

            return internalValues;
        }

        /// <summary>
        /// Prepares the contour data.
        /// </summary>
        /// <param name="solverInterop">The solver interop.</param>
        /// <param name="input">The input.</param>
        /// <param name="nrGraphInputControl">The nr graph input control.</param>
        /// <param name="unFltGraphArray">The un flt graph array.</param>
        /// <returns></returns>
        internal static ContourRenderInfo PrepareContourData(SolverInterop solverInterop, SolverInteropContext input, ContoursDrawingParameters nrGraphInputControl, ResultGrid unFltGraphArray)
        {
            ContourRenderInfo solver = new ContourRenderInfo();

            // A SectionAction or Pressure selection with a non-zero sub-selection loads a separate
            // MaxMin grid from the solver files. This branch is checked first, so it wins even
            // when Selected is 12 or 13.
            if ((nrGraphInputControl.SelectionType == ContourSelectionType.SectionAction || nrGraphInputControl.SelectionType == ContourSelectionType.Pressure) &&
                (short)nrGraphInputControl.SubSelection > 0)
            {
                solver.Contours = LoadContourResult(solverInterop, input, nrGraphInputControl.Selected, ContourSubSelection.MaxMin, nrGraphInputControl.SelectionType);
                solver.MustCalculateDisplacement = true;
            }
            else if (nrGraphInputControl.SubSelection == ContourSubSelection.MaxMin || nrGraphInputControl.Selected == 12 || nrGraphInputControl.Selected == 13)
            {
                solver.MustCalculateDisplacement = true;
                solver.Contours = unFltGraphArray;
                solver.CurrentSelectionIsDisplacement = true;
            }

            // When neither branch matched, Contours stays unset and Max, Min and UnitConversion
            // keep their defaults.
            if (solver.MustCalculateDisplacement)
            {
                // Index 2 holds the maximum and index 3 the minimum of the chosen grid; they are
                // passed as min and max to the factor lookup.
                solver.Max = solver.Contours.contour_value[2];
                solver.Min = solver.Contours.contour_value[3];
                // A null drawing data means only the factor is returned, with no legend text
                // written. The selection type stands in for soiltype, Selected for selCon, and
                // hillTyp is fixed at 0.
                solver.UnitConversion = GetUnitConversionFactor(null, input, (short)nrGraphInputControl.SelectionType, nrGraphInputControl.Selected, 0, solver.Min, solver.Max);
            }

            return solver;
        }
    }
}
