/*
 * Draws one text label per slab shape, taking its content from the slab text category selected in
 * the render options. RenderForeground returns early unless slabs and slab labels are shown and
 * the view is not extruded, meshed or contoured. It then reloads label size and color and pushes a
 * blend state. For each shape of type Slab that has a slab definition, it formats the text, finds
 * an anchor and draws it at the projected screen position. Empty or whitespace texts are skipped.
 * The anchor rules match those of AreaLoadCoreRenderer, which moves its own labels up to avoid
 * overlapping these.
 */
using System;
using System.Linq;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;
using MeldaZa.CoreAssets.GUI.Framework.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Editor.Slabs;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.Products.Mats.Rendering
{
    internal sealed class SlabsCoreRenderer : BaseCoreRenderer
    {
        private Core.Application.Misc.GeneralSettings settings;
        /// <summary>
        /// These defaults are replaced by the general settings each time ApplySettings runs.
        /// </summary>
        private float labelSize = 10f;
        private System.Drawing.Color labelColor = System.Drawing.Color.Black;

        public override void RenderForeground()
        {
            if (!RenderOptions.ShowSlabs ||
                !RenderOptions.ShowSlabLabels ||
                IsExtrudeOrMeshOrContours)
            {
                return;
            }

            // Pre-cache the label settings before drawing.
            ApplySettings();

            // The blend state is pushed only after the early return, so it is always paired with
            // the pop at the end.
            Context.PushBlendState();
            Context.SetState(blendStateType.blendFactorSrc_THREE |
                             blendStateType.blendFactorDst_SEVEN |
                             blendStateType.blendEquation_ZERO);

            var font = FontsCache.GetOrCreate(RendererConstants.DefaultFontName, labelSize);

            foreach (var slab in EditorContext.ProjectContext.Model.Shapes)
            {
                // Shapes of other types, and slabs without a definition, get no label.
                if (slab.Assignments.Type != ShapeType.Slab ||
                    slab.Assignments.SlabDefinition == null)
                {
                    continue;
                }

                string textToDisplay = GetTextToDisplay(slab);
                // Categories such as Label, Concrete or Reinforcement can give null or blank text,
                // and those slabs are skipped instead of drawing an empty label.
                if (string.IsNullOrWhiteSpace(textToDisplay))
                {
                    continue;
                }
                var (textPosition, contentAlignment) = GetTextPosition(slab);

                var screenPosition = Editor.WorldToScreen(textPosition.Convert());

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

        private string GetTextToDisplay(Model.Entities.Others.ShapeModel slab)
        {
            var categoryValue = EditorContext.RenderOptions.SelectedSlabTextCategory;

            // Each category reads a different assignment field. A value not handled here throws,
            // so any new category needs its own case.
            switch (categoryValue)
            {
                case ObjectTextCategory.Label:
                    return slab.Assignments.SlabLabel;

                // For example, DisplaySlabId 3 with SlabOrder 7 shows as "3 (0: 7)" on a
                // development machine and "3" elsewhere.
                case ObjectTextCategory.ID:
                    {
                        // In development mode show the serial number of the object. This value is used to find the wrong functioning object.
                        var slabOrder = DevelopmentHelper.ExecutesOnDevelopmentMachine()
                            ? $" (0: {slab.Assignments.SlabOrder})"
                            : string.Empty;

                        return $"{slab.Assignments.DisplaySlabId}{slabOrder}";
                    }

                case ObjectTextCategory.Soil:
                    // A missing soil label shows the localized none text instead of being skipped.
                    return string.IsNullOrWhiteSpace(slab.Assignments.SoilLabel)
                        ? CoreAssets.Localizer.Strings.StringHyphenNoneHyphen
                        : slab.Assignments.SoilLabel;

                case ObjectTextCategory.Thickness:
                    // The display value is built with the thickness formatter and followed by the
                    // symbol of the selected thickness unit.
                    return slab.Assignments.SlabDefinition is null
                        ? string.Empty
                        : $"{EditorContext.ProjectContext.Model.Units.SlabThickness.UnitValueFormatter.CreateDisplayValue(slab.Assignments.SlabDefinition.Thickness).Space()}{EditorContext.ProjectContext.Model.Units.SlabThickness.SelectedUnit.UnitSymbol.Symbol}";

                case ObjectTextCategory.Concrete:
                    return slab.Assignments.ConcreteLabel;

                case ObjectTextCategory.Reinforcement:
                    return slab.Assignments.ReinforcementLabel;

                case ObjectTextCategory.DesignParam:
                    return slab.Assignments.DesignParametersLabel;

                default:
                    throw new ArgumentOutOfRangeException(nameof(EditorContext.RenderOptions.SelectedSlabTextCategory));
            }
        }

        private (Point textPosition, System.Drawing.ContentAlignment contendAlignment)
            GetTextPosition(Model.Entities.Others.ShapeModel slab)
        {
            var point = slab.GetCentroid();

            // The centroid is used, with MiddleCenter alignment, only when it exists and lies
            // inside the shape or on its edge.
            if (point.HasValue && slab.IsInsideOrOnEdge(point.Value))
            {
                return (point.Value, System.Drawing.ContentAlignment.MiddleCenter);
            }

            // Get a point that is inside the shape.
            var points = slab.GetInternalPointsNetTopology();

            // Picks the internal point with the smallest X, breaking ties by smallest Y.
            // FirstOrDefault gives the default Point when there are no internal points.
            var position = points
                .OrderBy(p => p.X)
                .ThenBy(p => p.Y)
                .FirstOrDefault();

            return (position, System.Drawing.ContentAlignment.BottomLeft);
        }
    }
}
