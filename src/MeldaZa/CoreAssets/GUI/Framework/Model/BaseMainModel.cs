/*
 * Holds the editable drawing model as four observable collections: shapes, grid line definitions,
 * nodes and linear objects, plus a dictionary that indexes grid line definitions by their line
 * segment. The constructor registers each collection with the undo base class through
 * ObserveCollection while undo is switched off. Add and remove methods check arguments, and the
 * remove methods unsubscribe an item's events before dropping it. Bulk variants run the
 * single-item method for each element inside one update scope on the target collection. Query
 * methods combine the collections to produce snap points, snap edges, model bounds and the
 * segments passing through a point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Model
{
    /// <summary>
    /// Abstract base for main models; derived types supply the workspace bounding box and may
    /// override the clear, snap-point and notification methods.
    /// </summary>
    public abstract class BaseMainModel : MementoUndoableBase, ISuspendNotifications, IMainModel
    {

        #region Members

        /// <summary>
        /// Every change to this collection, including a Clear, raises ShapesChanged through
        /// Shapes_CollectionChanged.
        /// </summary>
        private readonly CustomObservableCollection<ShapeDataModel> shapes;
        private readonly CustomObservableCollection<GridLineDefinitionModel> gridLines;
        /// <summary>
        /// Kept in step with gridLines by the add, insert, remove, replace and clear methods, so a
        /// segment can be turned back into its definition without scanning the list.
        /// </summary>
        private readonly Dictionary<SegmentData, GridLineDefinitionModel> gridLineDefinitionsDictionary;
        public abstract BoundingBoxData WorkspaceBoundingBoxData { get; }
        private readonly CustomObservableCollection<NodeModel> nodes;
        private readonly CustomObservableCollection<LinearObject> linearObjets;

        #endregion

        #region Constructor

        protected BaseMainModel(IUndoManager undoManager) : base(undoManager)
        {
            // Undo stays off while the collections are created and observed, and is turned back on
            // at the end of the constructor.
            UndoEnabled = false;

            shapes = new CustomObservableCollection<ShapeDataModel>();
            shapes.CollectionChanged += Shapes_CollectionChanged;
            ObserveCollection(shapes);

            gridLines = new CustomObservableCollection<GridLineDefinitionModel>();
            ObserveCollection(gridLines);

            gridLineDefinitionsDictionary = new Dictionary<SegmentData, GridLineDefinitionModel>();

            nodes = new CustomObservableCollection<NodeModel>();
            ObserveCollection(nodes);

            linearObjets = new CustomObservableCollection<LinearObject>();
            ObserveCollection(linearObjets);

            UndoEnabled = true;
        }

        /// <summary>
        /// The event arguments are ignored, so an add, a remove or a reset each produce the same
        /// parameterless ShapesChanged.
        /// </summary>
        private void Shapes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseShapesChanged();
        }

        #endregion

        #region Events & Invokers

        /// <summary>
        /// Occurs when changing shapes collection.
        /// </summary>
        public event EventHandler ShapesChanged;

        /// <summary>
        /// Raises the shapes changed event.
        /// </summary>
        public void RaiseShapesChanged()
        {
            OnShapesChanged();
        }

        /// <summary>
        /// Called when changing shapes collection.
        /// </summary>
        protected virtual void OnShapesChanged()
        {
            // The null-conditional call means raising the event with no subscribers does nothing.
            ShapesChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Properties

        public IObservableCollection<ShapeDataModel> Shapes => shapes;

        public IObservableCollection<NodeModel> Nodes => nodes;

        public IObservableCollection<LinearObject> LinearObjects => linearObjets;

        public IObservableCollection<GridLineDefinitionModel> GridLines => gridLines;

        #endregion

        #region Methods

        /// <summary>
        /// Clears entities.
        /// </summary>
        public virtual void Clear()
        {
            // Derived models can override each virtual step, but ClearNodes is not virtual, so the
            // node step always runs this implementation.
            ClearShapes();
            ClearGridLineDefinitions();
            ClearLinearObjects();
            ClearNodes();
        }

        /// <summary>
        /// Clears the shapes.
        /// </summary>
        public virtual void ClearShapes()
        {
            // Each shape's events are unsubscribed before the collection drops it, the same as
            // RemoveShape does for a single shape.
            shapes.ForEach(item => item.UnsubscribeAllEvents());
            shapes.Clear();
        }

        /// <summary>
        /// Clears the linear objects.
        /// </summary>
        public virtual void ClearLinearObjects()
        {
            linearObjets.ForEach(item => item.UnsubscribeAllEvents());
            linearObjets.Clear();
        }

        /// <summary>
        /// Clears the grid line definitions.
        /// </summary>
        public virtual void ClearGridLineDefinitions()
        {
            gridLines.ForEach(item => item.UnsubscribeAllEvents());
            gridLines.Clear();
            // The segment index is emptied too, so GetGridLineDefinition cannot return a
            // definition that is no longer in the collection.
            gridLineDefinitionsDictionary.Clear();
        }


        /// <summary>
        /// Clears the nodes.
        /// </summary>
        public void ClearNodes()
        {
            nodes.ForEach(item => item.UnsubscribeAllEvents());
            nodes.Clear();
        }

        /// <summary>
        /// Adds the node to the internal collection.
        /// </summary>
        public void AddNode(NodeModel node)
        {
            ValidationHelper.IsNotNull(node, nameof(node), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{342A0ACD-1051-4C07-B779-F2A2682E7F79}");

            nodes.Add(node);
        }

        /// <summary>
        /// Adds the nodes to the internal collection.
        /// </summary>
        public void AddNodes(IEnumerable<NodeModel> newNodes)
        {
            ValidationHelper.IsNotNull(newNodes, nameof(newNodes), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{C536AE33-B73D-41FF-A9F1-834625A65B65}");

            // Each node still goes through AddNode and its null check, but all of them are added
            // inside one update scope on the nodes collection.
            PerformBulkOperation(nodes, AddNode, newNodes);
        }
        /// <summary>
        /// Removes the node from the internal collection. 
        /// </summary>
        public void RemoveNode(NodeModel nodeModel)
        {
            ValidationHelper.IsNotNull(nodeModel, "node", CoreAssets.Infrastructure.Exceptions.Component.GUI, "{E09F6A66-1EE9-42A8-B5C2-4F99C41BE670}");
            nodeModel.UnsubscribeAllEvents();
            nodes.Remove(nodeModel);
        }

        /// <summary>
        /// Removes the nodes.
        /// </summary>
        public void RemoveNodes(IEnumerable<NodeModel> nodesToRemove)
        {
            ValidationHelper.IsNotNull(nodesToRemove, nameof(nodesToRemove), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{247FCBB5-5330-4061-ABFA-55C816F26A17}");

            // Each node is passed to RemoveNode, so its events are unsubscribed before it is taken
            // out of the collection.
            PerformBulkOperation(nodes, RemoveNode, nodesToRemove);
        }

        /// <summary>
        /// Checks whether the nodes collection contains a node at the specified location.
        /// </summary>
        public bool ContainsNode(Point point)
        {
            // This is a linear scan that matches locations with AreEqual, not by reference.
            return nodes.Any(node => node.Location.AreEqual(point));
        }

        /// <summary>
        /// Adds the grid line definition.
        /// </summary>
        public void AddGridLineDefinition(GridLineDefinitionModel gridLineDefinition)
        {
            ValidationHelper.IsNotNull(gridLineDefinition, nameof(gridLineDefinition), CoreAssets.Infrastructure.Exceptions.Component.GUIFramework, "{4382560B-BC02-4755-AA00-C9E31B3F849E}");

            gridLines.Add(gridLineDefinition);
            // The definition's segment becomes the dictionary key, and Dictionary.Add throws if an
            // equal segment is already a key.
            gridLineDefinitionsDictionary.Add(gridLineDefinition.GridLineData.LineSegment, gridLineDefinition);
        }

        /// <summary>
        /// Inserts the grid line definition at the specifed position.
        /// </summary>
        public void InsertGridLineDefinition(GridLineDefinitionModel gridLineDefinition, int index)
        {
            ValidationHelper.IsNotNull(gridLineDefinition, nameof(gridLineDefinition), CoreAssets.Infrastructure.Exceptions.Component.GUIFramework, "{254B2F42-296C-4F12-B9F3-CDFAE7FC57BB}");

            // The index follows the collection's Insert rules (0 to Count), and the dictionary
            // entry is added just as in AddGridLineDefinition.
            gridLines.Insert(index, gridLineDefinition);
            gridLineDefinitionsDictionary.Add(gridLineDefinition.GridLineData.LineSegment, gridLineDefinition);
        }

        /// <summary>
        /// Adds the grid line definitions.
        /// </summary>
        public void AddGridLineDefinitions(IEnumerable<GridLineDefinitionModel> gridLineDefinitions)
        {
            ValidationHelper.IsNotNull(gridLineDefinitions, "gridLines", CoreAssets.Infrastructure.Exceptions.Component.GUI, "{CD19299D-4EDB-476B-8201-1C0FD84DEC79}");

            PerformBulkOperation(gridLines, AddGridLineDefinition, gridLineDefinitions);
        }

        /// <summary>
        /// Removes the grid line definition.
        /// </summary>
        public void RemoveGridLineDefinition(GridLineDefinitionModel gridLineDefinition)
        {
            ValidationHelper.IsNotNull(gridLineDefinition, nameof(gridLineDefinition), CoreAssets.Infrastructure.Exceptions.Component.GUIFramework, "{990F50F2-AA26-4115-BE99-5F190D6039E7}");

            gridLineDefinition.UnsubscribeAllEvents();
            gridLines.Remove(gridLineDefinition);
            // The entry is found by the definition's current LineSegment value.
            gridLineDefinitionsDictionary.Remove(gridLineDefinition.GridLineData.LineSegment);
        }

        /// <summary>
        /// Checks whether the grid lines collection contains a grid line definition with a geometry equal to the geometry of specified grid line definition.
        /// </summary>
        public bool ContainsGridLineDefinition(GridLineDefinitionModel gridLineDefinition)
        {
            ValidationHelper.IsNotNull(gridLineDefinition, nameof(gridLineDefinition), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{4195D8A1-974E-496B-B43B-02782A033A43}");

            // The same instance is left out so that a definition already in the list does not
            // match itself. For example, if A is in the list and A.IsEqual(B) is true, then
            // checking B returns true, but checking A alone returns false.
            return gridLines.Any(item => item != gridLineDefinition && gridLineDefinition.IsEqual(item));
        }

        public GridLineDefinitionModel GetGridLineDefinition(SegmentData segment)
        {
            ValidationHelper.IsNotNull(segment, nameof(segment), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{D5D62F23-AF24-45CB-93DC-CF35E3477765}");

            // The dictionary is tried first as a fast exact-key lookup. If that finds nothing, the
            // list is scanned with SegmentMatcher.AreSegmentsEquivalent. The result is null when
            // neither finds a match.
            return gridLineDefinitionsDictionary.GetValueOrDefault(segment) ?? GridLines.FirstOrDefault(item => SegmentMatcher.AreSegmentsEquivalent(item.GridLineData.LineSegment, segment));
        }

        /// <summary>
        /// Moves the grid line definition to the new position.
        /// </summary>
        public void MoveGridLineDefinition(GridLineDefinitionModel gridLineDefinition, int index)
        {
            ValidationHelper.IsNotNull(gridLineDefinition, nameof(gridLineDefinition), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{36C8F86A-2851-412B-AADA-1B3401D95057}");

            // The dictionary needs no change here because moving a definition does not change its
            // segment key.
            gridLines.MoveItem(index, gridLineDefinition);
        }

        /// <summary>
        /// Replaces the specified old grid line definition with new grid line definition.
        /// </summary>
        public void ReplaceGridLineDefinition(GridLineDefinitionModel newGridLineDefinition, GridLineDefinitionModel oldGridLineDefinition)
        {
            ValidationHelper.IsNotNull(newGridLineDefinition, nameof(newGridLineDefinition), CoreAssets.Infrastructure.Exceptions.Component.GUIFramework, "{D45F42B6-D306-45CB-8EE2-65837E7A7D6C}");
            ValidationHelper.IsNotNull(oldGridLineDefinition, nameof(oldGridLineDefinition), CoreAssets.Infrastructure.Exceptions.Component.GUIFramework, "{999D0EEF-46BF-4C54-8E84-CE9140787596}");

            oldGridLineDefinition.UnsubscribeAllEvents();
            // The old definition must be in the collection; the new one takes over its position.
            int index = gridLines.IndexOf(oldGridLineDefinition);
            gridLines[index] = newGridLineDefinition;

            // The old key is removed before the new one is added, so a replacement with an equal
            // segment does not collide with the entry it replaces.
            gridLineDefinitionsDictionary.Remove(oldGridLineDefinition.GridLineData.LineSegment);
            gridLineDefinitionsDictionary.Add(newGridLineDefinition.GridLineData.LineSegment, newGridLineDefinition);
        }

        /// <summary>
        /// Null arguments do nothing here, which is why callers run their own null check first.
        /// </summary>
        protected static void PerformBulkOperation<T>(CustomObservableCollection<T> collection, Action<T> action, IEnumerable<T> items)
        {
            if (collection != null && action != null && items != null)
            {
                // An ICollection is used as it is; any other sequence is copied once, so the Any
                // check and the loop do not enumerate a lazy source twice.
                var itemsToProcess = items as ICollection<T> ?? items.ToArray();
                // Empty input returns before an update scope is opened on the collection.
                if (!itemsToProcess.Any())
                    return;

                // The using block disposes the scope even if action throws partway through; items
                // handled before the failure stay applied.
                using (new ObservableCollectionUpdateScope(collection))
                    foreach (var item in itemsToProcess)
                        action(item);
            }
        }

        /// <summary>
        /// Adds the linear object to the internal collection.
        /// </summary>
        public void AddLinearObject(LinearObject linearObject)
        {
            ValidationHelper.IsNotNull(linearObject, nameof(linearObject), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{874FD03C-77CE-415B-942F-0AE4C9E1BF3A}");

            // Unlike the grid lines, linear objects have no index to keep updated, so adding one
            // only touches the collection.
            linearObjets.Add(linearObject);
        }

        /// <summary>
        /// Removes the linear object from the internal collection.
        /// </summary>
        public void RemoveLinearObject(LinearObject linearObject)
        {
            ValidationHelper.IsNotNull(linearObject, nameof(linearObject), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{467D9AC6-D20F-4B74-9F71-E4325051747C}");

            linearObject.UnsubscribeAllEvents();
            // Events are unsubscribed before removal, as for the other entity types.
            linearObjets.Remove(linearObject);
        }

        /// <summary>
        /// Adds the linear objects to the internal collection.
        /// </summary>
        public void AddLinearObjects(IEnumerable<LinearObject> linearObjects)
        {
            ValidationHelper.IsNotNull(linearObjects, nameof(linearObjects), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{3A9CFCAA-FA08-4514-8C2A-92AB1DF82598}");

            // Each element goes through AddLinearObject and its null check, inside one update
            // scope on the linear objects collection.
            PerformBulkOperation(linearObjets, AddLinearObject, linearObjects);
        }

        /// <summary>
        /// Checks whether the linear objects collection contains a linear object between the specified points in either direction.
        /// </summary>
        public bool ContainsLinearObject(Point point1, Point point2)
        {
            // Direction is ignored: an object running from (0,0) to (5,0) matches both (0,0),(5,0)
            // and (5,0),(0,0).
            return linearObjets.Any(item => ((item.StartPoint.AreEqual(point1) && item.EndPoint.AreEqual(point2)) || (item.StartPoint.AreEqual(point2) && item.EndPoint.AreEqual(point1))));
        }

        #region Shapes

        /// <summary>
        /// Adds the new shape to the shapes collection.
        /// </summary>
        public void AddShape(ShapeDataModel newShape)
        {
            ValidationHelper.IsNotNull(newShape, nameof(newShape), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{B37BF800-F667-45BB-8DB0-41A04DC25185}");

            // Adding to shapes raises ShapesChanged through the collection handler.
            shapes.Add(newShape);
        }

        /// <summary>
        /// Adds shapes the shapes collection.
        /// </summary>
        public void AddShapes(IEnumerable<ShapeDataModel> newShapes)
        {
            ValidationHelper.IsNotNull(newShapes, nameof(newShapes), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{461C140B-EEAF-4ED4-841E-4AD2E86B19CE}");

            PerformBulkOperation(shapes, AddShape, newShapes);
        }

        /// <summary>
        /// Removes the specifed shape from the shapes collections.
        /// </summary>
        public void RemoveShape(ShapeDataModel existingShape)
        {
            ValidationHelper.IsNotNull(existingShape, nameof(existingShape), CoreAssets.Infrastructure.Exceptions.Component.GUI, "{931CAC6A-AD06-4B83-A8AC-BC574B3A606F}");

            existingShape.UnsubscribeAllEvents();
            // Removing from shapes raises ShapesChanged through the collection handler.
            shapes.Remove(existingShape);
        }

        public int GetNumberOfShapesWithPoint(Point logicalPoint)
        {
            // This counts shapes, not points: a shape whose two polygons both contain the point
            // adds 1, not 2.
            return Shapes.Count(item => item.Polygons.Any(polygon => polygon.Points2D.Any(polygonPoint => polygonPoint.AreEqual(logicalPoint))));
        }


        #endregion Shapes

        public IList<SegmentData> GetSegmentsWithCollinearPoint(Point point)
        {
            // Shape polygon segments and linear object segments that the point lies on are merged,
            // and Union drops duplicates by SegmentData equality.
            return shapes.SelectMany(shape => shape.Polygons.SelectMany(polygon => polygon.Segments.Where(segment => SegmentGeometry.DoesLieOnSegment(segment, point)))).Union(
                LinearObjects.Where(item => SegmentGeometry.DoesLieOnSegment(item.Segment, point)).Select(item => item.Segment)).ToList();
        }

        public virtual BoundingBoxData CalculateModelBounds()
        {
            var allSnapPoints = PrepareAllModelSnapPoints();

            // An empty model returns null instead of a bounding box built from no points.
            if (allSnapPoints.Count < 1)
                return null;

            // The box is built only from the snap point coordinates, so its extent depends on what
            // PrepareAllModelSnapPoints (or an override) returns.
            return new BoundingBoxData(allSnapPoints.Select(item => item.Point).ToList());
        }

        public virtual IList<SnappingPointData> PrepareAllModelSnapPoints()
        {
            // Shape key points, the locations of nodes whose type is Free, and both ends of every
            // linear object are merged. Union removes duplicates by SnappingPointData equality, so
            // equal entries appear only once.
            var listOfPoints = shapes.SelectMany(shape => shape.GetKeyPointsFromGeometry()).Select(item => new SnappingPointData(item, SnapDataOrigin.ShapePoint)).Union(
                 Nodes.Where(item => item.NodeType == NodeType.Free).Select(item => new SnappingPointData(item.Location, SnapDataOrigin.Node))).Union(
                linearObjets.SelectMany(item => new[] { new SnappingPointData(item.StartPoint, SnapDataOrigin.LinearElementPoint), new SnappingPointData(item.EndPoint, SnapDataOrigin.LinearElementPoint) }));

            return listOfPoints.ToList();
        }

        public virtual IList<SnappingSegmentData> PrepareAllModelEdges()
        {
            // The capacity of 100 only sizes the list at the start; the list grows as needed.
            List<SnappingSegmentData> edges = new List<SnappingSegmentData>(100);

            foreach (var item in linearObjets)
            {
                // SourceObject points each edge back to the linear object it came from.
                edges.Add(new SnappingSegmentData(item.Segment, SnapDataOrigin.LinearElementPoint)
                {
                    SourceObject = item,
                });
            }

            // Only shapes that are ShapeData instances are handed to SnappingSegmentLoader, and
            // their segments are added after the linear object edges.
            SnappingSegmentLoader.AddShapeSegments(edges, shapes.OfType<ShapeData>().ToList());
            return edges;
        }

        public virtual IList<SnappingPointData> PrepareAllAdditionalKeyPoints()
        {
            // The base model has no extra key points and returns a new empty list on each call for
            // overrides to replace.
            return new List<SnappingPointData>();
        }

        /// <summary>
        /// Snap points which are used for snapping drawing reinforcement bars.
        /// </summary>
        public virtual IList<SnappingPointData> PrepareReinforcementBarSnapPoints()
        {
            // Empty by default, so reinforcement bar drawing has nothing to snap to unless a
            // derived model overrides this.
            return new List<SnappingPointData>();
        }

        #endregion

        #region ISuspendNotifications

        public virtual void SuspendNotifications()
        {
            // Notifications are suspended on all four collections, and ResumeNotifications resumes
            // them in the same order.
            gridLines.SuspendNotifications();
            shapes.SuspendNotifications();
            nodes.SuspendNotifications();
            linearObjets.SuspendNotifications();
        }

        public virtual void ResumeNotifications()
        {
            // Each collection is resumed separately, so calls should be paired with
            // SuspendNotifications.
            gridLines.ResumeNotifications();
            shapes.ResumeNotifications();
            nodes.ResumeNotifications();
            linearObjets.ResumeNotifications();
        }

        #endregion

    }
}
