using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Select;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.Viewports.API;
using devDept.Geometry;
using Infrastructure = MeldaZa.CoreAssets.Infrastructure;
using Point2D = devDept.Geometry.Point2D;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Model
{
    /// <summary>
    /// Helper methods that are used in MATS entities.
    /// </summary>
    internal static class MatsModelHelper
    {
        #region Public methods

        /// <summary>
        /// Checks whether the value has actually been changed.
        /// </summary>
        /// <param name="project"> Project context. </param>
        /// <param name="value"> Current value. </param>
        /// <param name="previousValue"> Old value. </param>
        /// <returns> <c>True</c> if value has been changed, <c>false</c> otherwise. </returns>
        public static bool StructureDimensionChanged(IProjectContext project, double value, double previousValue)
        {
            // Two values count as equal when they differ by no more than one unit of the last
            // displayed digit. With precision 3 the threshold is 0.001, so 1.0004 against 1.0000
            // is "unchanged" while 1.0015 against 1.0000 is a change.
            var precision = project.Model.Units.StructureDimensionAttributeSet.UnitValueFormatter.Precision;
            return Math.Abs(value - previousValue) > Math.Pow(10, -precision);
        }

        /// <summary>
        /// Checks whether the value has actually been changed.
        /// </summary>
        /// <param name="project"> Project context. </param>
        /// <param name="value"> Current value. </param>
        /// <param name="previousValue"> Old value. </param>
        /// <returns> <c>True</c> if value has been changed, <c>false</c> otherwise. </returns>
        public static bool SectionDimensionValueChanged(IProjectContext project, double value, double previousValue)
        {
            // Same rule as for structure dimensions but driven by the section dimension formatter,
            // so the two kinds of value can use different thresholds.
            var precision = project.Model.Units.SectionDimensionAttributeSet.UnitValueFormatter.Precision;
            return Math.Abs(value - previousValue) > Math.Pow(10, -precision);
        }

        /// <summary>
        /// Ensures that item's label will be unique.
        /// </summary>
        /// <typeparam name="T"> Type of element that has a label. </typeparam>
        /// <param name="items"> Current list od labels. </param>
        /// <param name="newItem"> Item to check uniqueness of the label. </param>
        /// <param name="prefix"> Prefix for label that will be added to results. </param>
        public static void EnsureLabelIsUnique<T>(ICollection<T> items, T newItem, string prefix)
            where T : IDefinitionWithLabel
        {
            var labels = items.Select(item => item.Label).ToList();

            if (string.IsNullOrWhiteSpace(newItem.Label) || labels.Contains(newItem.Label))
            {
                newItem.Label = UniquenessHelper.GetNextLabel(labels, prefix);
            }
        }

        /// <summary>
        /// Rounds the coordinates of the nodes and of the slab boundaries.
        /// </summary>
        /// <param name="project"> Project context. </param>
        public static void CleanupCoordinates(IProjectContext project)
        {
            var model = project.Model;
            model.Nodes.ForEachItem(
                item =>
                {
                    item.Location = MatsGeometryHelper.RoundPoint(item.Location);
                });
            // Only the first polygon of each shape is rounded. Shapes with no polygons are
            // skipped.
            model.Shapes.Where(item => item.PolygonsCount > 0)
                .ForEachItem(
                    item =>
                    {
                        item.Polygons[0].Reconstruct(
                            item.Polygons[0].Points2D.Select(d => MatsGeometryHelper.RoundPoint(d)));
                    });
        }

        #endregion

        #region Model JSON serialization

        /// <summary>
        /// Converts MATS model to string.
        /// </summary>
        /// <param name="converter"> Model converter. </param>
        /// <param name="first"> MATS model to convert. </param>
        /// <returns> String containing serialized model. </returns>
        public static string GetSerializedModel(IStorageModelConverter converter, MatsModel first)
        {
            var stopwatch = Stopwatch.StartNew();
            var firstString = first == null ? string.Empty : JsonConvert.SerializeObject(converter.Convert(first), Formatting.Indented);
            stopwatch.Stop();
            return firstString;
        }

        #endregion

        /// <summary>
        /// Check if the provided points form an valid polygon.
        /// </summary>
        /// <param name="points"> Points which should form a polygon. </param>
        /// <returns> <c>True</c> if given points form an valid polygon, <c>false</c> otherwise. </returns>
        public static bool ValidatePolygon(IEnumerable<Point3D> points)
        {
            // Any exception thrown while building or testing the polygon, for example for too few
            // or degenerate points, is reported as an invalid polygon rather than passed on.
            try
            {
                var pcoll = points
                    .Select(item => new Infrastructure.Data.Point3D(item.X, item.Y, item.Z))
                    .ToArray();

                var isValid = BooleanOperationsHelper.HasNoSelfIntersections(new PolygonData(pcoll));
                return isValid;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Check if the provided points form an valid polygon.
        /// </summary>
        /// <param name="points"> Points which should form a polygon. </param>
        /// <param name="polygon"> Out param polygon if the method is valid. </param>
        /// <returns> <c>True</c> if given points form an valid polygon, <c>false</c> otherwise. </returns>
        public static bool ValidatePolygon(IEnumerable<Point3D> points, out PolygonData polygon)
        {
            // The polygon is set before the self-intersection test, so it can be non-null even
            // when the method returns false. It stays null only if construction itself failed.
            polygon = null;

            try
            {
                var pcoll = points
                    .Select(item => new Infrastructure.Data.Point3D(item.X, item.Y, item.Z))
                    .ToArray();

                polygon = new PolygonData(pcoll);
                var isValid = BooleanOperationsHelper.HasNoSelfIntersections(polygon);
                return isValid;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Check if the provided points form an valid polygon.
        /// </summary>
        /// <param name="points"> Points which should form a polygon. </param>
        /// <param name="polygon"> Out param polygon if the method is valid. </param>
        /// <returns> <c>True</c> if given points form an valid polygon, <c>false</c> otherwise. </returns>
        public static bool ValidatePolygon(IEnumerable<Infrastructure.Data.Point3D> points, out PolygonData polygon)
        {
            polygon = null;

            try
            {
                polygon = new PolygonData(points);
                var isValid = BooleanOperationsHelper.HasNoSelfIntersections(polygon);
                return isValid;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if collection of items are valid and are in model i.e. Project both collections and checks,
        /// if all are correct after projection.
        /// </summary>
        /// <param name="project"> The project. </param>
        /// <param name="nodes"> Optional list of nodes. </param>
        public static void EnsureDefinitionsConsistency(IProjectContext project, IList<NodeModel> nodes = null)
        {
            nodes = nodes ?? project.Model.Nodes;
            // The first pass only detects pending changes without touching the model. This way an
            // undo entry is opened only when there is really something to apply.
            var anyChanges = Ensure(project, nodes, false);
            if (anyChanges)
            {
                project.UndoManager.BeginCompositeMementoAction();
                // The second pass applies the same changes inside one composite undo step, so a
                // single undo reverts every definition and assignment it adds. It also empties the
                // temporary assignments.
                Ensure(project, nodes, true);
                project.UndoManager.CompleteCompositeMementoAction();
            }
        }

        /// <summary>
        /// Checks if MATS models are equal.
        /// </summary>
        /// <param name="converter"> Model converter. </param>
        /// <param name="first"> First model to check. </param>
        /// <param name="second"> Second model to check. </param>
        /// <returns> <c>True</c> if models are the same, <c>false</c> otherwise. </returns>
        public static bool AreEqual(IStorageModelConverter converter, MatsModel first, MatsModel second)
        {
            if (converter == null)
            {
                throw new ArgumentNullException(nameof(converter));
            }

            // Both models are serialized in parallel. A null model serializes to an empty string,
            // so two null models compare as equal.
            var stage1Task = System.Threading.Tasks.Task.Factory.StartNew(() => GetSerializedModel(converter, first));
            var stage2Task = System.Threading.Tasks.Task.Factory.StartNew(() => GetSerializedModel(converter, second));
            System.Threading.Tasks.Task.WaitAll(stage1Task, stage2Task);
            var firstString = stage1Task.Result;
            var secondString = stage2Task.Result;

            // Equality means identical indented JSON. Any difference in property or collection
            // order makes the models unequal even if they hold the same content.
            return string.Equals(firstString, secondString, StringComparison.Ordinal);
        }

        /// <summary>
        /// Decimal precisions run from 0 to count - 1 digits.
        /// </summary>
        public static IList<AttributePrecision> GetAllowedFloatingPointPrecisions(int count) =>
            Enumerable.Range(0, count).Select(item => new AttributePrecision(item)).ToList();

        /// <summary>
        /// Foot precisions are fractions of an inch, listed as 1/2", 1/4", 1/8" and 1/16".
        /// </summary>
        public static IList<AttributePrecision> GetAllowedFootPrecisions() =>
            new[] { 2, 4, 8, 16 }.Select(item => new AttributePrecision(item, $"1/{item}\"")).ToList();

        public static IList<AttributePrecision> GetAllowedPrecisions(this IUnitValueFormatter formatter, int floatingCount)
        {
            // The exact type is checked, so a class derived from FootUnitValueFormatter gets
            // decimal precisions.
            if (formatter.GetType() == typeof(FootUnitValueFormatter))
            {
                return GetAllowedFootPrecisions();
            }

            return GetAllowedFloatingPointPrecisions(floatingCount);
        }

        public static void PutAtRightPosition(this MatsModel model, GridLineModel gridLine, bool shouldAddGridLineIfDoNotExist = true)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            if (gridLine == null)
            {
                throw new ArgumentNullException(nameof(gridLine));
            }

            // When no grid line of the same orientation exists yet, the line is appended if adding
            // is allowed. Lines of the other orientation are kept wherever they already are.
            if (model.GridLines.All(item => item.IsHorizontal != gridLine.IsHorizontal))
            {
                // it is the first grid line of this type so we add it to the end into the collection.
                if (shouldAddGridLineIfDoNotExist)
                {
                    model.GridLines.Add(gridLine);
                }

                return;
            }

            // Within one orientation the lines are kept sorted by Location in ascending order. The
            // target slot is just before the first line of that orientation lying further along. A
            // line with an equal Location goes after the existing one.
            var otherGridLine =
                model.GridLines.FirstOrDefault(item => item.IsHorizontal == gridLine.IsHorizontal && item.Location > gridLine.Location);
            var desiredIndex = otherGridLine != null ? model.GridLines.IndexOf(otherGridLine) : model.GridLines.Count;

            if (model.GridLines.Contains(gridLine))
            {
                var currentIndex = model.GridLines.IndexOf(gridLine);
                if (currentIndex == desiredIndex)
                {
                    return;
                }

                // Removing the line from an earlier index shifts every later item down by one. For
                // example, a line at index 1 that belongs before the item at index 4 ends up at
                // index 3.
                if (currentIndex < desiredIndex)
                {
                    desiredIndex -= 1;
                }

                model.GridLines.MoveItem(desiredIndex, gridLine);
                return;
            }

            // All grid lines of this type are below so we should put it into the desired index.
            if (shouldAddGridLineIfDoNotExist)
            {
                model.GridLines.Insert(desiredIndex, gridLine);
            }
        }

        public static void PutPilesAtRightPosition(this MatsModel model, NodeModel node, Infrastructure.Data.Point change, List<NodeModel> selectionsToUpdate, IEnumerable<NodeModel> selectedPiles)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            var point = new Infrastructure.Data.Point(node.Location.X + change.X, node.Location.Y + change.Y);

            var nodeModel = FindNode(model, new Point3D(point.X, point.Y));
            // If another node that is not itself being moved already sits at the target point, the
            // pile is handed over to it instead of stacking two nodes on one location. Selected
            // piles are excluded because they will move away as part of the same operation.
            if (nodeModel != null && !selectedPiles.Contains(nodeModel))
            {
                // If node model is the same as node we do not change anything.
                if (nodeModel != node)
                {
                    // Move pile to existing node.
                    nodeModel.Assignments.PileDefinition = node.Assignments.PileDefinition;
                    nodeModel.Assignments.PileId = node.Assignments.PileId;
                    // The receiving node loses its nodal spring when it takes the pile.
                    nodeModel.Assignments.NodalSpringLabel = null;
                    node.Assignments.PileDefinition = null;
                    node.Assignments.PileId = 0;
                    // A node left with nothing assigned is dropped, so that moving a pile never
                    // leaves empty nodes behind.
                    if (!node.Assignments.HasAnyAssignments)
                    {
                        // If node has no more assignments we remove it from list.
                        model.Nodes.Remove(node);
                    }

                    // Both nodes are reported so that the caller can refresh the selection for the
                    // old node and for the one now holding the pile.
                    selectionsToUpdate.Add(node);
                    selectionsToUpdate.Add(nodeModel);
                }

                return;
            }

            // Loads, springs, columns, restraints and slaved nodes stay at the original location.
            // Only the pile moves to a new node.
            if (HasOtherAssignmentsThanPile(node))
            {
                // If node has other assignments such as concentrated loads, nodal spring, etc
                // we cannot just change it's position. So we are creating new node and copy pile definition to it.
                var newNode = model.CreateNewNodeWithId();
                newNode.Assignments.PileDefinition = node.Assignments.PileDefinition;
                newNode.Assignments.PileId = node.Assignments.PileId;
                newNode.Location = point;
                model.Nodes.Add(newNode);
                node.Assignments.PileDefinition = null;
                node.Assignments.PileId = 0;
                selectionsToUpdate.Add(node);
                selectionsToUpdate.Add(newNode);
                return;
            }

            // There are no other assignments than pile so we can just move the node.
            node.Location = point;
        }

        public static void PutColumnAtRightPosition(this MatsModel model, NodeModel node, Infrastructure.Data.Point change, List<NodeModel> selectionsToUpdate, IEnumerable<NodeModel> selectedColumns)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            var point = new Infrastructure.Data.Point(node.Location.X + change.X, node.Location.Y + change.Y);

            var nodeModel = FindNode(model, new Point3D(point.X, point.Y));
            // Same hand-over rule as for piles. Here the receiving node keeps its nodal spring.
            if (nodeModel != null && !selectedColumns.Contains(nodeModel))
            {
                // If node model is the same as node we do not change anything.
                if (nodeModel != node)
                {
                    // Move column to existing node.
                    nodeModel.Assignments.ColumnDefinition = node.Assignments.ColumnDefinition;
                    nodeModel.Assignments.ColumnId = node.Assignments.ColumnId;
                    node.Assignments.ColumnDefinition = null;
                    node.Assignments.ColumnId = 0;
                    if (!node.Assignments.HasAnyAssignments)
                    {
                        // If node has no more assignments we remove it from list.
                        model.Nodes.Remove(node);
                    }

                    selectionsToUpdate.Add(node);
                    selectionsToUpdate.Add(nodeModel);
                }

                return;
            }

            // Loads, springs, piles, restraints and slaved nodes stay at the original location.
            // Only the column moves to a new node.
            if (HasOtherAssignmentsThanColumn(node))
            {
                // If node has other assignments such as concentrated loads, nodal spring, etc
                // we cannot just change it's position. So we are creating new node and copy column definition to it.
                var newNode = model.CreateNewNodeWithId();
                newNode.Assignments.ColumnDefinition = node.Assignments.ColumnDefinition;
                newNode.Assignments.ColumnId = node.Assignments.ColumnId;
                newNode.Location = point;
                model.Nodes.Add(newNode);
                node.Assignments.ColumnDefinition = null;
                node.Assignments.ColumnId = 0;
                selectionsToUpdate.Add(node);
                selectionsToUpdate.Add(newNode);
                return;
            }

            // There are no other assignments than column so we can just move the node.
            node.Location = point;
        }

        /// <summary>
        /// Only the translated outer boundary is written back, with Z set to 0. Any further
        /// polygons the slab had are replaced by this single one.
        /// </summary>
        public static void PutSlabAtRightPosition(this MatsModel model, ShapeModel slab, Infrastructure.Data.Point change)
        {
            var points = slab.GetPointsFromBoundary().ToList();
            var points3d = new List<Infrastructure.Data.Point3D>(points.Count + 1);
            foreach (var point in points)
            {
                var newPoint = new Infrastructure.Data.Point3D(point.X + change.X, point.Y + change.Y, 0.0);
                points3d.Add(newPoint);
            }

            var polygon = new PolygonData(points3d);
            slab.SetBoundary(new[] { polygon });
        }

        public static Point3D Convert(this Point point, double z = 0.0)
        {
            var retVal = new Point3D(point.X, point.Y, z);
            return retVal;
        }

        public static Point Convert(this Point2D point)
        {
            var retVal = new Point(point.X, point.Y);
            return retVal;
        }

        public static System.Drawing.Point ConvertToDrawing(this Point2D point)
        {
            // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            var retVal = new System.Drawing.Point((int)point.X, (int)point.Y);
            return retVal;
        }

        /// <summary>
        /// Find node with given 2D location in model.
        /// </summary>
        /// <param name="model"> Model to look for nodes. </param>
        /// <param name="point"> Point to look for. </param>
        /// <returns> <see cref="NodeModel"/> that has exactly the same location or <c>null</c> if it is not found. </returns>
        public static NodeModel FindNode(this MatsModel model, Point3D point)
        {
            if (point != null)
            {
                var retVal = Find(model.Nodes, point.X, point.Y);
                return retVal?.FirstOrDefault();
            }

            return null;
        }

        public static NodeModel FindNode(this MatsModel model, Infrastructure.Data.Point point)
        {
            var retVal = Find(model.Nodes, point.X, point.Y);
            return retVal?.FirstOrDefault();
        }

        public static IList<NodeModel> FindNodes(MatsModel model, Point3D point)
        {
            if (point != null)
            {
                var retVal = Find(model.Nodes, point.X, point.Y);
                return retVal.ToList();
            }

            return null;
        }

        public static IEnumerable<NodeModel> Find(ICollection<NodeModel> nodes, double x, double y)
        {
            // Nodes match on X and Y only, within the fine geometry tolerance. Z is ignored, and
            // several nodes can match the same point.
            return nodes.Where(item => GeometryUtilities.Tolerance.AreEqualFine(item.Location.X, x) && GeometryUtilities.Tolerance.AreEqualFine(item.Location.Y, y));
        }

        public static IList<NodeModel> FindNodes(ICollection<NodeModel> nodes, Infrastructure.Data.Point point) =>
            Find(nodes, point.X, point.Y).ToList();

        public static IList<NodeModel> FindNodes(ICollection<NodeModel> nodes, Point3D point)
        {
            if (point != null)
            {
                var retVal = Find(nodes, point.X, point.Y);
                return retVal.ToList();
            }

            return null;
        }

        /// <summary>
        /// Gets shapes by shape ids.
        /// </summary>
        /// <param name="model"> Model to look for shapes. </param>
        /// <param name="shapes"> Shape ids. </param>
        /// <returns> Shape list. </returns>
        public static IList<ShapeModel> GetShapes(MatsModel model, ICollection<int> shapes)
        {
            var hashSet = shapes.ToHashSet();
            return model.Shapes.Where(item => hashSet.Contains(item.Assignments.SlabId))
                .ToList();
        }

        /// <summary>
        /// Gets shapes by shape display ids.
        /// </summary>
        /// <param name="model"> Model to look for shapes. </param>
        /// <param name="shapes"> Shape display ids. </param>
        /// <returns> Shape list. </returns>
        public static IList<ShapeModel> GetShapes(MatsModel model, ICollection<string> shapes)
        {
            // Display ids are compared without regard to case.
            var hashSet = shapes.Select(item => item.ToUpperInvariant()).ToHashSet();
            return model.Shapes.Where(item => hashSet.Contains(item.Assignments.DisplaySlabId.ToUpperInvariant()))
                .ToList();
        }

        /// <summary>
        /// Truncates zeroes in the end of the string.
        /// </summary>
        /// <param name="stringToTruncate"> The string to truncate. </param>
        /// <returns> Truncated string. </returns>
        public static string TruncateTrailingZeroes(this string stringToTruncate)
        {
            // Zeros are stripped only while the string still has a decimal point, so "100" stays
            // as it is while "1.500" becomes "1.5". A dot left at the end is removed as well, so
            // "2.000" becomes "2". An empty string makes Last throw.
            while (stringToTruncate.Contains('.'))
            {
                if (stringToTruncate.Last() != '0')
                {
                    break;
                }

                stringToTruncate = stringToTruncate.Remove(stringToTruncate.Count() - 1);
            }

            if (stringToTruncate.Last() == '.')
            {
                stringToTruncate = stringToTruncate.Remove(stringToTruncate.Count() - 1);
            }

            return stringToTruncate;
        }

        /// <summary>
        /// Deletes entities from model that are selected in edit context.
        /// </summary>
        /// <param name="editorContext"> The editor context. </param>
        /// <param name="contextsSelectStateInvalidator"> The contexts' select state invalidator. </param>
        public static void DeleteCurrentSelection(IEditorContext editorContext, IContextsSelectStateInvalidator contextsSelectStateInvalidator)
        {
            var selection = editorContext.Selection;
            var project = editorContext.ProjectContext;

            // Slabs are removed first, followed by the nodes that are collected below.
            project.Model.Shapes.Remove(selection.Slabs.SelectedObjects, null);

            var nodesToDelete = new List<NodeModel>();

            foreach (var column in selection.Columns.SelectedObjects)
            {
                // Clearing a column or pile keeps the node when other assignments still use it.
                // Nodes selected directly are always removed.
                column.Assignments.ColumnDefinition = null;
                if (!column.Assignments.HasAnyAssignments)
                {
                    nodesToDelete.Add(column);
                }
            }

            foreach (var pile in selection.Piles.SelectedObjects)
            {
                pile.Assignments.PileDefinition = null;
                if (!pile.Assignments.HasAnyAssignments)
                {
                    nodesToDelete.Add(pile);
                }
            }

            foreach (var node in selection.Nodes.SelectedObjects)
            {
                nodesToDelete.Add(node);
            }

            // The selection, the temporary assignments, the geometry and the snapping cache are
            // all reset after the removal so that none of them refer to deleted nodes.
            project.Model.Nodes.RemoveFast(nodesToDelete);
            selection.ClearAll();
            selection.State.Invalidate();
            project.TemporaryAssignments.Clear();
            contextsSelectStateInvalidator.Invalidate(editorContext, false);
            editorContext.ModelContext.Geometry.InvalidateAll();
            editorContext.SnappingCache.UpdateSnappingCache(project);
        }

        /// <summary>
        /// Called to update model on any model change.
        /// </summary>
        /// <param name="model"> The model. </param>
        /// <param name="renderer"> Renderer data, optional. </param>
        public static void PostModelChangeAction(this MatsModel model, IViewportsRenderer renderer)
        {
            model.ModelBoundingBox.UpdateBoundingBox();
            model.RaiseModelChanged();
            if (renderer != null)
            {
                renderer.RedrawGridAndDependencies();
                renderer.Invalidate();
            }
        }

        /// <summary>
        /// Checks whether model has any objects (nodes or shapes).
        /// </summary>
        /// <param name="model"> MATS model. </param>
        /// <returns> Returns <c>true</c> if model has nodes, <c>false</c> otherwise. </returns>
        public static bool HasAnyObjects(this MatsModel model)
        {
            return model.Nodes.Any() || model.Shapes.Any();
        }

        /// <summary>
        /// Collapses nodes that lie within 0.001 of each other into the first of each group, unions
        /// their assignments into that node and then renumbers every remaining node from 1 upward
        /// in list order.
        /// </summary>
        public static void MergeNodes(this MatsModel model)
        {
            const double Tolerance = 0.001;

            // Groups are collected before anything is removed so that the index loops below run
            // over a list that is not changing under them.
            var result = new List<List<NodeModel>>();
            for (var i = 0; i < model.Nodes.Count; i++)
            {
                var item1 = model.Nodes[i];
                var tempList = new List<NodeModel>();
                // A node can end up in more than one group: with A, B, C all coincident, the
                // groups are [A, B, C] and [B, C]. Removing a node that is already gone is then
                // attempted again, and B's assignments are merged into A only once, before B is
                // removed.
                for (var j = i + 1; j < model.Nodes.Count; j++)
                {
                    var item2 = model.Nodes[j];
                    // Distance is measured on the full point rather than on X and Y alone, and
                    // with a fixed tolerance that is independent of the finer comparison used by
                    // Find.
                    if (item1.Point.DistanceTo(item2.Point) <= Tolerance)
                    {
                        tempList.Add(item2);
                    }
                }

                if (tempList.Any())
                {
                    tempList.Insert(0, item1);
                    result.Add(tempList);
                }
            }

            foreach (var list in result)
            {
                var mainItem = list[0];
                for (var j = 1; j < list.Count; j++)
                {
                    var item = list[j];
                    mainItem.Assignments.UnionWith(item.Assignments);
                    model.Nodes.Remove(item);
                }
            }

            // Ids are reassigned for all nodes, not only the merged ones, so any id held outside
            // the model before this call may point to a different node afterwards.
            var nextId = 1;
            foreach (var item in model.Nodes)
            {
                item.Id = nextId++;
            }
        }

        #region Helper methods

        /// <summary>
        /// The method is run in two modes. When assign is false it only reports whether any
        /// temporary column, pile or slab assignment differs from the model. When assign is true it
        /// also adds the missing definitions, sets the assignments and clears the temporary store.
        /// Both modes must walk the same items so that their answers agree.
        /// </summary>
        private static bool Ensure(IProjectContext project, IList<NodeModel> nodes, bool assign)
        {
            var model = project.Model;

            #region Resolve all assignments

            // Labels are tracked in local sets so that a new definition shared by several nodes is
            // counted, and added, only once, even in the dry run where the model's own lists are
            // left unchanged.
            var pileDefinitions = new HashSet<string>(model.PileDefinitions.Select(item => item.Label));
            var columnDefinitions =
                new HashSet<string>(model.ColumnDefinitions.Select(item => item.Label));
            var anyChanges = false;

            foreach (var node in nodes)
            {
                // Columns.
                var newColumn = project.TemporaryAssignments.GetColumn(node);
                if (newColumn != null && !columnDefinitions.Contains(newColumn.Label))
                {
                    anyChanges = true;
                    columnDefinitions.Add(newColumn.Label);
                    if (assign)
                    {
                        model.ColumnDefinitions.Add(newColumn);
                    }
                }

                // The assignment is compared by label, not by reference. A definition with the
                // same label as the current one is therefore treated as no change.
                if (newColumn != null && newColumn.Label != node.Assignments.ColumnLabel)
                {
                    if (assign)
                    {
                        node.Assignments.ColumnDefinition = newColumn;
                    }

                    anyChanges = true;
                }

                // Piles.
                var newPile = project.TemporaryAssignments.GetPile(node);
                if (newPile != null && !pileDefinitions.Contains(newPile.Label))
                {
                    anyChanges = true;
                    pileDefinitions.Add(newPile.Label);
                    if (assign)
                    {
                        model.PileDefinitions.Add(newPile);
                    }
                }

                if (newPile != null && newPile.Label != node.Assignments.PileLabel)
                {
                    if (assign)
                    {
                        node.Assignments.PileDefinition = newPile;
                    }

                    anyChanges = true;
                }
            }

            var slabDefinition = new HashSet<string>(model.SlabDefinitions.Select(item => item.Label));
            // Slabs are always taken from the whole model, whatever node subset was passed in.
            foreach (var slab in project.Model.Shapes)
            {
                var newSlab = project.TemporaryAssignments.GetSlab(slab);
                if (newSlab != null && !slabDefinition.Contains(newSlab.Label))
                {
                    anyChanges = true;
                    slabDefinition.Add(newSlab.Label);
                    if (assign)
                    {
                        model.SlabDefinitions.Add(newSlab);
                    }
                }

                if (newSlab != null && slab.Assignments.SlabLabel != newSlab.Label)
                {
                    anyChanges = true;
                    if (assign)
                    {
                        slab.Assignments.SlabDefinition = newSlab;
                    }
                }
            }

            if (assign)
            {
                project.TemporaryAssignments.Clear();
            }

            #endregion

            return anyChanges;
        }

        /// <summary>
        /// Check if node has other assignments than pile.
        /// </summary>
        /// <param name="node"> Node to check for assignments. </param>
        /// <returns> <c>True</c> if node has any assignments that are not pile, <c>false</c> otherwise. </returns>
        private static bool HasOtherAssignmentsThanPile(NodeModel node)
        {
            return node.Assignments.ConcentratedLoads?.Count > 0 ||
                   !string.IsNullOrWhiteSpace(node.Assignments.NodalSpringLabel) ||
                   !string.IsNullOrWhiteSpace(node.Assignments.ColumnLabel) ||
                   node.Assignments.Restraints.Count > 0 ||
                   node.Assignments.SlavedNodes.Count > 0;
        }

        /// <summary>
        /// Check if node has other assignments than column.
        /// </summary>
        /// <param name="node"> Node to check for assignments. </param>
        /// <returns> <c>True</c> if node has any assignments that are not column, <c>false</c> otherwise. </returns>
        private static bool HasOtherAssignmentsThanColumn(NodeModel node)
        {
            return node.Assignments.ConcentratedLoads?.Count > 0 ||
                   !string.IsNullOrWhiteSpace(node.Assignments.NodalSpringLabel) ||
                   !string.IsNullOrWhiteSpace(node.Assignments.PileLabel) ||
                   node.Assignments.Restraints.Count > 0 ||
                   node.Assignments.SlavedNodes.Count > 0;
        }

        #endregion

        public static int MaxAvailablePrecision = 5;
    }
}
