/*
 * Draws, for the load case named by the point-load color filter, each slab's area-load value as a
 * text label in screen space. RenderForeground returns early unless slabs, loads, area loads and
 * load texts are all shown, a filter is set and the view is not extruded, meshed or contoured. It
 * then reloads label settings, collects the slabs whose load is above a tiny threshold and records
 * the largest absolute Wz among them. For each slab with non-empty geometry, it formats the value,
 * gets an anchor from GetTextPosition, projects it to the screen and draws it. The maximum has to
 * be stored before GetTextPosition runs, because CalculateAreaLoadHeight divides by it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot;
using devDept.Graphics;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Editor.Slabs;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.Products.Mats.Rendering
{
    internal sealed class AreaLoadCoreRenderer : BaseCoreRenderer
    {
        private Core.Application.Misc.GeneralSettings settings;
        /// <summary>
        /// Largest absolute Wz among the slabs collected in the current call. If no slab qualifies,
        /// it keeps its old value, but then the loop draws nothing and it is not read.
        /// </summary>
        private double maxAbsSurfaceLoadValue;
        /// <summary>
        /// These defaults hold only until ApplySettings overwrites them on each foreground pass.
        /// </summary>
        private float labelSize = 10f;
        private System.Drawing.Color labelColor = System.Drawing.Color.Black;

        public override void RenderForeground()
        {
            var nodesLoadCasePointLoadColorFilter = RenderOptions.NodesLoadCasePointLoadColorFilter;

            // The filter string also picks the load case passed to GetSurfaceLoad, so with an
            // empty filter there is nothing to look up.
            if (!RenderOptions.ShowSlabs ||
                !RenderOptions.ShowLoads ||
                !RenderOptions.ShowAreaLoads ||
                !RenderOptions.ShowPointLoadTexts ||
                string.IsNullOrWhiteSpace(nodesLoadCasePointLoadColorFilter) ||
                IsExtrudeOrMeshOrContours)
            {
                return;
            }

            // Pre-cache the label settings before drawing.
            ApplySettings();

            // The push comes after every early return, so each push here is matched by the pop
            // after the loop.
            Context.PushBlendState();
            Context.SetState(blendStateType.blendFactorSrc_THREE |
                             blendStateType.blendFactorDst_SEVEN |
                             blendStateType.blendEquation_ZERO);
           
            var slabsWithAreaLoadAssigned = GetSlabsWithAreaLoadAssigned();

            // Max throws on an empty sequence, so the maximum is updated only when at least one
            // slab qualifies.
            if (slabsWithAreaLoadAssigned.Count > 0)
            {
                maxAbsSurfaceLoadValue = slabsWithAreaLoadAssigned.Max(slab => System.Math.Abs(GetSurfaceLoad(slab).Wz));
            }

            var font = FontsCache.GetOrCreate(RendererConstants.DefaultFontName, labelSize);
            var isCameraInDefaultPosition = Editor.IsCameraInDefaultPosition();
            // ShowSlabs is already known to be true here because of the early return, so in effect
            // this follows ShowSlabLabels alone.
            var shouldOffsetVertically = RenderOptions.ShowSlabs && RenderOptions.ShowSlabLabels;

            foreach (var slab in slabsWithAreaLoadAssigned)
            {
                var shapeGeometry = EditorContext.ModelContext.Geometry.Get(slab);
                if (shapeGeometry == null || shapeGeometry.IsEmpty)
                {
                    continue;
                }

                string textToDisplay = GetTextToDisplay(slab);
                var (textPosition, contentAlignment) = GetTextPosition(slab, isCameraInDefaultPosition);

                var screenPosition = Editor.WorldToScreen(textPosition);

                // Offset vertically in default camera position with slab labels displayed.
                if (isCameraInDefaultPosition && shouldOffsetVertically)
                {
                    // SlabsCoreRenderer anchors slab labels at the same centroid or fallback
                    // point, so moving this text up by one font height keeps the two labels from
                    // overlapping.
                    screenPosition.Y -= font.GetHeight();
                }

                Editor.DrawTextExt(
                    (int)screenPosition.X,
                    (int)screenPosition.Y,
                    textToDisplay,
                    font,
                    labelColor,
                    System.Drawing.Color.Transparent,
                    contentAlignment
                );
            }

            Context.PopBlendState();
        }

        private void ApplySettings()
        {
            settings = EditorContext.Settings.GeneralSettings;
            labelSize = settings.LabelsSize;
            labelColor = EyeshotHelper.Convert(settings.LabelsColor);
        }

        private bool HasSurfaceLoadAssigned(ShapeModel slab)
        {
            var nodesLoadCasePointLoadColorFilter = EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter;
            var surfaceLoad = slab.Assignments.GetSurfaceLoad(nodesLoadCasePointLoadColorFilter);
            // Loads with an absolute value up to 1e-7 count as unassigned. This means every stored
            // maximum is above 1e-7 and the division in CalculateAreaLoadHeight never divides by
            // zero.
            return surfaceLoad != null && System.Math.Abs(surfaceLoad.Wz) > 1e-7;
        }

        private SurfaceLoadAssignmentModel GetSurfaceLoad(ShapeModel slab)
        {
            var nodesLoadCasePointLoadColorFilter = EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter;
            var surfaceLoad = slab.Assignments.GetSurfaceLoad(nodesLoadCasePointLoadColorFilter);

            return surfaceLoad;
        }

        private List<ShapeModel> GetSlabsWithAreaLoadAssigned()
        {
            var slabs = EditorContext.ProjectContext.Model.Shapes;
            return slabs.Where(HasSurfaceLoadAssigned).ToList();
        }

        private double CalculateAreaLoadHeight(ShapeModel slab)
        {
            double wz = System.Math.Abs(GetSurfaceLoad(slab).Wz);
            // Wz is scaled against the largest load, so it lands in 0..1. For example, Wz = -5
            // with a maximum of 10 gives 0.5.
            double normalizedMagnitude = wz / maxAbsSurfaceLoadValue;

            const double baseArrowHeight = 0.045;
            double arrowLength = CalculateSymbolSize(baseArrowHeight);
            // PointLoadSize is a percentage, so 50 becomes 0.5. With the 0.5 above, the result is
            // half of the other three factors multiplied together.
            double pointLoadModelSize = EditorContext.RenderOptions.PointLoadSize / 100.0;

            return arrowLength *
                   pointLoadModelSize *
                   PointLoadsRenderer.BaseMainLineLengthFactor *
                   normalizedMagnitude *
                   RendererConstants.LoadSizeMultiplier;
        }

        private string GetTextToDisplay(ShapeModel slab)
        {
            // Get the surface load for slab for the currently selected load case.
            var nodesLoadCasePointLoadColorFilter = EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter;
            var surfaceLoad = slab.Assignments.GetSurfaceLoad(nodesLoadCasePointLoadColorFilter);
            if (surfaceLoad == null)
            {
                return string.Empty;
            }

            var wz = EditorContext.ProjectContext.Model.Units.ForcePerUnitAreaAttributeSet.UnitValueFormatter.CreateDisplayValue(surfaceLoad.Wz);

            // Only non-zero values have trailing zeroes trimmed. A zero result is returned exactly
            // as the unit formatter produced it.
            if (System.Math.Abs(surfaceLoad.Wz) > 1e-7)
            {
                wz = MatsModelHelper.TruncateTrailingZeroes(wz);
            }

            return wz;
        }

        private (devDept.Geometry.Point3D textPosition, System.Drawing.ContentAlignment contentAlignment)
            GetTextPosition(ShapeModel slab, bool isCameraInDefaultPosition)
        {
            var point = slab.GetCentroid();            
            // The height is worked out before it is known whether it will be used. It only matters
            // outside the default camera position.
            var height = CalculateAreaLoadHeight(slab);
            var contentAlignment = System.Drawing.ContentAlignment.MiddleCenter;

            // The centroid of a concave or holed shape can fall outside it, so in that case an
            // internal point is used instead.
            if (point is null || slab.IsInsideOrOnEdge(point.Value) is false)
            {
                // Get a point that is inside the shape.
                var points = slab.GetInternalPointsNetTopology();

                if (points.Any())
                {
                    // Order the points by X and Y.
                    var firstPoint = points
                        .OrderBy(p => p.X)
                        .ThenBy(p => p.Y)
                        .First();

                    point = firstPoint;
                }
                else
                {
                    // When there is no internal point, the default Point is used so that
                    // point.Value below always has a value.
                    point = default(Point);
                }

                // Alignment changes to BottomLeft only for the fallback anchor. The centroid case
                // stays MiddleCenter.
                contentAlignment = System.Drawing.ContentAlignment.BottomLeft;
            }

            // In the default camera position the plain point is converted. Otherwise the point is
            // converted together with the height from CalculateAreaLoadHeight.
            var textPosition = isCameraInDefaultPosition
                ? point.Value.Convert()
                : MatsSlabsHelper.ConvertAndAddDepth(point.Value, height);

            return (textPosition, contentAlignment);
        }       
    }
}
