/*
 * Declares the editable model as four observable collections, for shapes, nodes, linear objects
 * and grid line definitions, with add, remove, clear and lookup members, plus queries that turn
 * the model into snapping data. The Prepare methods return lists of SnappingPointData and
 * SnappingSegmentData, the types that ISnappingProvider's update methods accept.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// The framework's model: shapes, nodes, linear objects and grid lines, and their snapping points.
    /// </summary>
    public interface IMainModel : ISuspendNotifications
    {
        BoundingBoxData WorkspaceBoundingBoxData { get; }

        event EventHandler ShapesChanged;

        /// <summary>
        /// An event can only be raised inside the type that declares it, so this method is how
        /// other code raises ShapesChanged.
        /// </summary>
        void RaiseShapesChanged();

        IObservableCollection<ShapeDataModel> Shapes { get; }

        IObservableCollection<NodeModel> Nodes { get; }

        IObservableCollection<LinearObject> LinearObjects { get; }

        IObservableCollection<GridLineDefinitionModel> GridLines { get; }

        void Clear();

        void ClearShapes();

        void ClearLinearObjects();

        void ClearGridLineDefinitions();

        void ClearNodes();

        void AddNode(NodeModel node);

        void AddNodes(IEnumerable<NodeModel> newNodes);

        void RemoveNode(NodeModel nodeModel);

        void RemoveNodes(IEnumerable<NodeModel> nodesToRemove);

        /// <summary>
        /// Nodes and linear objects are looked up by position here, while removal takes the
        /// instance itself.
        /// </summary>
        bool ContainsNode(Point point);

        void AddGridLineDefinition(GridLineDefinitionModel gridLineDefinition);

        /// <summary>
        /// Only grid line definitions are placed by index: they can be inserted at an index and
        /// moved to one.
        /// </summary>
        void InsertGridLineDefinition(GridLineDefinitionModel gridLineDefinition, int index);

        void AddGridLineDefinitions(IEnumerable<GridLineDefinitionModel> gridLineDefinitions);

        void RemoveGridLineDefinition(GridLineDefinitionModel gridLineDefinition);

        bool ContainsGridLineDefinition(GridLineDefinitionModel gridLineDefinition);

        GridLineDefinitionModel GetGridLineDefinition(SegmentData segment);

        void MoveGridLineDefinition(GridLineDefinitionModel gridLineDefinition, int index);

        /// <summary>
        /// Note the order: the replacement comes first and the definition being replaced comes
        /// second.
        /// </summary>
        void ReplaceGridLineDefinition(GridLineDefinitionModel newGridLineDefinition, GridLineDefinitionModel oldGridLineDefinition);

        void AddLinearObject(LinearObject linearObject);

        void RemoveLinearObject(LinearObject linearObject);

        void AddLinearObjects(IEnumerable<LinearObject> linearObjects);

        bool ContainsLinearObject(Point point1, Point point2);

        void AddShape(ShapeDataModel newShape);

        void AddShapes(IEnumerable<ShapeDataModel> newShapes);

        void RemoveShape(ShapeDataModel existingShape);

        /// <summary>
        /// Returns a count rather than a bool, so callers can tell a point on one shape from a
        /// point shared by several.
        /// </summary>
        int GetNumberOfShapesWithPoint(Point logicalPoint);

        IList<SegmentData> GetSegmentsWithCollinearPoint(Point point);

        BoundingBoxData CalculateModelBounds();

        IList<SnappingPointData> PrepareAllModelSnapPoints();

        IList<SnappingSegmentData> PrepareAllModelEdges();

        IList<SnappingPointData> PrepareAllAdditionalKeyPoints();

        IList<SnappingPointData> PrepareReinforcementBarSnapPoints();
    }
}
