/*
 * Projects the editor's grid segments to screen space and highlights hovered grid lines.
 * RenderBackground refills the public VisualEnds map with the screen-space ends of every segment,
 * keyed by grid line model. RenderForeground then draws each hovered line from that map, thicker
 * and in the hover color, so it depends on RenderBackground having run first. GetVisualLineEnds
 * does the same projection for a single segment on demand. Line thickness and grid color are read
 * again from the grid settings on each background pass.
 */
namespace MeldaZa.Products.Mats.Rendering
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using CoreAssets.GUI.DesktopControls.Editor.Core;
    using CoreAssets.Geometry.Data;

    using devDept.Geometry;
    using devDept.Graphics;
    using devDept.Eyeshot;

    using MeldaZa.Products.Mats.Core.Application.Misc;
    using MeldaZa.Products.Mats.Model.Entities.Others;

    #endregion

    internal sealed class CoreGridRenderer : BaseCoreRenderer
    {
        #region Fields

        /// <summary>
        /// Screen-space start and end for each grid line, rebuilt from scratch on every
        /// RenderBackground; lines missing from it are not drawn.
        /// </summary>
        public Dictionary<GridLineModel, Tuple<Point3D, Point3D>> VisualEnds { get; } =
            new Dictionary<GridLineModel, Tuple<Point3D, Point3D>>();

        private Color gridColor;

        private GridLineSettings settings;

        internal static readonly Color HoverColor = Color.FromArgb(255, 160, 226, 126);

        internal static readonly Color SelectionColor = Color.ForestGreen;

        private float gridLineThickness;

        #endregion

        #region Public methods and operators

        public void RenderBackground()
        {
            Context.EnableXOR(true);
            this.ApplySettings();

            // Cleared first so that lines removed since the last pass leave no stale entries.
            this.VisualEnds.Clear();

            foreach (var entry in this.EditorContext.GridSegments)
            {
                var segment = entry.Value;

                // Each segment end is placed at Z = 0 before projection.
                var start = this.Editor.WorldToScreen(
                        new Point3D(segment.StartPoint.X, segment.StartPoint.Y, 0));
                var end = this.Editor.WorldToScreen(
                    new Point3D(segment.EndPoint.X, segment.EndPoint.Y, 0));

                this.VisualEnds[entry.Key] = new Tuple<Point3D, Point3D>(start, end);
            }

            Context.EnableXOR(false);
        }

        public override void RenderForeground()
        {
            // Returns early when nothing is hovered or selected, or when no ends have been
            // computed yet, before the blend state is touched.
            if (!this.EditorContext.Selection.Grid.Hovered.Any() && !this.EditorContext.Selection.Grid.Any)
            {
                return;
            }

            if (!this.VisualEnds.Any())
            {
                return;
            }

            Context.PushBlendState();
            Context.SetState(blendStateType.BlendDisableText);
            this.DrawHoveredLines();
            Context.PopBlendState();
        }

        /// <summary>
        /// Projects one segment the same way RenderBackground does, but does not store the result.
        /// </summary>
        public Tuple<Point3D, Point3D> GetVisualLineEnds(SegmentData segment)
        {
            if (segment == null)
            {
                throw new ArgumentNullException("segment");
            }

            // The original value of the start varible is converted here
            var start = Editor.WorldToScreen(new Point3D(segment.StartPoint.X, segment.StartPoint.Y, 0));

            // The original value of the end varible is converted here
            var end = Editor.WorldToScreen(new Point3D(segment.EndPoint.X, segment.EndPoint.Y, 0));

            return new Tuple<Point3D, Point3D>(start, end);
        }

        #endregion

        #region Methods

        private void ApplySettings()
        {
            this.settings = this.EditorContext.Settings.GridSettings;
            this.gridLineThickness = settings.GetGridLineThickness();
            this.gridColor = EyeshotHelper.Convert(this.settings.GridLinesColor);
        }

        private void DrawHoveredLines()
        {
            if (this.EditorContext.Selection.Grid.Hovered.Any())
            {
                // Line width, color and blend state are set once for all the hovered lines.
                this.SetActiveMode(ColorMode.Hover);

                foreach (var lineModel in this.EditorContext.Selection.Grid.Hovered)
                {
                    if (!this.VisualEnds.TryGetValue(lineModel, out var ends))
                    {
                        continue;
                    }

                    this.Context.DrawLine(ends.Item1, ends.Item2);
                }
            }

        }

        /// <summary>
        /// Example: with a grid line thickness of 2, hover draws at 3 and selection at 3.6; regular
        /// and dimensions modes use the grid's own thickness and color.
        /// </summary>
        private void SetActiveMode(ColorMode mode)
        {
            float lineSize;
            Color color;
            switch (mode)
            {
                case ColorMode.Regular:
                    lineSize = this.gridLineThickness;
                    color = this.gridColor;
                    break;
                case ColorMode.Hover:
                    lineSize = this.gridLineThickness * 1.5f;
                    color = HoverColor;
                    break;
                case ColorMode.Selection:
                    lineSize = this.gridLineThickness * 1.8f;
                    color = SelectionColor;
                    break;
                case ColorMode.Dimensions:
                    lineSize = this.gridLineThickness;
                    color = this.gridColor;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }

            Context.SetLineSizeExt(lineSize);
            Context.SetColorWireframe(color, false);
            Context.SetState(blendStateType.BlendDisableText);
        }

        #endregion

        private enum ColorMode
        {
            Regular,

            Hover,

            Selection,

            Dimensions,
        }
    }
}
