/*
 * Draws the text labels of columns on top of the view. For each snapped node point that has a
 * column assigned, it picks either the node's display column ID or the column definition's label.
 * It then shifts the node point along Y by half the column's converted Y dimension, projects it to
 * screen space and draws the text bottom-centred on that point. Label size and color are read
 * again from the general settings on every call.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using MeldaZa.Products.Mats.Core.Application.Misc;


namespace MeldaZa.Products.Mats.Rendering
{
    internal sealed class ColumnsCoreRenderer : BaseCoreRenderer
    {
        #region Fields

        private GeneralSettings settings;

        private float labelSize = 10;

        private Color labelColor = Color.Black;

        #endregion

        #region Methods

        public override void RenderForeground()
        {
            // Returns before the blend state is pushed, so the push and pop below always stay
            // paired.
            if (!RenderOptions.ShowColumns || !RenderOptions.ShowColumnLabels || RenderOptions.Extrude || IsDeformedContourShown)
            {
                return;
            }

            ApplySettings();

            Context.PushBlendState();
            Context.SetState(blendStateType.BlendDisableText);

            var settings = EditorContext.ProjectContext.Model.Units;

            var font = FontsCache.GetOrCreate(RendererConstants.DefaultFontName, this.labelSize);

            foreach (var nodePoint in EditorContext.SnappingCache.NodePoints)
            {
                var columnDefinition = Project.TemporaryAssignments.GetColumn(nodePoint.Node);

                if (columnDefinition == null)
                {
                    continue;
                }

                var label = EditorContext.RenderOptions.SelectedColumnTextCategory == ObjectTextCategory.ID 
                    ? nodePoint.Node.Assignments.DisplayColumnId
                    : columnDefinition.Label;

                if (string.IsNullOrWhiteSpace(label))
                {
                    continue;
                }

                // Example: a node at Y = 5 whose converted Y dimension is 0.4 gets its label
                // anchored at Y = 5.2 before projection.
                var geometryWidth = columnDefinition.YDimension;

                geometryWidth = settings.ColumnXDim.UnitSet.Convert(settings.ColumnXDim.SelectedUnit,
                    settings.StructureDimensionAttributeSet.SelectedUnit, geometryWidth);

                // The node's point is cloned so the Y offset does not move the node itself.
                var labelPoint = (Point3D)nodePoint.Node.Point.Clone();

                labelPoint.Y += geometryWidth / 2;

                labelPoint = Editor.WorldToScreen(labelPoint);

                Editor.DrawTextExt((int)labelPoint.X, (int)labelPoint.Y, label, font, this.labelColor, Color.Transparent, ContentAlignment.BottomCenter, RotateFlipType.Rotate180FlipX, false);
            }

            Context.PopBlendState();
        }

        /// <summary>
        /// Refreshes label size and color from the current general settings; RenderForeground calls
        /// it each pass, so a settings change shows on the next draw.
        /// </summary>
        private void ApplySettings()
        {
            settings = EditorContext.Settings.GeneralSettings;
            labelSize = settings.LabelsSize;
            labelColor = EyeshotHelper.Convert(settings.LabelsColor);
        }

        #endregion
    }
}
