using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Select;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using ColumnType = MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.ColumnType;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using MatsColumnsHelper = MeldaZa.Products.Mats.Editor.Columns.MatsColumnsHelper;
using MatsPilesHelper = MeldaZa.Products.Mats.Editor.Piles.MatsPilesHelper;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Rendering
{
    /// <summary>
    /// Render the dynamic dimensions on the gui.
    /// </summary>
    internal sealed class DynamicDimensionsRenderer : BaseRenderer, IDynamicDimensionsRenderer
    {
        /// <summary>
        /// The grid renderer.
        /// </summary>
        private readonly API.IGridRenderer gridRenderer;

        /// <summary>
        /// The current drawed lines.
        /// </summary>
        private readonly List<Entity> lines;

        /// <summary>
        /// The previous bounding box.
        /// </summary>
        private BoundingBoxData previousBoundingBox;

        /// <summary>
        /// The previous label size.
        /// </summary>
        private int previousLabelSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicDimensionsRenderer"/> class.
        /// </summary>
        /// <param name="projectContext">
        /// The project context.
        /// </param>
        /// <param name="editorContext">
        /// The editor context.
        /// </param>
        /// <param name="gridRenderer">
        /// The grid renderer.
        /// </param>
        public DynamicDimensionsRenderer(IProjectContext projectContext, IEditorContext editorContext, API.IGridRenderer gridRenderer) : base(projectContext, editorContext)
        {
            this.gridRenderer = gridRenderer;
            lines = new List<Entity>();
        }

        /// <summary>
        /// Gets the selection manager.
        /// </summary>
        protected SelectionManager Selection => EditorContext?.Selection;

        /// <summary>
        /// Gets the dynamic dimensions parameters.
        /// </summary>
        protected DynamicDimensionsParameters Parameters => new DynamicDimensionsParameters();

        /// <summary>
        /// Rebuild the dynamic dimensions.
        /// </summary>
        public void Invalidate()
        {
            if (!ShouldDisplayDynamicDimensions(Selection))
            {
                RemoveAll();
                return;
            }

            BoundingBoxData boundingBox = CalculateSelectionBoundingBox(Selection);

            // Skip the rebuild when lines are already drawn and neither the selection extent nor
            // the label size changed since the last draw; any other case clears and redraws
            // everything.
            if (lines.Any() && previousBoundingBox != null && previousBoundingBox.Equals(boundingBox) &&
                previousLabelSize == Settings.GeneralSettings.LabelsSize)
            {
                return;
            }

            // Old lines must be removed from the editor before the cache fields are overwritten,
            // otherwise stale entities would stay on screen.
            RemoveAll();
            previousBoundingBox = boundingBox;
            // The label size is cached because the symbol size used for offsets and tick lengths
            // depends on the view, so a label size change forces a redraw even with the same
            // selection.
            previousLabelSize = Settings.GeneralSettings.LabelsSize;

            if (DynamicDimensionsCoreRenderer.ShouldShow(ProjectContext, boundingBox.Width))
            {
                Point3D from = MatsModelHelper.Convert(boundingBox.BottomLeft);
                Point3D to = MatsModelHelper.Convert(boundingBox.BottomRight);
                // The width dimension runs along the bottom edge, from bottom left to bottom
                // right.
                DrawDimension(from, to, true);
            }

            if (DynamicDimensionsCoreRenderer.ShouldShow(ProjectContext, boundingBox.Height))
            {
                Point3D from = MatsModelHelper.Convert(boundingBox.BottomRight);
                Point3D to = MatsModelHelper.Convert(boundingBox.TopRight);
                // The height dimension runs along the right edge, from bottom right to top right,
                // so the two dimensions meet at the bottom right corner.
                DrawDimension(from, to, false);
            }

            // Entities are added to the editor only once, after both dimensions are built, so a
            // selection narrower than the threshold in both directions still recreates the layer
            // with no lines.
            CreateEntities();
        }

        /// <summary>
        /// Check if the dynamic dimensions should be displayed.
        /// </summary>
        /// <param name="selection">
        /// The selection manager.
        /// </param>
        /// <returns>
        ///   <c>true</c> if the dynamic dimensions should be displayed.
        /// </returns>
        public static bool ShouldDisplayDynamicDimensions(SelectionManager selection)
        {
            // With nothing selected there is nothing to measure.
            if (!selection.AnyObjectSelected())
            {
                return false;
            }

            var nodes = selection.Nodes.SelectedObjects;
            var piles = selection.Piles.SelectedObjects;
            var columns = selection.Columns.SelectedObjects;
            var hasSlabs = selection.Slabs.SelectedObjects.Any();
            // Distinct collapses a node that is selected both as a node and as a pile or column,
            // so a single object does not count twice.
            var countNodeObjects = nodes.Concat(piles).Concat(columns).Distinct().ToList().Count;
            // One lone node-based object has a zero-size extent, so dimensions appear only for a
            // slab or for two or more distinct nodes, piles or columns.
            return hasSlabs || countNodeObjects > 1;
        }

        /// <summary>
        /// Calculate the dynamic dimensions offset.
        /// </summary>
        /// <param name="selection">
        /// The selection manager.
        /// </param>
        /// <param name="editorContext">
        /// The editor context.
        /// </param>
        /// <param name="isHorizontal">
        /// True if horizontal else false.
        /// </param>
        /// <returns>
        /// The point offset.
        /// </returns>
        public static Point3D CalculateBaseOffset(SelectionManager selection, IEditorContext editorContext, bool isHorizontal)
        {
            Point3D allDimensionsPointsFrom = new Point3D(x: 0, y: 0, z: RendererConstants.DynamicDimensions);
            var withoutGeometries = CalculateSelectionBoundingBox(selection);
            var withGeometries = CalculateSelectionWithGeometriesBoundingBox(selection, editorContext);
            // Dimensions are pushed outward only when pile or column footprints stick out past the
            // node box: the horizontal one down by the overhang below MinY, the vertical one right
            // by the overhang past MaxX. For example, a footprint reaching MinY = -0.3 against a
            // node MinY of 0 moves the horizontal dimension down by 0.3.
            Point3D firstOffset = isHorizontal
                ? withGeometries.MinY < withoutGeometries.MinY
                    ? new Point3D(
                        x: 0,
                        y: withGeometries.MinY - withoutGeometries.MinY)
                    : new Point3D()
                : withoutGeometries.MaxX < withGeometries.MaxX
                    ? new Point3D(
                        x: withGeometries.MaxX - withoutGeometries.MaxX,
                        y: 0)
                    : new Point3D();

            // Every dimension is also lifted to the dynamic dimensions drawing height on Z.
            return firstOffset + allDimensionsPointsFrom;
        }

        /// <summary>
        /// Calculate the selection bounding box.
        /// </summary>
        /// <param name="selection">
        /// The selection manager.
        /// </param>
        /// <returns>
        /// The selection bounding box.
        /// </returns>
        public static BoundingBoxData CalculateSelectionBoundingBox(SelectionManager selection)
        {
            return BoundingBoxHelper.CalculateBoundingBoxForObjects(
                nodes: selection.Nodes.SelectedObjects,
                piles: selection.Piles.SelectedObjects,
                columns: selection.Columns.SelectedObjects,
                slabs: selection.Slabs.SelectedObjects);
        }

        /// <summary>
        /// Gets the pile vertices.
        /// </summary>
        /// <param name="editorContext">
        /// The editor context.
        /// </param>
        /// <param name="pile">
        /// The node model.
        /// </param>
        /// <returns>
        /// List of the vertices.
        /// </returns>
        private static IEnumerable<Point> GetPileVertices(IEditorContext editorContext, NodeModel pile)
        {
            PileDefinitionModel pileDefinition = pile.Assignments.PileDefinition;
            var geometries = MatsPilesHelper.GetUniformDimensions(editorContext, pileDefinition);
            var points = MatsPilesHelper.GetPilePoints(pile.Point, geometries);
            return points.Select(point3D => new Point(point3D.X, point3D.Y));
        }

        /// <summary>
        /// Gets the column vertices.
        /// </summary>
        /// <param name="editorContext">
        /// The editor context.
        /// </param>
        /// <param name="column">
        /// The node model.
        /// </param>
        /// <returns>
        /// List of the vertices.
        /// </returns>
        private static IEnumerable<Point> GetColumnVertices(IEditorContext editorContext, NodeModel column)
        {
            ColumnDefinitionModel columnDefinition = column.Assignments.ColumnDefinition;
            devDept.Geometry.Point2D columnGeometry = MatsColumnsHelper.GetColumnGeometry(editorContext, columnDefinition);
            ColumnType type = columnDefinition.Type;
            var points = MatsColumnsHelper.GetColumnPoints(type, column.Point, columnGeometry);
            return points.Select(point3D => new Point(point3D.X, point3D.Y));
        }

        /// <summary>
        /// Calculate the selection bounding box with slabs, piles and columns.
        /// </summary>
        /// <param name="selection">
        /// The selection manager.
        /// </param>
        /// <param name="editorContext">
        /// The editor context.
        /// </param>
        /// <returns>
        /// The selection bounding box.
        /// </returns>
        private static BoundingBoxData CalculateSelectionWithGeometriesBoundingBox(SelectionManager selection, IEditorContext editorContext)
        {
            var boundingBox = CalculateSelectionBoundingBox(selection);

            // Footprints are collected only when a pile or column is selected; otherwise the plain
            // box is reused and the union leaves it unchanged.
            BoundingBoxData bbGeometries = selection.Piles.SelectedObjects.Any() || selection.Columns.SelectedObjects.Any()
                ? GetBoundingBoxForNodeBasedObjectsWithGeometries(selection, editorContext)
                : boundingBox;

            // The union keeps slab extents, which the footprint box does not include.
            return BoundingBoxHelper.BoundingBoxUnion(boundingBox, bbGeometries);
        }

        /// <summary>
        /// Gets the bounding box for node based objects(nodes, piles, columns) with their geometries.
        /// </summary>
        /// <param name="selection">
        /// The selection manager.
        /// </param>
        /// <param name="editorContext">
        /// The editor context.
        /// </param>
        /// <returns>
        /// The selection bounding box.
        /// </returns>
        private static BoundingBoxData GetBoundingBoxForNodeBasedObjectsWithGeometries(SelectionManager selection, IEditorContext editorContext)
        {
            var nodes = selection.Nodes.SelectedObjects;
            // Piles and columns already in the node selection are left out so that each node is
            // visited only once.
            var piles = selection.Piles.SelectedObjects.Except(nodes);
            var columns = selection.Columns.SelectedObjects.Except(nodes);

            var points = new List<Point>();
            var nodeModels = new List<NodeModel>();
            nodeModels.AddRange(nodes);
            nodeModels.AddRange(piles);
            nodeModels.AddRange(columns);

            foreach (var node in nodeModels)
            {
                // The node location itself is always included, so a node with no pile or column
                // still adds to the extent.
                points.Add(new Point(node.Location.X, node.Location.Y));
                // A node can carry both a pile and a column label, and then both footprints are
                // added.
                if (!string.IsNullOrEmpty(node.Assignments.PileLabel))
                {
                    var pileVertices = GetPileVertices(editorContext, node);
                    points.AddRange(pileVertices);
                }

                if (!string.IsNullOrEmpty(node.Assignments.ColumnLabel))
                {
                    var columnVertices = GetColumnVertices(editorContext, node);
                    points.AddRange(columnVertices);
                }
            }

            // With no points an empty box is returned instead of building one from an empty list.
            return points.Count > 0 ? new BoundingBoxData(points.ToList()) : new BoundingBoxData();
        }

        /// <summary>
        /// Draw a dimension.
        /// </summary>
        /// <param name="from">
        /// The dimension from.
        /// </param>
        /// <param name="to">
        /// The dimension to.
        /// </param>
        /// <param name="isHorizontal">
        /// True if horizontal else false.
        /// </param>
        private void DrawDimension(Point3D from, Point3D to, bool isHorizontal)
        {
            Point3D offset = CalculateBaseOffset(Selection, EditorContext, isHorizontal);

            // Symbol size scales with the grid dimension box, so offsets and tick lengths stay
            // proportional to the drawing. With a symbol size of 1, the line sits 2 units out and
            // each tick is 1.5 units long.
            double symbolSize = CalculateSymbolSize(EditorContext.ProjectContext, gridRenderer.DimensionBoundingBox, 0.045);
            double lineOffset = 2.0 * symbolSize;
            double lineSize = 1.5 * symbolSize;

            // The horizontal dimension is moved down, below the selection, and the vertical one is
            // moved right, matching the edges chosen in Invalidate.
            Point3D offsetPointFrom = isHorizontal ? new Point3D(0, -lineOffset) : new Point3D(lineOffset, 0);
            Point3D offsetFrom = offset + offsetPointFrom;
            // Ticks are centred on the dimension line, extending half their length to each side
            // across it.
            Point3D offsetPointMove = isHorizontal ? new Point3D(0, lineSize / 2) : new Point3D(lineSize / 2, 0);

            var dimensionLine = new Line(from + offsetFrom, to + offsetFrom);
            var beginExtensionLine = new Line(from + offsetFrom - offsetPointMove, from + offsetFrom + offsetPointMove);
            var endExtensionLine = new Line(to + offsetFrom - offsetPointMove, to + offsetFrom + offsetPointMove);

            lines.Add(dimensionLine);
            lines.Add(beginExtensionLine);
            lines.Add(endExtensionLine);

            // Styling runs over every line in the list, including those of an earlier dimension
            // from the same rebuild; they receive the same values, so applying them again has no
            // effect.
            lines.ForEach(line =>
            {
                line.LineWeight = (float)Parameters.LineSize;
                line.LineWeightMethod = colorMethodType.byLayer;
                line.Color = Parameters.Color;
                line.ColorMethod = colorMethodType.byLayer;
            });
        }

        /// <summary>
        /// Remove all the dynamic dimensions.
        /// </summary>
        private void RemoveAll()
        {
            lines.ForEach(line =>
            {
                // Only entities this renderer added are removed; other editor entities are left in
                // place.
                Editor.Entities.Remove(line);
            });

            lines.Clear();
        }

        /// <summary>
        /// Create and add the entities.
        /// </summary>
        private void CreateEntities()
        {
            // The layer is recreated before adding so the lines take the by-layer colour and
            // weight they are set to use.
            RecreateLayer(BaseRenderer.DynamicDimensionsLayer);
            Editor.Entities.AddRange(lines, layerName: BaseRenderer.DynamicDimensionsLayer);
        }

        /// <summary>
        /// Class represents dynamic dimensions parameters.
        /// </summary>
        public sealed class DynamicDimensionsParameters
        {
            /// <summary>
            /// Gets the line size.
            /// </summary>
            public double LineSize => 1.0;

            /// <summary>
            /// Gets the color.
            /// </summary>
            public Color Color => Color.FromArgb(red: 255, green: 74, blue: 255);
        }
    }
}
