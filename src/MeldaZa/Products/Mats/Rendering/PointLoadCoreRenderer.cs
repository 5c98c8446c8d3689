/*
 * Draws text labels for the point loads assigned to nodes in the selected load case, as a
 * foreground pass over the editor view. RenderForeground checks the visibility options and the
 * load-case filter, refreshes font and color from general settings, collects the nodes that have a
 * point load in that case, and draws their labels inside a pushed transparent blend state. For
 * each node, the Pz, Mx and My labels are placed separately, each only when its magnitude exceeds
 * Epsilon. Each label is offset from the node by a distance scaled from the symbol size.
 * Placement, alignment and rotation change depending on whether the camera is in its default
 * position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Geometry;
using devDept.Graphics;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Rendering
{
    /// <summary>
    /// Renderer responsible for rendering internal node point loads
    /// </summary>
    internal sealed class PointLoadCoreRenderer : BaseCoreRenderer
    {
        /// <summary>
        /// A component whose magnitude is at or below this is treated as zero and gets no label;
        /// divided by 1000, it also decides whether trailing zeroes are trimmed.
        /// </summary>
        private const double Epsilon = 0.0001;

        private GeneralSettings settings;
        private Font font;
        private float labelSize = 10f;
        private Color labelColor = Color.Black;

        public override void RenderForeground()
        {
            string loadCase = RenderOptions.NodesLoadCasePointLoadColorFilter;
            if (!RenderOptions.ShowNodes || !RenderOptions.ShowLoads || !RenderOptions.ShowPointLoads || !
                RenderOptions.ShowPointLoadTexts || IsExtrudeOrMeshOrContours || string.IsNullOrWhiteSpace(loadCase))
            {
                return;
            }

            // Must run before Render, because RenderPointLoadLabel draws with the font and
            // labelColor set here.
            ApplySettings();
            List<NodeModel> nodes = EditorContext.ProjectContext.Model.Nodes.Where(item => item.Assignments.GetPointLoad(loadCase) != null).ToList();
            // The previous blend state is pushed before switching to transparent and popped after
            // drawing, so later renderers see it unchanged.
            Context.PushBlendState();
            Context.SetState(blendStateType.Transparent);

            Render(nodes);

            Context.PopBlendState();
        }

        private void ApplySettings()
        {
            settings = EditorContext.Settings.GeneralSettings;
            labelSize = settings.LabelsSize;
            labelColor = settings.LabelsColor.Convert();

            font = FontsCache.GetOrCreate(RendererConstants.DefaultFontName, labelSize);
        }

        private void Render(IEnumerable<NodeModel> nodes)
        {
            // The lookup repeats the one used to build the node list, and the null check skips any
            // node whose load for this case is absent.
            string pointLoadLoadCaseFilter = EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter;
            foreach (NodeModel node in nodes)
            {
                ConcentratedLoadAssignmentModel pointLoad = node.Assignments.GetPointLoad(pointLoadLoadCaseFilter);
                if (pointLoad != null)
                {
                    RenderPointLoadLabel(node.Location.Convert(), pointLoad);
                }
            }
        }

        private void RenderPointLoadLabel(Point3D location, ConcentratedLoadAssignmentModel assignment)
        {
            // One offset is used for all three labels, so the labels scale together with the point
            // load symbols.
            double labelOffset = CalculatePointLoadLineSize();
            bool isInDefaultCameraPosition = Editor.IsCameraInDefaultPosition();

            if (Math.Abs(assignment.Pz) > Epsilon)
            {
                // In the default camera, the Pz label stays at node height and is shifted
                // diagonally by 5% of the offset. For example, an offset of 2 shifts it 0.1 in X
                // and Y. In other views, it is raised by the full offset along Z.
                double vertical = isInDefaultCameraPosition ? 0 : labelOffset;
                double horizontal = isInDefaultCameraPosition ? labelOffset * 0.05 : 0;
                Point3D locationScreen = Editor.WorldToScreen(location + new Point3D(horizontal, horizontal, vertical));
                double screenX = locationScreen.X;
                double screenY = locationScreen.Y;
                // Screen coordinates are truncated to whole pixels.
                Editor.DrawTextExt((int)screenX, (int)screenY, FormatForce(assignment.Pz), font, labelColor, Color.Transparent,
                    isInDefaultCameraPosition ? ContentAlignment.BottomLeft : ContentAlignment.BottomCenter,
                    isInDefaultCameraPosition ? RotateFlipType.Rotate180FlipX : RotateFlipType.Rotate90FlipX, false);

            }

            if (Math.Abs(assignment.Mx) > Epsilon)
            {
                // The Mx label sits on the negative X side of the node: half the offset away in
                // the default camera, the full offset otherwise.
                double horizontal = isInDefaultCameraPosition ? labelOffset / 2 : labelOffset;
                Point3D locationScreen = Editor.WorldToScreen(location + new Point3D(-horizontal, 0, 0));
                double screenX = locationScreen.X;
                double screenY = locationScreen.Y;
                Editor.DrawTextExt((int)screenX, (int)screenY, FormatMoment(assignment.Mx), font, labelColor, Color.Transparent,
                    isInDefaultCameraPosition ? ContentAlignment.TopCenter : ContentAlignment.BottomLeft,
                    RotateFlipType.Rotate180FlipX, false);

            }

            if (Math.Abs(assignment.My) > Epsilon)
            {
                // The My label sits on the negative Y side, with the same half or full offset rule
                // as Mx.
                double vertical = isInDefaultCameraPosition ? labelOffset / 2 : labelOffset;
                Point3D locationScreen = Editor.WorldToScreen(location + new Point3D(0, -vertical, 0));
                double screenX = locationScreen.X;
                double screenY = locationScreen.Y;
                Editor.DrawTextExt((int)screenX, (int)screenY, FormatMoment(assignment.My), font, labelColor, Color.Transparent,
                    isInDefaultCameraPosition ? ContentAlignment.MiddleRight : ContentAlignment.BottomLeft,
                    isInDefaultCameraPosition ? RotateFlipType.Rotate90FlipX : RotateFlipType.Rotate180FlipX, false);

            }
        }

        private double CalculatePointLoadLineSize()
        {
            // The result is the symbol size, times PointLoadSize read as a percentage, times the
            // shared line-length factor. PointLoadSize 150 therefore makes the offset 1.5 times
            // larger than at 100.
            double symbolSize = CalculateSymbolSize(0.045);
            double pointLoadSize = EditorContext.RenderOptions.PointLoadSize/100.0;
            return symbolSize * pointLoadSize * PointLoadsRenderer.BaseMainLineLengthFactor;
        }

        private string FormatForce(double value)
        {
            string text = EditorContext.ProjectContext.Model.Units.LoadsConcentratedPz.UnitValueFormatter.CreateDisplayValue(value);

            // Values within 1e-7 of zero keep the formatter's text unchanged. Every label drawn
            // here exceeds Epsilon, so for these labels trimming always happens.
            if (Math.Abs(value) > Epsilon / 1000)
            {
                text = text.TruncateTrailingZeroes();
            }

            return text;
        }

        private string FormatMoment(double value)
        {
            // Both Mx and My are formatted with the Mx unit formatter.
            string text = EditorContext.ProjectContext.Model.Units.LoadsConcentratedMx.UnitValueFormatter.CreateDisplayValue(value);

            if (Math.Abs(value) > Epsilon / 1000)
            {
                text = text.TruncateTrailingZeroes();
            }

            return text;
        }
    }
}
