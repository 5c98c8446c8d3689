/*
 * Draws a structural grid into the editor: the grid lines, a circled label at one end of each
 * labelled line, a dimension for every bay between neighbouring lines, and an overall dimension
 * per axis. Render runs the steps in a fixed order between BeginInit and EndInit: bounds, then
 * layers and settings, then the lists of lines to dimension, then the segment map in
 * EditorContext.GridSegments, then the label block, then lines, dimensions and labels as the
 * render options allow, and finally the overall dimensions. Lines, bay dimensions and labels are
 * kept in caches keyed by grid location or label text, so unchanged entities are reused and stale
 * ones are removed from Editor.Entities. Every placement reads SmartGridBox through
 * GetGridBoundingBox, and the previous* snapshots decide whether the shared label block must be
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Grid;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;
using Point = devDept.Geometry.Point3D;
using Vector3D = devDept.Geometry.Vector3D;


namespace MeldaZa.Products.Mats.Rendering
{
    /// <summary>
    /// Holds entity caches between calls, so repeated Render calls update the editor's existing
    /// entities instead of rebuilding them all; InvalidateSelection only restyles line entities
    /// that an earlier Render placed in the line caches.
    /// </summary>
    internal sealed class GridRenderer : BaseRenderer, IGridRenderer
    {
        /// <summary>
        /// Lower bound of the fallback extent used when an axis has fewer than two grid lines;
        /// GetStartCoordinate takes the minimum of this and the real coordinate, so the fallback
        /// box reaches at least down to it.
        /// </summary>
        public const double DefaultGridStart = 0;

        /// <summary>
        /// Upper bound of the same fallback extent: with no lines on an axis the box spans 0 to 22
        /// there, and a single line at 30 widens it to 0–30 because GetEndCoordinate takes the
        /// maximum.
        /// </summary>
        public const double DefaultGridEnd = 22;



        /// <summary>
        ///     Caches the dimensions drawn along the horizontal grid lines.
        /// </summary>
        private readonly FastDuplicateCache<Point, CustomLinearDim> horizontalDimsCache =
            new FastDuplicateCache<Point, CustomLinearDim>(new PointComparer());

        /// <summary>
        ///     Caches the dimensions drawn along the vertical grid lines.
        /// </summary>
        private readonly FastDuplicateCache<Point, CustomLinearDim> verticalDimsCache =
            new FastDuplicateCache<Point, CustomLinearDim>(new PointComparer());

        /// <summary>
        /// Horizontal grid lines in model order, filtered and padded by CreateGridsForDimensions;
        /// AddHorizontalGridDims draws one dimension per neighbouring pair, and the count drives
        /// TotalHorizontalDimensionsAreVisible, so the list must be rebuilt before segments and
        /// labels are computed.
        /// </summary>
        private readonly List<GridLineModel> horizontalDimensionGridLines = new List<GridLineModel>();

        /// <summary>
        /// Vertical counterpart: neighbouring pairs give the bay dimensions along the top or bottom
        /// edge, and with more than two entries the overall dimension across the width is drawn.
        /// </summary>
        private readonly List<GridLineModel> verticalDimensionGridLines = new List<GridLineModel>();

        /// <summary>
        /// Clone of the settings seen by the previous InitializeSettings call; it is null until the
        /// first render, which forces the label block to be rebuilt.
        /// </summary>
        private GridLineSettings? previousSettings;

        /// <summary>
        /// Current grid settings, replaced at the start of every render through InitializeSettings
        /// from Settings.GridSettings, or from GridLineSettings.Default when that is null.
        /// </summary>
        private GridLineSettings settings = GridLineSettings.Default;

        /// <summary>
        ///     Used for reuse in case only 1 label changes. Only the changed
        ///     attribute will be modified.
        /// </summary>
        private readonly Dictionary<string, BlockReference> verticalLabelsCache =
            new Dictionary<string, BlockReference>();

        /// <summary>
        ///     Used for reuse in case only 1 label changes. Only the changed
        ///     attribute will be modified.
        /// </summary>
        private readonly Dictionary<string, BlockReference> horizontalLabelsCache =
            new Dictionary<string, BlockReference>();

        /// <summary>
        /// Material of the filled label circle; Initialize creates or updates it as white on each
        /// render.
        /// </summary>
        private const string GridLabelsMaterial = "GridLabelsMaterial";

        /// <summary>
        /// Name of the single block definition that every label BlockReference points at, so
        /// rebuilding it in GenerateBlocks restyles all labels at once.
        /// </summary>
        private const string BlockKey = "GridLabelBlock";

        /// <summary>
        /// Attribute tag shared by the block definition, which holds a "?" placeholder, and by each
        /// BlockReference, which stores its own label text under it.
        /// </summary>
        private const string GridLabelValueKey = "GridLabelValue";

        /// <summary>
        /// Edge extensions recorded at the last InitializeSettings call; a change in either one
        /// marks the label block for rebuild.
        /// </summary>
        private double previousEdgeExtensionVertical;

        private double previousEdgeExtensionHorizontal;

        /// <summary>
        /// Copy of the render options from the previous render; only LabelSize is compared, because
        /// it scales the text height built into the label block.
        /// </summary>
        private MatsRenderOptions? previousRenderOptions;

        /// <summary>
        /// Grid box, or VirtualGridBox, from the previous render; a change in its width or height
        /// rebuilds the label block, because label sizes are derived from the workspace box.
        /// </summary>
        private BoundingBoxData? previousGridSize;

        /// <summary>
        /// Workspace box from the previous render, compared by width and height only, so moving the
        /// box without resizing it does not force a rebuild.
        /// </summary>
        private BoundingBoxData? previousWorkspaceBB;

        /// <summary>
        ///     When set to true, all labels will be repainted. This is required
        ///     when label location or color changes.
        /// </summary>
        private bool requiresBlockLabelUpdate = false;

        /// <summary>
        /// Set in Initialize from the project's geometry-dimension units; it is null until the
        /// first Initialize, so the formatting helpers may only run after Render has passed that
        /// step.
        /// </summary>
        private IUnitValueFormatter? dimensionValueFormat;

        /// <summary>
        ///     Used to draw horizontal grid lines.
        /// </summary>
        private readonly FastDuplicateCache<Point, CustomLineEntity> horizontalLinesCache =
            new FastDuplicateCache<Point, CustomLineEntity>(PointComparer.Instance);

        /// <summary>
        ///     Used to draw vertical grid lines.
        /// </summary>
        private readonly FastDuplicateCache<Point, CustomLineEntity> verticalLinesCache =
            new FastDuplicateCache<Point, CustomLineEntity>(PointComparer.Instance);

        /// <summary>
        ///     Initializes a new instance of the <see cref="GridRenderer" /> class.
        /// </summary>
        public GridRenderer(IProjectContext projectContext, IEditorContext editorContext)
            : base(projectContext, editorContext)
        {
        }

        /// <summary>
        /// Extents of the grid along X and Y, written only by CalculateBoundingBox; they start as
        /// double.MaxValue and double.MinValue so the first line found replaces them, and an axis
        /// with no lines can keep these sentinel values after the call.
        /// </summary>
        protected double MinX { get; private set; }

        protected double MinY { get; private set; }

        protected double MaxX { get; private set; }

        protected double MaxY { get; private set; }

        /// <summary>
        /// Box spanned by the grid lines when Valid; otherwise a fallback built from the defaults,
        /// or a copy of the model's box when the model has geometry. It is null before the first
        /// CalculateBoundingBox.
        /// </summary>
        public BoundingBoxData? GridBox { get; private set; }

        /// <summary>
        /// Box that every layout calculation reads through GetGridBoundingBox; after each
        /// CalculateBoundingBox run it has the same extents as GridBox but is a separate instance.
        /// </summary>
        public BoundingBoxData? SmartGridBox { get; private set; }

        /// <summary>
        /// Exposes SmartGridBox under a second name; InitializeSettings and CreateLabelEntity read
        /// it through this property.
        /// </summary>
        public BoundingBoxData? DimensionBoundingBox => this.SmartGridBox;

        /// <summary>
        /// True only when there are at least two horizontal and two vertical lines and the extents
        /// on each axis differ by more than 0.001.
        /// </summary>
        public bool Valid { get; private set; }

        /// <summary>
        /// Fixed 0–22 square, used by InitializeSettings as the grid size while
        /// DimensionBoundingBox is still null.
        /// </summary>
        public BoundingBoxData VirtualGridBox { get; } =
            new BoundingBoxData(new CoreAssets.Infrastructure.Data.Point(DefaultGridStart, DefaultGridStart),
                new CoreAssets.Infrastructure.Data.Point(DefaultGridEnd, DefaultGridEnd));

        /// <summary>
        /// Needs more than two entries, that is, at least two vertical bays: lines at 0, 6 and 12
        /// give three entries and show the overall width dimension. When this is true, labels and
        /// segment ends at the top or bottom move from four to six text heights out to make room
        /// for it.
        /// </summary>
        protected bool TotalVerticalDimensionsAreVisible =>
            EditorContext.RenderOptions.ShowGrid &&
            EditorContext.RenderOptions.ShowGridDimensions &&
            verticalDimensionGridLines.Count > 2;


        /// <summary>
        /// Same rule for the horizontal list; when true it shows the overall height dimension and
        /// pushes left or right labels and segment ends from four to six text heights out.
        /// </summary>
        protected bool TotalHorizontalDimensionsAreVisible =>
            EditorContext.RenderOptions.ShowGrid &&
            EditorContext.RenderOptions.ShowGridDimensions &&
            horizontalDimensionGridLines.Count > 2;

        /// <summary>
        /// Removes and redraws the overall dimensions on every call instead of caching them.
        /// Entries of the vertical list sit at X positions, so they feed the dimension running
        /// across the width; the horizontal list feeds the one running up the height.
        /// </summary>
        private void InvalidateTotalDimensions()
        {
            // Cleared unconditionally, so hiding the grid or its dimensions also hides the overall
            // dimensions.
            Editor.Entities.RemoveFast(item => item.LayerName == TotalDimensionsLayer);

            if (this.Options.ShowGrid && this.Options.ShowGridDimensions)
            {
                // The box is widened to every grid location, so the overall arrows still reach
                // lines lying outside the workspace.
                var boundingBox = GetTotalDimensionBoundingBox();
                var parameters = GetDimsParameters();
                var dimColor = this.settings.DimensionsLabelColor.Convert();
                // The visibility properties check EditorContext.RenderOptions and the list counts
                // again, so a list with only one bay draws no overall dimension.
                if (this.TotalVerticalDimensionsAreVisible)
                {
                    AddHorizontalTotalDimension(parameters, dimColor, boundingBox, this.verticalDimensionGridLines);
                }

                if (this.TotalHorizontalDimensionsAreVisible)
                {
                    AddVerticalTotalDimension(parameters, dimColor, boundingBox, this.horizontalDimensionGridLines);
                }
            }
        }

        /// <summary>
        /// Sums each neighbouring difference after rounding it through the display formatter, so
        /// the total equals the sum of the shown bay values rather than the raw span. If the
        /// formatter shows 3.333 as "3.33", two such bays give 6.66 instead of 6.666. An empty or
        /// one-entry list gives 0.
        /// </summary>
        private double CalculateTotalDimensionValue(IReadOnlyList<GridLineModel> grids)
        {
            var value = 0d;
            for (var i = 1; i < grids.Count; i++)
            {
                var v = grids[i].Location - grids[i - 1].Location;
                var vStr = this.dimensionValueFormat.CreateDisplayValue(v);
                // Parsing uses the current culture, so the display text must use its decimal
                // separator and hold nothing unparsable; otherwise the formatter's Round of the
                // raw difference is added instead.
                if (double.TryParse(vStr, NumberStyles.Any, CultureInfo.CurrentCulture, out var parsed))
                {
                    value += parsed;
                }
                else value += this.dimensionValueFormat.Round(v);
            }

           return value;
        }

        /// <summary>
        /// Draws the overall dimension across the full width of the given box, on its top or bottom
        /// edge according to LabelVerticalLocation; the arrow spans the box, while the number is
        /// the summed bays of grids.
        /// </summary>
        private void AddHorizontalTotalDimension(
            DimParameters parameters,
            System.Drawing.Color color,
            BoundingBoxData workspace,
            List<GridLineModel> grids)
        {
            // With two or fewer entries there is at most one bay, and that bay already has its own
            // dimension.
            if (grids.Count <= 2)
            {
                return;
            }

            Point topLeft = new Point(workspace.MinX, workspace.MaxY);
            Point topRight = new Point(workspace.MaxX, workspace.MaxY);
            Point bottomLeft = new Point(workspace.MinX, workspace.MinY);
            Point bottomRight = new Point(workspace.MaxX, workspace.MinY);


            // point1 and point2 share Y, which CreateTotalDimensionArrow reads as a horizontal
            // dimension.
            var point1 = this.settings.LabelVerticalLocation == VerticalLocation.Top ? topLeft : bottomLeft;
            var point2 = this.settings.LabelVerticalLocation == VerticalLocation.Top ? topRight : bottomRight;
            
            var value = CalculateTotalDimensionValue(grids);
            
            var dim = CreateTotalDimensionArrow(point1, point2, parameters, color, value);
            
            // The dimension's own text is blanked, so its CustomText has to be added as a separate
            // entity on the same layer to be seen.
            Editor.Entities.Add(dim, TotalDimensionsLayer);
            Editor.Entities.Add(dim.CustomText, TotalDimensionsLayer);
        }

        /// <summary>
        /// Draws the overall dimension up the full height of the given box, from bottom to top, on
        /// the left or right edge according to LabelHorizontalLocation.
        /// </summary>
        private void AddVerticalTotalDimension(
            DimParameters parameters,
            System.Drawing.Color color,
            BoundingBoxData workspace,
            List<GridLineModel> grids)
        {
            if (grids.Count <= 2)
            {
                return;
            }

            Point topLeft = new Point(workspace.MinX, workspace.MaxY);
            Point topRight = new Point(workspace.MaxX, workspace.MaxY);
            Point bottomLeft = new Point(workspace.MinX, workspace.MinY);
            Point bottomRight = new Point(workspace.MaxX, workspace.MinY);


            // point1 and point2 share X and differ in Y, so CreateTotalDimensionArrow treats them
            // as a vertical dimension and uses the YX plane.
            var point1 = this.settings.LabelHorizontalLocation == HorizontalLocation.Left ? bottomLeft : bottomRight;
            var point2 = this.settings.LabelHorizontalLocation == HorizontalLocation.Left ? topLeft : topRight;

            var value = CalculateTotalDimensionValue(grids);
            
            var dim = CreateTotalDimensionArrow(point1, point2, parameters, color, value);
            
            // Same pairing as the horizontal case: the blank dimension and its separate text both
            // go on the overall-dimension layer.
            Editor.Entities.Add(dim, TotalDimensionsLayer);
            Editor.Entities.Add(dim.CustomText, TotalDimensionsLayer);
        }

        /// <summary>
        /// When from and to share Y, the text sits at the middle X of the span and at the arrow's
        /// Y; otherwise it sits at the arrow's X and the middle Y. For example, from (0,10), to
        /// (20,10) and arrow (10,13) give (10,13).
        /// </summary>
        private Point GetTextPosition(Point from, Point to, Point arrowPosition)
        {
            var isVertical = PointsConverter.IsNear(from.Y, to.Y);
            var middle = @from + Vector3D.Subtract(to, from) * 0.5;
            return !isVertical
                ? new Point(arrowPosition.X, middle.Y)
                : new Point(middle.X, arrowPosition.Y);
        }

        /// <summary>
        /// Returns the midpoint of the workspace edge on the label side: the top or bottom edge for
        /// a horizontal dimension, otherwise the left or right one. A workspace from (0,0) to
        /// (20,10) with labels on top gives (10,10).
        /// </summary>
        private Point GetArrowPosition(BoundingBoxData workspace, bool isHorizontal)
        {
            var topLeft = new Point(workspace.MinX, workspace.MaxY);
            var topRight = new Point(workspace.MaxX, workspace.MaxY);
            var bottomLeft = new Point(workspace.MinX, workspace.MinY);
            var bottomRight = new Point(workspace.MaxX, workspace.MinY);
            return isHorizontal
                ? this.settings.LabelVerticalLocation == VerticalLocation.Top
                    ? topLeft + Vector3D.Subtract(topRight, topLeft) * 0.5
                    : bottomLeft + Vector3D.Subtract(bottomRight, bottomLeft) * 0.5
                : this.settings.LabelHorizontalLocation == HorizontalLocation.Left
                    ? bottomLeft + Vector3D.Subtract(topLeft, bottomLeft) * 0.5
                    : bottomRight + Vector3D.Subtract(topRight, bottomRight) * 0.5;
        }

        /// <summary>
        /// Builds an overall dimension whose line lies four text heights plus the edge extension
        /// beyond the workspace edge, which is outside the bay dimensions at two text heights; its
        /// text sits a quarter text height further out. With text height 0.5, edge extension 1 and
        /// labels on top, the arrow is 3 above the top edge and the text 3.125 above it. The
        /// horizontal one uses EdgeExtensionVertical, as do the bay dimensions along the same edge.
        /// </summary>
        private CustomLinearDim CreateTotalDimensionArrow(
            Point from,
            Point to,
            DimParameters parameters,
            System.Drawing.Color color,
            double dimensionValue)
        {
            var isHorizontal = PointsConverter.IsNear(from.Y, to.Y);
            var dimText = this.FormatDimensionText(dimensionValue);
            // The workspace is recomputed from SmartGridBox here, so the arrow follows the
            // workspace edge while from and to come from the caller's wider box.
            var workspace = GetWorkspaceBoundingBox(GetGridBoundingBox());
            var drawingPlane = isHorizontal ? Plane.XY : Plane.YX;
            var edgeExtension = isHorizontal
                ? ProjectContext.Model.ModelInfo.EdgeExtensionVertical
                : ProjectContext.Model.ModelInfo.EdgeExtensionHorizontal;
            var direction = this.GetOffsetDirection(isHorizontal);
            // direction is a unit vector pointing away from the grid, so scaling it moves the
            // arrow outward on whichever side the labels are.
            var offsetFromTexts = parameters.TextHeight * 4 * direction + edgeExtension * direction;
            var offset = parameters.TextHeight * 0.25 * direction;
            var arrowPosition = this.GetArrowPosition(workspace, isHorizontal) + offsetFromTexts;
            var textPosition = this.GetTextPosition(from, to, arrowPosition) + offset;
            // The extension lines are hidden below, but their overshoot is still set to a third of
            // the arrowhead size, as in CreateOrUpdateDim.
            var extLineExt = parameters.ArrowHeadSize / 3;
            var textAlign = this.GetTextAlign(isHorizontal);
            var result = new CustomLinearDim(drawingPlane, from, to, arrowPosition, parameters.TextHeight)
            {
                ArrowheadSize = parameters.ArrowHeadSize,
                Alignment = parameters.Alignment
            };

            result.ColorMethod = colorMethodType.byEntity;
            result.Color = color;
            result.RegenMode = regenType.RegenAndCompile;
            result.LayerName = DimensionsLayer;
            result.ShowExtLine1 = false;
            result.ShowExtLine2 = false;
            result.ExtLineExt = extLineExt;
            // A single-space override blanks the dimension's own text; the number is shown by
            // CustomText, and both the text and the arrows are placed manually.
            result.TextOverride = " ";
            result.StyleName = GridLabelAndDimensionStyle;
            result.TextLocation = elementPositionType.Manual;
            result.ArrowsLocation = elementPositionType.Manual;
            result.CustomText = new Text(textPosition, dimText, parameters.TextHeight, textAlign)
            {
                StyleName = GridLabelAndDimensionStyle,
                Color = this.settings.DimensionsLabelColor.Convert(),
                ColorMethod = colorMethodType.byEntity
            };

            // Vertical overall dimensions turn their text a quarter turn about its insertion point
            // so it reads along the line.
            if (!isHorizontal)
            {
                result.CustomText.Rotate(Math.PI / 2, Vector3D.AxisZ, textPosition);
            }

            return result;
        }

        
        /// <summary>
        /// Combines the workspace corners with one point per grid line. Horizontal lines add a
        /// point on the workspace's left edge and vertical lines a point on its bottom edge, so a
        /// line outside the workspace widens the box only along its own axis. A workspace 0–20 wide
        /// with a vertical line at 25 yields a box 0–25 wide.
        /// </summary>
        private BoundingBoxData GetTotalDimensionBoundingBox()
        {
            var points = new List<CoreAssets.Infrastructure.Data.Point>();
            var workspace = GetWorkspaceBoundingBox(GetGridBoundingBox());
            var xPosInWorkspace = workspace.MinX;
            var yPosInWorkspace = workspace.MinY;

            // Include workspaceBox points
            points.AddRange(workspace.Points);
            var horizontalLinePoints = this.Model.GridLines.Where(gridLine => gridLine.IsHorizontal)
                .Select(gridLine => new CoreAssets.Infrastructure.Data.Point(xPosInWorkspace, gridLine.Location));
            var verticalLinePoints = this.Model.GridLines.Where(gridLine => !gridLine.IsHorizontal)
                .Select(gridLine => new CoreAssets.Infrastructure.Data.Point(gridLine.Location, yPosInWorkspace));


            // Include HorizontalLines and VerticalLines points
            points.AddRange(horizontalLinePoints);
            points.AddRange(verticalLinePoints);
            return new BoundingBoxData(points);
        }


        /// <summary>
        /// Returns (0,1) or (0,-1) for horizontal dimensions, depending on whether labels are on
        /// top, and (-1,0) or (1,0) for vertical ones, depending on whether labels are on the left.
        /// </summary>
        private Point GetOffsetDirection(bool isHorizontal)
        {
            if (isHorizontal)
            {
                var upPosition = this.settings.LabelVerticalLocation == VerticalLocation.Top;
                var offset = new Point(0, 1) * (upPosition ? 1 : -1);
                return offset;
            }

            var leftPosition = this.settings.LabelHorizontalLocation == HorizontalLocation.Left;
            return new Point(1, 0) * (leftPosition ? -1 : 1);
        }

        /// <summary>
        /// Text on the top or left side is anchored by its bottom centre; text on the bottom or
        /// right is anchored by its baseline centre.
        /// </summary>
        private Text.alignmentType GetTextAlign(bool isHorizontal)
        {
            if (isHorizontal)
            {
                return this.settings.LabelVerticalLocation == VerticalLocation.Top
                    ? Text.alignmentType.BottomCenter
                    : Text.alignmentType.BaselineCenter;
            }

            return this.settings.LabelHorizontalLocation == HorizontalLocation.Left
                ? Text.alignmentType.BottomCenter
                : Text.alignmentType.BaselineCenter;
        }

        /// <summary>
        ///     Reapplies the selection style to the grid line entities.
        /// </summary>
        public void InvalidateSelection()
        {
            // Restyles every cached line by its selection state and reports whether any line
            // changed; value is ORed after ApplyStyle runs, so no line is skipped once an earlier
            // one has changed.
            Func<IEnumerable<CustomLineEntity>, bool> invalidate = lines =>
            {
                var value = false;
                IReadOnlyOrderedSet<GridLineModel> selection = this.EditorContext.Selection.Grid.SelectedObjects;
                foreach (CustomLineEntity l in lines)
                {
                    // EntityData holds the GridLineModel, which RenderGridLineEntities sets both
                    // on new lines and on reused ones.
                    var grid = (GridLineModel)l.EntityData;
                    var isSelected = selection.Contains(grid);
                    var styled = ApplyStyle(l, isSelected);
                    value = value || styled;
                }

                return value;
            };
            // Both sets are evaluated before the test, so both get restyled, and Regen runs only
            // if at least one line changed.
            var res = invalidate(verticalLinesCache.Values);
            var res2 = invalidate(horizontalLinesCache.Values);
            if (res || res2)
            {
                Editor.Entities.Regen();
            }
        }

        /// <summary>
        /// Order matters. The bounding box must exist before Initialize compares box sizes and
        /// before any layout. The dimension lists must be built before the segments, because
        /// segment ends depend on whether the overall dimensions are visible. GenerateBlocks must
        /// follow Initialize, which sets requiresBlockLabelUpdate.
        /// </summary>
        public void Render()
        {
            Editor.BeginInit();

            // Refreshes GridBox and SmartGridBox, which every later step reads.
            CalculateBoundingBox();
            Initialize();
            CreateGridsForDimensions();
            // Line entities are created below only for the segments in this map, so it has to be
            // current before RenderGridLineEntities.
            RegenerateGridSegments();

            GenerateBlocks();
            if (EditorContext.RenderOptions.ShowGrid)
            {
                RenderGridLineEntities();

                if (EditorContext.RenderOptions.ShowGridDimensions)
                {
                    AddHorizontalGridDims();
                    AddVerticalGridDims();
                }
                else
                {
                    // With dimensions turned off, the bay dimensions are removed and their caches
                    // cleared, so they are recreated when turned back on.
                    RemoveAllDimensions();
                }

                if (EditorContext.RenderOptions.ShowGridLabels)
                {
                    RenderHorizontalGridLabels();
                    RenderVerticalGridLabels();
                }
                else
                {
                    RemoveAllLabels();
                }
            }
            else
            {
                // With the grid hidden, every grid entity group is removed; the overall dimensions
                // are cleared by InvalidateTotalDimensions below.
                RemoveAllLines();
                RemoveAllLabels();
                RemoveAllDimensions();
            }

            // Runs in every case, so the overall dimensions follow the current options and lists.
            InvalidateTotalDimensions();

            Editor.EndInit();
        }

        /// <summary>
        /// Clears only the segment map; the line, dimension and label entities and their caches
        /// stay in place.
        /// </summary>
        public void ClearAll()
        {
            EditorContext.GridSegments.Clear();
        }

        /// <summary>
        /// Extends a grid line past the workspace on both ends: two text heights on sides without
        /// labels, four on the label side, six there when that axis shows an overall dimension,
        /// plus the line's edge extension. Take a horizontal line at y=5, workspace X from 0 to 20,
        /// text height 0.5, edge extension 1 and labels on the left: the segment runs from x=-3 to
        /// x=22, and the label circle, centred at -3.75 with radius 0.75, just touches the line's
        /// start.
        /// </summary>
        public GridLineSegment GetGridSegment(GridLineModel gridLine)
        {
            // A null grid line yields null.
            if (gridLine == null)
            {
                return null;
            }

            var workspaceBoundingBox = GetWorkspaceBoundingBox(GetGridBoundingBox());
            var labelSize = GetGridLabelSizeParameters();
            // Horizontal lines use the horizontal edge extension and vertical lines the vertical
            // one, the same pairing the labels use.
            var edgeExtension = gridLine.IsHorizontal
                ? ProjectContext.Model.ModelInfo.EdgeExtensionHorizontal
                : ProjectContext.Model.ModelInfo.EdgeExtensionVertical;

            var labelLeftOfGrid = settings.LabelHorizontalLocation == HorizontalLocation.Left;
            var labelAboveGrid = settings.LabelVerticalLocation == VerticalLocation.Top;

            var leftOffset = gridLine.IsHorizontal
                ? labelLeftOfGrid
                    ? this.TotalHorizontalDimensionsAreVisible ? labelSize.TextHeight * 6 : labelSize.TextHeight * 4
                    : labelSize.TextHeight * 2
                : labelSize.TextHeight * 2;

            var rightOffset = gridLine.IsHorizontal
                ? !labelLeftOfGrid
                    ? this.TotalHorizontalDimensionsAreVisible ? labelSize.TextHeight * 6 : labelSize.TextHeight * 4
                    : labelSize.TextHeight * 2
                : labelSize.TextHeight * 2;

            var topOffset = gridLine.IsHorizontal
                ? labelSize.TextHeight * 2
                : labelAboveGrid!
                    ? this.TotalVerticalDimensionsAreVisible ? labelSize.TextHeight * 6 : labelSize.TextHeight * 4
                    : labelSize.TextHeight * 2;

            var bottomOffset = gridLine.IsHorizontal
                ? labelSize.TextHeight * 2
                : !labelAboveGrid
                    ? this.TotalVerticalDimensionsAreVisible ? labelSize.TextHeight * 6 : labelSize.TextHeight * 4
                    : labelSize.TextHeight * 2;

            var x = workspaceBoundingBox.MinX;
            var maxX = workspaceBoundingBox.MaxX;
            var y = workspaceBoundingBox.MinY;
            var maxY = workspaceBoundingBox.MaxY;
            // Horizontal lines run left to right at their Y location; vertical lines run bottom to
            // top at their X location.
            var startPoint = gridLine.IsHorizontal
                ? new CoreAssets.Infrastructure.Data.Point(x - leftOffset - edgeExtension, gridLine.Location)
                : new CoreAssets.Infrastructure.Data.Point(gridLine.Location, y - bottomOffset - edgeExtension);
            var endPoint = gridLine.IsHorizontal
                ? new CoreAssets.Infrastructure.Data.Point(maxX + rightOffset + edgeExtension, gridLine.Location)
                : new CoreAssets.Infrastructure.Data.Point(gridLine.Location, maxY + topOffset + edgeExtension);
            var result = new GridLineSegment(startPoint, endPoint)
            {
                GridLine = gridLine
            };
            return result;
        }

        /// <summary>
        /// Collects the extents of all grid lines. With at least two lines on each axis and nonzero
        /// spans, the grid box is exactly those extents. Otherwise a fallback box is built so the
        /// labels remain visible, and when the model has geometry of positive width and height, its
        /// box is used instead.
        /// </summary>
        public void CalculateBoundingBox()
        {
            // Sentinels, so the first location on each axis replaces them.
            this.MinX = this.MinY = double.MaxValue;
            this.MaxX = this.MaxY = double.MinValue;
            this.GridBox = null;
            this.SmartGridBox = null;
            var horizontalGirdLines = new List<GridLineModel>();
            var verticalGridLines = new List<GridLineModel>();
            var horizontalIndices = 0;
            var verticalIndices = 0;
            foreach (GridLineModel grid in this.Model.GridLines)
            {
                if (grid.IsHorizontal)
                {
                    this.MinY = Math.Min(this.MinY, grid.Location);
                    this.MaxY = Math.Max(this.MaxY, grid.Location);
                    verticalGridLines.Add(grid);
                    ++horizontalIndices;
                }
                else
                {
                    this.MinX = Math.Min(this.MinX, grid.Location);
                    this.MaxX = Math.Max(this.MaxX, grid.Location);
                    horizontalGirdLines.Add(grid);
                    ++verticalIndices;
                }
            }

            // For example, vertical lines at 0 and 6 with horizontal lines at 0 and 4 are valid
            // and give a box from (0,0) to (6,4); two vertical lines at the same X are not valid.
            this.Valid = horizontalIndices > 1 && verticalIndices > 1 &&
                         Math.Abs(this.MinX - this.MaxX) > 0.001 &&
                         Math.Abs(this.MinY - this.MaxY) > 0.001;
            if (this.Valid)
            {
                this.GridBox = new BoundingBoxData(new CoreAssets.Infrastructure.Data.Point(this.MinX, this.MinY),
                    new CoreAssets.Infrastructure.Data.Point(this.MaxX, this.MaxY));
                this.SmartGridBox = new BoundingBoxData(new CoreAssets.Infrastructure.Data.Point(this.MinX, this.MinY),
                    new CoreAssets.Infrastructure.Data.Point(this.MaxX, this.MaxY));
                return;
            }

            // if not, just create some box so user can see the labels.
            var modelBox = this.Model.ModelBoundingBox.GetBoundingBox().Clone();
            // With enough horizontal lines, Y comes from them and X from the defaults. Horizontal
            // lines at 2 and 8 with no vertical lines give MinX = min(MaxValue, 0) = 0 and MaxX =
            // max(MinValue, 22) = 22, so the box is (0,2)–(22,8), and MinX and MaxX are widened to
            // match.
            if (horizontalIndices > 1)
            {
                this.GridBox = new BoundingBoxData(
                    new CoreAssets.Infrastructure.Data.Point(GetStartCoordinate(this.MinX), this.MinY),
                    new CoreAssets.Infrastructure.Data.Point(GetEndCoordinate(this.MaxX), this.MaxY));
                this.MinX = Math.Min(DefaultGridStart, this.MinX);
                this.MaxX = Math.Max(DefaultGridEnd, this.MaxX);
            }
            else if (verticalIndices > 1)
            {
                // With enough vertical lines but fewer than two horizontal ones, X comes from the
                // lines and Y from the defaults.
                this.GridBox = new BoundingBoxData(
                    new CoreAssets.Infrastructure.Data.Point(this.MinX, GetStartCoordinate(this.MinY)),
                    new CoreAssets.Infrastructure.Data.Point(this.MaxX, GetEndCoordinate(this.MaxY)));
                this.MinY = Math.Min(DefaultGridStart, this.MinY);
                this.MaxY = Math.Max(DefaultGridEnd, this.MaxY);
            }
            else
            {
                // When neither axis has two lines, both extents use the defaults, widened by any
                // single line lying beyond them; MinX, MinY, MaxX and MaxY are left as they were
                // found.
                this.GridBox = new BoundingBoxData(
                    new CoreAssets.Infrastructure.Data.Point(GetStartCoordinate(this.MinX), GetStartCoordinate(this.MinY)),
                    new CoreAssets.Infrastructure.Data.Point(GetEndCoordinate(this.MaxX), GetEndCoordinate(this.MaxY)));
            }

            // A separate copy, so later changes to one box do not affect the other.
            this.SmartGridBox = this.GridBox.Clone();
            // Only a model box with positive width and height replaces the fallback.
            if (modelBox != null && modelBox.Width > 0 && modelBox.Height > 0
            ) // Model was drawn, but no grid lines, so include model geometry for dimension calculations
            {
                horizontalGirdLines.ForEach(item => modelBox.IncludeY(item.Location));
                verticalGridLines.ForEach(item => modelBox.IncludeX(item.Location));
                // SmartGridBox takes the model box itself and GridBox a clone, which again keeps
                // the two independent.
                this.SmartGridBox = modelBox;
                this.GridBox = modelBox.Clone();
            }
        }

        /// <summary>
        /// Equivalent to min(value, 0); with the MaxValue sentinel of an empty axis it yields 0.
        /// </summary>
        private static double GetStartCoordinate(double value)
        {
            return Math.Min(value, DefaultGridStart);
        }

        /// <summary>
        /// Equivalent to max(value, 22); with the MinValue sentinel of an empty axis it yields 22.
        /// </summary>
        private static double GetEndCoordinate(double value)
        {
            return Math.Max(value, DefaultGridEnd);
        }

        /// <summary>
        /// Selected lines are drawn 1.75 times thicker: a configured thickness of 2 becomes 3.5.
        /// </summary>
        private float GetGridLineThickness(bool isSelected)
        {
            if (!isSelected)
            {
                return this.settings.GetGridLineThickness();
            }

            var result = this.settings.GetGridLineThickness() * 1.75f;
            return result;
        }

        /// <summary>
        ///     Helper method that applies the Style to the <paramref name="entity" />.
        /// </summary>
        private bool ApplyStyle(CustomLineEntity entity, bool selected)
        {
            // Selected lines get stipple value 0 and the selection colour instead of the
            // configured pattern and grid colour.
            var stipple = selected ? (ushort)0 : this.settings.GetEffectiveLineStipple();
            var thickness = this.GetGridLineThickness(selected);
            var color = selected ? CoreGridRenderer.SelectionColor : this.settings.GridLinesColor.ToDrawingColor();
            // Each property is written only when it differs, and needsRegen records whether
            // anything changed, so callers can skip a regeneration.
            var needsRegen = false;
            if (entity.Color != color)
            {
                entity.Color = color;
                needsRegen = true;
            }

            if (entity.LineWeight != thickness)
            {
                entity.LineWeight = thickness;
                needsRegen = true;
            }

            if (entity.Stipple != stipple)
            {
                entity.Stipple = stipple;
                needsRegen = true;
            }

            // Selected lines are moved to RendererConstants.SelectedGridZ and unselected ones back
            // to 0, with both end points changed together.
            var zCoordinate = selected ? RendererConstants.SelectedGridZ : 0;
            if (entity.StartPoint.Z != zCoordinate)
            {
                entity.StartPoint = new Point(entity.StartPoint.X, entity.StartPoint.Y, zCoordinate);
                entity.EndPoint = new Point(entity.EndPoint.X, entity.EndPoint.Y, zCoordinate);
                needsRegen = true;
            }

            // Only entities that actually changed are marked for RegenAndCompile.
            if (needsRegen)
            {
                entity.RegenMode = regenType.RegenAndCompile;
            }

            return needsRegen;
        }

        private void RegenerateGridSegments()
        {
            // Rebuilt from scratch on each render, with one entry per grid line in the model,
            // including lines that the dimension and label lists filter out.
            EditorContext.GridSegments.Clear();
            foreach (GridLineModel gridLine in this.Model.GridLines)
            {
                EditorContext.GridSegments[gridLine] = this.GetGridSegment(gridLine);
            }
        }

        /// <summary>
        /// The display value comes from the geometry-dimension formatter and is followed by a space
        /// and the structure-dimension unit symbol when ShowUnits is on.
        /// </summary>
        private string FormatDimensionText(double value)
        {
            return this.dimensionValueFormat.CreateDisplayValue(value) +
                   (this.EditorContext.RenderOptions.ShowUnits ? this.AddDimensionUnitSymbol() : "");
        }

        /// <summary>
        /// The symbol comes from a different unit set than the formatter used for the number.
        /// </summary>
        private string AddDimensionUnitSymbol()
        {
            return " " + this.EditorContext.ProjectContext.Model.Units.StructureDimensionAttributeSet.SelectedUnit
                .UnitSymbol.Symbol;
        }

        /// <summary>
        /// Ensures the four layers exist and refreshes the settings and change flags. It then
        /// applies the colours, thickness, material, formatter and text style derived from the
        /// settings. It relies on CalculateBoundingBox having run, because InitializeSettings
        /// compares box sizes.
        /// </summary>
        private void Initialize()
        {
            if (!this.LayerExists(GridLayer))
            {
                this.RecreateLayer(GridLayer);
            }

            if (!this.LayerExists(DimensionsLayer))
            {
                this.RecreateLayer(DimensionsLayer);
            }

            if (!this.LayerExists(GridLabelsLayer))
            {
                this.RecreateLayer(GridLabelsLayer);
            }

            if (!this.LayerExists(TotalDimensionsLayer))
            {
                this.RecreateLayer(TotalDimensionsLayer);
            }

            // Must come before the next lines, which read the settings it loads.
            this.InitializeSettings();
            this.Editor.Layers[DimensionsLayer].Color = this.settings.DimensionsLabelColor.Convert();
            this.Editor.Layers[GridLabelsLayer].LineWeight = this.settings.GetGridLineThickness();
            this.CreateOrUpdateMaterial(GridLabelsMaterial, System.Drawing.Color.White);
            this.dimensionValueFormat = EditorContext.ProjectContext.Model.Units.GeometryDimension.UnitValueFormatter;

            // The text style is added only when missing, so an existing style of that name is left
            // unchanged.
            if (!this.Editor.TextStyles.Contains(GridLabelAndDimensionStyle))
            {
                this.Editor.TextStyles.AddOrReplace(new TextStyle(GridLabelAndDimensionStyle,
                    RendererConstants.DefaultFontName,
                    System.Drawing.FontStyle.Regular, 1));
            }
        }

        /// <summary>
        ///     Gets the <see cref="BoundingBoxData" /> that contains all the grid lines.
        /// </summary>
        private BoundingBoxData GetGridBoundingBox()
        {
            // Returns SmartGridBox, not GridBox; it is null until CalculateBoundingBox has run.
            return this.SmartGridBox;
        }

        /// <summary>
        /// Removes everything on the bay dimension layer and empties both caches, so the next
        /// AddHorizontalGridDims and AddVerticalGridDims start fresh; the overall dimensions live
        /// on another layer and are handled separately.
        /// </summary>
        private void RemoveAllDimensions()
        {
            this.Editor.Entities.RemoveFast(item => item.LayerName == DimensionsLayer);
            this.horizontalDimsCache.Clear();
            this.verticalDimsCache.Clear();
        }

        /// <summary>
        /// When the model contains nodes or shapes, inserts a synthetic entry with an empty label
        /// at each workspace edge lying beyond the outer grid lines, so the gap between the edge
        /// and the first or last line also gets a bay dimension. Vertical lines at 2 and 18 with a
        /// workspace from x=0 to x=20 become entries at 0, 2, 18 and 20. The list passed in is
        /// modified and returned.
        /// </summary>
        private List<GridLineModel> AddExtraDimensions(List<GridLineModel> gridLines, BoundingBoxData boundingBox)
        {
            var firstGridLine = gridLines.FirstOrDefault();
            var lastGridLine = gridLines.LastOrDefault();
            // Without nodes or shapes the list comes back unchanged, and an empty list is also
            // returned as is.
            var anyNodesOrShape = this.Model.Nodes.Any() || this.Model.Shapes.Any();
            if (firstGridLine != null && lastGridLine != null)
            {
                if (anyNodesOrShape)
                {
                    var isHorizontal = firstGridLine.IsHorizontal;
                    // Horizontal lines are compared against Rect.Top and Rect.Bottom, vertical
                    // lines against Rect.Left and Rect.Right; all values are rounded to three
                    // decimals so tiny differences do not add a near-zero bay.
                    var firstBoxCoordinate = Math.Round(isHorizontal ? boundingBox.Rect.Top : boundingBox.Rect.Left, 3);
                    var lastBoxCoordinate =
                        Math.Round(isHorizontal ? boundingBox.Rect.Bottom : boundingBox.Rect.Right, 3);

                    if (firstBoxCoordinate < Math.Round(firstGridLine.Location, 3))
                    {
                        var firstDim = new GridLineModel(firstBoxCoordinate, firstGridLine.Location - firstBoxCoordinate,
                            isHorizontal, "");
                        gridLines.Insert(0, firstDim);
                    }

                    if (lastBoxCoordinate > Math.Round(lastGridLine.Location, 3))
                    {
                        var lastDim = new GridLineModel(lastBoxCoordinate, lastBoxCoordinate - lastGridLine.Location,
                            isHorizontal, "");
                        gridLines.Add(lastDim);
                    }

                    return gridLines;
                }
            }

            return gridLines;
        }

        /// <summary>
        /// Draws one dimension for every neighbouring pair of vertical entries along the top or
        /// bottom workspace edge. Cached dimensions are reused where nothing changed, those whose
        /// key no longer occurs are deleted, and only new ones are added to the layer.
        /// </summary>
        private void AddVerticalGridDims()
        {
            var workspace = GetWorkspaceBoundingBox(GetGridBoundingBox());
            var addedDims = new List<CustomLinearDim>();
            var parameters = GetDimsParameters();
            var edgeExtension = ProjectContext.Model.ModelInfo.EdgeExtensionVertical;
            var xAxis = Vector3D.AxisX;
            // Z cross X gives the Y axis, so each dimension is drawn in the XY plane anchored at
            // point1.
            var yAxis = Vector3D.Cross(Vector3D.AxisZ, xAxis);
            var topPosition = this.settings.LabelVerticalLocation == VerticalLocation.Top;
            var height = topPosition
                ? workspace.MaxY
                : workspace.MinY;

            FastDuplicateCache<Point, Point> keyCache = new FastDuplicateCache<Point, Point>(PointComparer.Instance);
            // Bay dimensions sit two text heights plus the edge extension beyond the edge: text
            // height 0.5 and extension 1 put them 2 away.
            var dimOffset = parameters.TextHeight * 2 + edgeExtension;
            for (var i = 1; i < this.verticalDimensionGridLines.Count; i++)
            {
                var gridLine1 = this.verticalDimensionGridLines[i - 1];
                var gridLine2 = this.verticalDimensionGridLines[i];
                var point1 = new Point(gridLine1.Location, height);
                var point2 = new Point(gridLine2.Location, height);

                Plane plane = new Plane(point1,
                    xAxis,
                    yAxis);
                Point position = point1 + Vector3D.Subtract(point2, point1) * 0.5;
                position.Y += dimOffset * (topPosition ? 1 : -1);
                var text = this.FormatDimensionText(gridLine2.Location - gridLine1.Location);
                // Keyed by the second line's X, so lines at 0, 6 and 12 give keys (6,0) and
                // (12,0); each key is recorded in keyCache for the cleanup below.
                Point key = new Point(gridLine2.Location, 0);
                this.CreateOrUpdateDim(verticalDimsCache, key, point1, point2, position, parameters, text,
                    plane,
                    addedDims, true);
                keyCache.AddOrUpdate(key, key);
            }

            // Drops cached dimensions, with their texts, whose keys were not produced in this
            // pass.
            this.CleanupInvalidCacheItems(verticalDimsCache, keyCache);

            this.AddRange(addedDims, DimensionsLayer);
            // The texts are added as separate entities because the dimensions themselves show a
            // blank override.
            this.AddRange(addedDims.Select(item => item.CustomText).ToList(), DimensionsLayer);
        }

        /// <summary>
        /// Rebuilds both dimension lists from the model in list order. Within an axis, every line
        /// with Spacing of zero or less is dropped except the first, and the result is padded by
        /// AddExtraDimensions. Bays are taken between neighbours in this order, so the model's
        /// ordering determines them.
        /// </summary>
        private void CreateGridsForDimensions()
        {
            var workspace = GetWorkspaceBoundingBox(GetGridBoundingBox());
            var horizontalLines = this.Model.GridLines.Where(item => item.IsHorizontal)
                .ToList();
            horizontalLines = horizontalLines.Where(item => item == horizontalLines.First() || item.Spacing > 0)
                .ToList();
            this.horizontalDimensionGridLines.Clear();
            this.horizontalDimensionGridLines.AddRange(AddExtraDimensions(horizontalLines, workspace));
            var verticalLines = this.Model.GridLines.Where(item => !item.IsHorizontal).ToList();
            verticalLines = verticalLines.Where(item => item == verticalLines.First() || item.Spacing > 0).ToList();
            this.verticalDimensionGridLines.Clear();
            this.verticalDimensionGridLines.AddRange(AddExtraDimensions(verticalLines, workspace));
        }

        /// <summary>
        /// Mirror of AddVerticalGridDims for horizontal entries, drawn along the left or right
        /// workspace edge using GetDimLabelSizeParameters and the horizontal edge extension.
        /// </summary>
        private void AddHorizontalGridDims()
        {
            var addedDims = new List<CustomLinearDim>();
            var workspace = GetWorkspaceBoundingBox(GetGridBoundingBox());
            var parameters = GetDimLabelSizeParameters();
            var edgeExtension = ProjectContext.Model.ModelInfo.EdgeExtensionHorizontal;
            var xAxis = Vector3D.AxisY;
            // An X axis along Y, together with Z cross Y equal to minus X, gives a plane in which
            // the dimension runs vertically.
            var yAxis = Vector3D.Cross(Vector3D.AxisZ, xAxis);
            var leftPosition = this.settings.LabelHorizontalLocation == HorizontalLocation.Left;
            var width = leftPosition
                ? workspace.MinX
                : workspace.MaxX;
            FastDuplicateCache<Point, Point> keyCache = new FastDuplicateCache<Point, Point>(PointComparer.Instance);
            var dimOffset = parameters.TextHeight * 2 + edgeExtension;
            for (var i = 1; i < this.horizontalDimensionGridLines.Count; i++)
            {
                var gridLine1 = this.horizontalDimensionGridLines[i - 1];
                var gridLine2 = this.horizontalDimensionGridLines[i];
                var point1 = new Point(width, gridLine1.Location);
                var point2 = new Point(width, gridLine2.Location);
                Plane plane = new Plane(point1,
                    xAxis,
                    yAxis);
                Point position = point1 + Vector3D.Subtract(point2, point1) * 0.5;
                position.X += dimOffset * (leftPosition ? -1 : 1);
                var text = this.FormatDimensionText(gridLine2.Location - gridLine1.Location);
                // Keyed by the second line's Y, for example (0,4) for the bay between lines at 0
                // and 4.
                Point key = new Point(0, gridLine2.Location);
                this.CreateOrUpdateDim(horizontalDimsCache, key, point1, point2, position, parameters, text,
                    plane,
                    addedDims, false);
                keyCache.AddOrUpdate(key, key);
            }

            this.CleanupInvalidCacheItems(horizontalDimsCache, keyCache);

            this.AddRange(addedDims, DimensionsLayer);
            this.AddRange(addedDims.Select(item => item.CustomText).ToList(), DimensionsLayer);
        }

        /// <summary>
        /// Returns without changes when a cached dimension exists under cacheKey and nothing forced
        /// regeneration. Otherwise it removes the cached one with its text, builds a fresh
        /// dimension, and stores it both in the cache and in dims for the caller to add. The text
        /// sits three quarters of a text height further out than the dimension line: with height
        /// 0.5 and labels on top, it moves 0.375 up.
        /// </summary>
        private void CreateOrUpdateDim(
            FastDuplicateCache<Point, CustomLinearDim> cache,
            Point cacheKey,
            Point point1,
            Point point2,
            Point linePosition,
            DimParameters parameters,
            string dimensionValue,
            Plane drawingPlane,
            List<CustomLinearDim> dims,
            bool vertical)
        {
            var existingDim = cache.GetValueOrDefault(cacheKey);
            var extLineExt = parameters.ArrowHeadSize / 3;
            var solidColor = this.settings.DimensionsLabelColor.Convert();
            var textPosition = (Point)linePosition.Clone();
            // vertical is true for dimensions between vertical lines, which lie along the top or
            // bottom edge, so the offset moves the text in Y; otherwise it moves in X.
            var offsetDir = vertical
                ? this.settings.LabelVerticalLocation == VerticalLocation.Top ? 1 : -1
                : this.settings.LabelHorizontalLocation == HorizontalLocation.Left ? -1 : 1;
            var offset = offsetDir * parameters.TextHeight / 2 + offsetDir * 0.25 * parameters.TextHeight;
            if (vertical)
            {
                textPosition.Y += offset;
            }

            if (!vertical)
            {
                textPosition.X += offset;
            }

            // Each differing property is copied over, and most of these changes also call
            // MarkForRegen.
            if (existingDim != null)
            {
                if (point1 != existingDim.ExtLine1)
                {
                    existingDim.ExtLine1 = point1;
                }

                if (point2 != existingDim.ExtLine2)
                {
                    existingDim.ExtLine2 = point2;
                }

                if (linePosition != existingDim.DimLinePosition ||
                    textPosition != existingDim.CustomText.InsertionPoint)
                {
                    existingDim.DimLinePosition = linePosition;
                    existingDim.CustomText.InsertionPoint = textPosition;
                    existingDim.MarkForRegen();
                }

                if (parameters.TextHeight != existingDim.Height)
                {
                    existingDim.Height = parameters.TextHeight;
                    existingDim.CustomText.Height = parameters.TextHeight;
                    existingDim.MarkForRegen();
                }

                if (existingDim.CustomText.TextString != dimensionValue)
                {
                    existingDim.CustomText.TextString = dimensionValue;
                    existingDim.MarkForRegen();
                }

                if (extLineExt != existingDim.ExtLineExt)
                {
                    existingDim.ExtLineExt = extLineExt;
                    existingDim.MarkForRegen();
                }

                if (solidColor != existingDim.Color)
                {
                    existingDim.Color = solidColor;
                    existingDim.MarkForRegen();
                }

                if (parameters.ArrowHeadSize != existingDim.ArrowheadSize)
                {
                    existingDim.ArrowheadSize = parameters.ArrowHeadSize;
                    existingDim.MarkForRegen();
                }

                if (parameters.Alignment != existingDim.Alignment)
                {
                    existingDim.Alignment = parameters.Alignment;
                    existingDim.MarkForRegen();
                }

                // A dimension whose RegenMode is RegenAndCompile is replaced rather than kept: it
                // and its text leave the editor and the cache, and the code below builds a new
                // one.
                if (existingDim.RegenMode == regenType.RegenAndCompile)
                {
                    this.Editor.Entities.Remove(existingDim);
                    this.Editor.Entities.Remove(existingDim.CustomText);
                    cache.Remove(cacheKey);
                }
                else
                {
                    return;
                }
            }

            var result = new CustomLinearDim(drawingPlane, point1, point2, linePosition, parameters.TextHeight)
            {
                ArrowheadSize = parameters.ArrowHeadSize,
                Alignment = parameters.Alignment
            };

            result.ColorMethod = colorMethodType.byEntity;
            result.Color = solidColor;
            result.RegenMode = regenType.RegenAndCompile;
            result.LayerName = DimensionsLayer;
            result.ShowExtLine1 = false;
            result.ShowExtLine2 = false;
            result.ExtLineExt = extLineExt;
            // Blank override as in CreateTotalDimensionArrow; the number is the CustomText,
            // aligned MiddleCenter.
            result.TextOverride = " ";
            result.StyleName = GridLabelAndDimensionStyle;
            result.TextLocation = elementPositionType.Manual;
            result.ArrowsLocation = elementPositionType.Manual;
            result.CustomText = new Text(textPosition, dimensionValue,
                    parameters.TextHeight,
                    Text.alignmentType.MiddleCenter)
                { StyleName = GridLabelAndDimensionStyle };
            // Dimensions along a vertical edge turn their text a quarter turn so it reads along
            // the line.
            if (vertical == false)
            {
                result.CustomText.Rotate(Math.PI / 2, Vector3D.AxisZ, textPosition);
            }

            // The new dimension replaces any cache entry under the key, and dims collects it for
            // AddRange.
            cache.AddOrUpdate(cacheKey, result);
            dims.Add(result);
        }

        /// <summary>
        /// Loads the current grid settings and sets requiresBlockLabelUpdate when anything built
        /// into the label block may have changed. That covers the first run, label or line colour,
        /// line thickness, edge extensions, label sides, LabelSize, grid size and workspace size.
        /// Each comparison then records the current value for the next call.
        /// </summary>
        private void InitializeSettings()
        {
            this.settings = this.Settings.GridSettings ?? GridLineSettings.Default;
            this.requiresBlockLabelUpdate =
                this.previousSettings == null ||
                this.previousSettings.LabelColor != this.settings.LabelColor ||
                this.previousSettings.GridLinesColor != this.settings.GridLinesColor ||
                this.previousEdgeExtensionVertical != ProjectContext.Model.ModelInfo.EdgeExtensionVertical ||
                this.previousEdgeExtensionHorizontal != ProjectContext.Model.ModelInfo.EdgeExtensionHorizontal ||
                this.previousSettings.LineThickness != this.settings.LineThickness;
            this.requiresBlockLabelUpdate = this.requiresBlockLabelUpdate ||
                                            this.previousSettings == null ||
                                            this.previousSettings.LabelVerticalLocation !=
                                            this.settings.LabelVerticalLocation ||
                                            this.previousSettings.LabelHorizontalLocation !=
                                            this.settings.LabelHorizontalLocation;
            // Stored as a clone, so the next comparison sees the old values even if the settings
            // object is changed later.
            this.previousSettings = this.settings.Clone();
            this.previousEdgeExtensionVertical = ProjectContext.Model.ModelInfo.EdgeExtensionVertical;
            this.previousEdgeExtensionHorizontal = ProjectContext.Model.ModelInfo.EdgeExtensionHorizontal;

            MatsRenderOptions options = this.EditorContext.RenderOptions;

            this.requiresBlockLabelUpdate = this.requiresBlockLabelUpdate ||
                                            this.previousRenderOptions == null ||
                                            this.previousRenderOptions.LabelSize != options.LabelSize;
            this.previousRenderOptions = new MatsRenderOptions();
            options.CopyTo(this.previousRenderOptions);

            // Before the first bounding box calculation DimensionBoundingBox is null, so the fixed
            // VirtualGridBox stands in.
            var gridBox = this.DimensionBoundingBox ?? this.VirtualGridBox;
            // The same OR as in the other steps, written with the null check first.
            this.requiresBlockLabelUpdate = this.previousGridSize == null ||
                                            this.requiresBlockLabelUpdate ||
                                            this.previousGridSize.Width != gridBox.Width ||
                                            this.previousGridSize.Height != gridBox.Height;
            this.previousGridSize = gridBox;

            var workspaceBoundingBox = GetWorkspaceBoundingBox(GetGridBoundingBox());

            this.requiresBlockLabelUpdate = this.requiresBlockLabelUpdate ||
                                            this.previousWorkspaceBB == null ||
                                            this.previousWorkspaceBB.Width != workspaceBoundingBox.Width ||
                                            this.previousWorkspaceBB.Height != workspaceBoundingBox.Height;

            this.previousWorkspaceBB = workspaceBoundingBox;
        }

        /// <summary>
        /// Text height is the symbol size for the workspace at factor 0.045, scaled by LabelSize as
        /// a percentage and then by 0.8; arrowheads are 0.9 of that. A symbol size of 1 with
        /// LabelSize 100 gives text 0.8 and arrows 0.72; LabelSize 50 halves both.
        /// </summary>
        private DimParameters GetBaseDimParameters()
        {
            var workspaceBoundingBox = GetWorkspaceBoundingBox(GetGridBoundingBox());
            var textHeight = this.CalculateSymbolSize(workspaceBoundingBox, 0.045);
            textHeight = textHeight * EditorContext.RenderOptions.LabelSize / 100;
            textHeight *= 0.8;
            var arrowSize = .9 * textHeight;
            return new DimParameters
            {
                TextHeight = textHeight,
                ArrowHeadSize = arrowSize
            };
        }

        /// <summary>
        /// Used directly for the horizontal bay dimensions and, through GetDimsParameters, for the
        /// vertical bay dimensions and the overall ones, so all of them share one text height.
        /// </summary>
        private DimParameters GetDimLabelSizeParameters()
        {
            var result = this.GetBaseDimParameters();
            result.OffsetVertical = ProjectContext.Model.ModelInfo.EdgeExtensionVertical + result.TextHeight;
            result.OffsetHorizontal = ProjectContext.Model.ModelInfo.EdgeExtensionHorizontal + result.TextHeight;
            return result;
        }

        /// <summary>
        /// Used for the labels, the label block and the segment ends, so the circle radius and the
        /// line ends come from the same text height.
        /// </summary>
        private DimParameters GetGridLabelSizeParameters()
        {
            var result = this.GetBaseDimParameters();
            result.OffsetVertical = ProjectContext.Model.ModelInfo.EdgeExtensionVertical + result.TextHeight +
                                    result.ArrowHeadSize;
            result.OffsetHorizontal = ProjectContext.Model.ModelInfo.EdgeExtensionHorizontal + result.TextHeight +
                                      result.ArrowHeadSize;
            return result;
        }

        /// <summary>
        /// Adds MiddleCenter alignment to the label-size parameters; GetDimLabelSizeParameters
        /// alone leaves Alignment at its default.
        /// </summary>
        private DimParameters GetDimsParameters()
        {
            var result = this.GetDimLabelSizeParameters();
            result.Alignment = Text.alignmentType.MiddleCenter;
            return result;
        }

        /// <summary>
        /// Removes every cached label reference from the editor and empties both label caches.
        /// </summary>
        private void RemoveAllLabels()
        {
            this.Editor.Entities.RemoveFast(this.verticalLabelsCache.Values);
            this.Editor.Entities.RemoveFast(this.horizontalLabelsCache.Values);
            this.verticalLabelsCache.Clear();
            this.horizontalLabelsCache.Clear();
        }

        /// <summary>
        /// Removes cached labels whose text no longer belongs to any listed line with a non-empty
        /// label. The cache is keyed by label text, so it holds one reference per distinct label.
        /// </summary>
        private void CleanupLabels(
            Dictionary<string, BlockReference> cache,
            List<GridLineModel> gridLines)
        {
            var validLabels = new HashSet<string>(
                gridLines.Where(item => !MatsGridHelper.IsLabelEmpty(item))
                    .Select(item => item.Label));
            var invalidGrids = cache.Keys.Where(key => !validLabels.Contains(key))
                .ToList();

            foreach (var key in invalidGrids)
            {
                cache.TryGetValue(key, out var existing);
                cache.Remove(key);
                if (existing != null)
                {
                    this.Editor.Entities.Remove(existing);
                }
            }
        }

        /// <summary>
        /// Reuses the cached reference only when it already sits at center and no block-wide update
        /// is pending. Otherwise the old reference leaves the editor, and a new one is created,
        /// added to entities and stored under label.
        /// </summary>
        private void AddOrUpdateLabel(
            Dictionary<string, BlockReference> cache,
            Point center,
            string label,
            HashSet<Entity> entities)
        {
            var recreate = false;
            if (cache.TryGetValue(label, out var existing))
            {
                if (existing.InsertionPoint != center || this.requiresBlockLabelUpdate)
                {
                    // ideally we would want to use existing.Insertionpoint = center instead of recreate entity. 
                    // But there seems to be a bug in Eyeshot that does not render the entity 
                    recreate = true;
                    this.Editor.Entities.Remove(existing);
                }
            }
            else
            {
                recreate = true;
            }

            if (recreate)
            {
                existing = new BlockReference(center, BlockKey, 0);
                // Each reference carries its own attribute value in place of the "?" of the block
                // definition.
                existing.Attributes.Add(GridLabelValueKey, label);
                entities.Add(existing);
                cache[label] = existing;
            }
        }

        /// <summary>
        /// Places one circled label per non-empty vertical line, beyond the top or bottom edge at
        /// the line's X. With text height 0.5, edge extension 1 and the top edge at y=10, the
        /// centre is at 10+3+0.75 = 13.75. When the overall width dimension is shown, which sits at
        /// y=13, the centre moves to 14.75 to keep the circle clear of it.
        /// </summary>
        private void RenderVerticalGridLabels()
        {
            var verticalGridLines = this.Model.GridLines.Where(item => !item.IsHorizontal)
                .ToList();
            verticalGridLines = verticalGridLines.Where(item => item == verticalGridLines.First() || item.Spacing > 0)
                .ToList();

            // Cleanup runs before the empty check, so removing every line also removes its labels.
            this.CleanupLabels(this.verticalLabelsCache, verticalGridLines);

            if (verticalGridLines.Count < 1)
            {
                return;
            }

            var workspace = GetWorkspaceBoundingBox(GetGridBoundingBox());
            var parameters = GetGridLabelSizeParameters();
            var edgeExtension = ProjectContext.Model.ModelInfo.EdgeExtensionVertical;
            var topPosition = this.settings.LabelVerticalLocation == VerticalLocation.Top;
            var height = topPosition
                ? workspace.MaxY
                : workspace.MinY;

            var entities = new HashSet<Entity>();

            // Four or six text heights plus the edge extension, the same distance GetGridSegment
            // uses on the label side, so the circle's edge meets the segment end.
            var dimOffset = parameters.TextHeight *
                            (this.TotalVerticalDimensionsAreVisible ? 6d : 4d) + edgeExtension;

            foreach (var gridLine in verticalGridLines)
            {
                if (MatsGridHelper.IsLabelEmpty(gridLine))
                {
                    continue;
                }

                // Equals the circle radius set in GenerateBlocks, so the centre lies one radius
                // beyond that distance.
                var baseOffset = parameters.TextHeight * 1.5;
                var position = new Point(gridLine.Location, height +
                                                            dimOffset + baseOffset);
                
                if (!topPosition)
                {
                    position.Y = height - dimOffset - baseOffset;
                }

                this.AddOrUpdateLabel(this.verticalLabelsCache, position, gridLine.Label, entities);
            }

            this.AddRange(entities, GridLabelsLayer);
        }

        /// <summary>
        /// Mirror for horizontal lines, placed left or right of the workspace at the line's Y,
        /// using the horizontal edge extension.
        /// </summary>
        private void RenderHorizontalGridLabels()
        {
            var horizontalLines = this.Model.GridLines.Where(item => item.IsHorizontal)
                .ToList();
            horizontalLines = horizontalLines.Where(item => item == horizontalLines.First() || item.Spacing > 0)
                .ToList();

            // As in the vertical case, stale labels are removed before the empty-list return.
            this.CleanupLabels(this.horizontalLabelsCache, horizontalLines);

            if (horizontalLines.Count < 1)
            {
                return;
            }

            var workspace = GetWorkspaceBoundingBox(GetGridBoundingBox());
            var parameters = GetGridLabelSizeParameters();
            var edgeExtension = ProjectContext.Model.ModelInfo.EdgeExtensionHorizontal;
            var leftPosition = this.settings.LabelHorizontalLocation == HorizontalLocation.Left;
            var width = leftPosition
                ? workspace.MinX
                : workspace.MaxX;
            var baseOffset = parameters.TextHeight * 1.5;
            var entities = new HashSet<Entity>();
            var dimOffset = parameters.TextHeight *
                            (this.TotalHorizontalDimensionsAreVisible ? 6d : 4d) + edgeExtension;
            foreach (var gridLine in horizontalLines)
            {
                if (MatsGridHelper.IsLabelEmpty(gridLine))
                {
                    continue;
                }

                var position = new Point(width - dimOffset - baseOffset, gridLine.Location);
                if (!leftPosition)
                {
                    position.X = width + dimOffset + baseOffset;
                }

                this.AddOrUpdateLabel(this.horizontalLabelsCache, position, gridLine.Label, entities);
            }

            this.AddRange(entities, GridLabelsLayer);
        }

        /// <summary>
        /// Builds the label circle as a filled 30-sided polygon mesh using the white label
        /// material, plus an outline path in the grid line colour and thickness, and puts both into
        /// sink. The centre is cloned and flattened to z=0, so the caller's point is left
        /// untouched.
        /// </summary>
        private void CreateLabelCircle(Point center, double radius, IList<Entity> sink)
        {
            center = (Point)center.Clone();
            center.Z = 0;
            var unitCirclePoints = EyeshotHelper.ConstructRegularPolygon(center, radius, 30, 0d, true).ToArray();
            var circle = Mesh.CreatePlanar(Plane.XY,
                unitCirclePoints, null, Mesh.natureType.Smooth);
            circle = new CustomMeshEntity(circle.Vertices, circle.Triangles)
            {
                Blend = true,
                VisualOrder = 0d
            };
            circle.LineWeightMethod = colorMethodType.byEntity;
            circle.MaterialName = GridLabelsMaterial;
            circle.LayerName = GridLabelsLayer;
            circle.ApplyMaterial(GridLabelsMaterial);
            circle.EdgeStyle = Mesh.edgeStyleType.None;
            circle.ColorMethod = colorMethodType.byEntity;
            circle.LightWeight = true;
            // Create Circle line
            unitCirclePoints = unitCirclePoints.Select(item => (Point)item.Clone()).ToArray();
            // The outline points are clones raised to z=0.001, and with VisualOrder 0.001 the
            // outline is drawn above the fill at VisualOrder 0.
            unitCirclePoints.ForEachItem(item => item.Z = 0.001);
            var line = new CustomLinearPath(unitCirclePoints);
            line.Color = this.settings.GridLinesColor.Convert();
            line.ColorMethod = colorMethodType.byEntity;
            line.LineWeightMethod = colorMethodType.byEntity;
            line.LineWeight = this.settings.GetGridLineThickness();
            line.LineTypeMethod = colorMethodType.byEntity;
            line.VisualOrder = 0.001;
            sink.Add(circle);
            sink.Add(line);
        }

        /// <summary>
        /// Creates the block's text attribute, lifted off the circle's plane by a Z that scales
        /// with the grid size: a box 200 wide gives 0.002, and 0.001 is used before any box exists.
        /// It mutates center, which GenerateBlocks passes in as a fresh point.
        /// </summary>
        private Entity CreateLabelEntity(Point center, DimParameters parameters)
        {
            center.Z = DimensionBoundingBox == null
                ? 0.001
                : Math.Max(DimensionBoundingBox.Width, DimensionBoundingBox.Height) / 100000;
            var attr = new devDept.Eyeshot.Entities.Attribute(Plane.XY, center,
                GridLabelValueKey, "?",
                parameters.TextHeight);
            attr.Color = this.settings.LabelColor.Convert();
            attr.ColorMethod = colorMethodType.byEntity;
            attr.StyleName = GridLabelAndDimensionStyle;
            attr.Alignment = Text.alignmentType.MiddleCenter;
            return attr;
        }

        /// <summary>
        /// Rebuilds the label block when requiresBlockLabelUpdate is set or the block is missing;
        /// AddOrReplace replaces the definition stored under BlockKey, which every label reference
        /// names. The block is centred at the origin with a circle radius of 1.5 text heights, and
        /// each reference places it at its label position.
        /// </summary>
        private void GenerateBlocks()
        {
            if (this.requiresBlockLabelUpdate || !this.Editor.Blocks.Contains(BlockKey))
            {
                var block = new Block(BlockKey);
                var parameters = this.GetGridLabelSizeParameters();
                var radius = parameters.TextHeight * 1.5;
                Point center = new Point();
                block.Entities.Add(this.CreateLabelEntity(center, parameters));
                this.CreateLabelCircle(center, radius, block.Entities);
                this.Editor.Blocks.AddOrReplace(block);
            }
        }

        /// <summary>
        /// Removes cached entities whose keys were not recorded in keyCache during this pass,
        /// together with the text of any removed dimension. Keys are collected first and removed
        /// afterwards, so the cache is not changed while it is being enumerated.
        /// </summary>
        private void CleanupInvalidCacheItems<TEntity>(FastDuplicateCache<Point, TEntity> cache,
            FastDuplicateCache<Point, Point> keyCache)
            where TEntity : Entity
        {
            List<Point> keysToRemove = new List<Point>();
            foreach (var key in cache.Keys)
            {
                if (!keyCache.Contains(key))
                {
                    keysToRemove.Add(key);
                    var existing = cache.GetValueOrDefault(key);
                    if (existing != null)
                    {
                        Editor.Entities.Remove(existing);
                        if (existing is CustomLinearDim dim && dim.CustomText != null)
                        {
                            Editor.Entities.Remove(dim.CustomText);
                        }
                    }
                }
            }

            keysToRemove.ForEach(item => cache.Remove(item));
        }

        /// <summary>
        /// Builds the valid keys from the given lines by letting pointUpdater write each line's
        /// location into a fresh origin point. A vertical line at 6 becomes (6,0), the same key
        /// RenderGridLineEntities uses. Cached entities under any other key are then removed.
        /// </summary>
        private void CleanupInvalidCacheItems<TEntity, TItem>(
            FastDuplicateCache<Point, TEntity> cache,
            IEnumerable<TItem> gridLines,
            Action<TItem, Point> pointUpdater)
            where TEntity : Entity
        {
            var keyCache = new FastDuplicateCache<Point, Point>(PointComparer.Instance);
            foreach (var item in gridLines)
            {
                var key = new Point();
                pointUpdater(item, key);
                keyCache.AddOrUpdate(key, key);
            }

            var keysToRemove = new List<Point>();
            foreach (var key in cache.Keys)
            {
                if (!keyCache.Contains(key))
                {
                    keysToRemove.Add(key);
                    var existing = cache.GetValueOrDefault(key);
                    if (existing != null)
                    {
                        Editor.Entities.Remove(existing);
                    }
                }
            }

            keysToRemove.ForEach(item => cache.Remove(item));
        }

        /// <summary>
        /// Removes every entity on the grid layer and empties both line caches.
        /// </summary>
        private void RemoveAllLines()
        {
            this.Editor.Entities.RemoveFast(item => item.LayerName == GridLayer);
            this.verticalLinesCache.Clear();
            this.horizontalLinesCache.Clear();
        }

        /// <summary>
        /// Drops cached lines that are no longer present, then walks the segment map. A cached line
        /// whose ends, stipple, thickness and colour all match is kept and only gets its EntityData
        /// refreshed; any other is removed and recreated with the selection style applied. Only new
        /// lines are added to the grid layer at the end.
        /// </summary>
        private void RenderGridLineEntities()
        {
            var vertical = ProjectContext.Model.GridLines.Where(item => !item.IsHorizontal)
                .ToList();
            var horizontal = ProjectContext.Model.GridLines.Where(item => item.IsHorizontal)
                .ToList();

            this.CleanupInvalidCacheItems(verticalLinesCache,
                vertical.Where(item => item == vertical.First() || item.Spacing > 0), (model, d) => d.X = model.Location);
            this.CleanupInvalidCacheItems(horizontalLinesCache,
                horizontal.Where(item => item == horizontal.First() || item.Spacing > 0),
                (model, d) => d.Y = model.Location);

            var layer = Editor.Layers[GridLayer];
            // The layer colour is set from the settings first because it is the reference colour
            // that cached lines are compared against below.
            layer.Color = this.settings.GridLinesColor.Convert();
            layer.LineWeight = this.settings.GetGridLineThickness();
            var addedEntities = new List<Entity>();
            foreach (var kvp in EditorContext.GridSegments)
            {
                var segment = kvp.Value;
                var grid = kvp.Key;
                // Same key layout as in the cleanup above: (0,y) for horizontal lines and (x,0)
                // for vertical ones.
                var key = grid.IsHorizontal ? new Point(0, grid.Location) : new Point(grid.Location, 0);
                var cache = grid.IsHorizontal
                    ? this.horizontalLinesCache
                    : this.verticalLinesCache;
                var existing = cache.GetValueOrDefault(key);
                var point1 = new Point(segment.StartPoint.X, segment.StartPoint.Y);
                var point2 = new Point(segment.EndPoint.X, segment.EndPoint.Y);
                var stipple = this.settings.GetEffectiveLineStipple();
                var isSelected = EditorContext.Selection.Grid.SelectedObjects.Contains(grid);

                if (existing != null)
                {
                    var thickness = this.GetGridLineThickness(isSelected);
                    if (existing.StartPoint != point1 || existing.EndPoint != point2 ||
                        existing.Stipple != stipple || existing.LineWeight != thickness ||
                        existing.Color != layer.Color)
                    {
                        Editor.Entities.Remove(existing);
                        cache.Remove(key);
                    }
                    else
                    {
                        // Refreshed so InvalidateSelection finds the current GridLineModel on a
                        // reused line.
                        existing.EntityData = grid;
                        continue;
                    }
                }

                existing = new CustomLineEntity(point1, point2, stipple);
                existing.EntityData = grid;
                existing.LineWeightMethod = colorMethodType.byEntity;
                existing.ColorMethod = colorMethodType.byEntity;
                // ApplyStyle sets the colour, weight, stipple and Z of the new line from its
                // selection state.
                this.ApplyStyle(existing, isSelected);
                addedEntities.Add(existing);
                cache.AddOrUpdate(key, existing);
            }

            this.AddRange(addedEntities, GridLayer);
        }

        /// <summary>
        ///     Helper private class for dimension parameters
        /// </summary>
        private sealed class DimParameters
        {
            /// <summary>
            /// Text height in model units from GetBaseDimParameters; the arrowhead size and all
            /// layout offsets are derived from it.
            /// </summary>
            public double TextHeight { get; set; }

            public double ArrowHeadSize { get; set; }

            /// <summary>
            /// Set only by GetDimsParameters; otherwise it stays at the enum default.
            /// </summary>
            public Text.alignmentType Alignment { get; set; }

            public double OffsetVertical { get; set; }

            public double OffsetHorizontal { get; set; }
        }


    }
}
