using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure {
	public interface IToolOperationsHelper {
		/// <summary>
		/// Checks if the given <paramref name="point3D"/> is into the workspace.
		/// </summary>
		bool IsLogicalPointInWorkspace( Point3D? point3D );

		/// <summary>
		/// Checks if the visual representation of the given <paramref name="point3D"/> is into the workspace.
		/// </summary>
		bool IsVisualPointInWorkspace( Point3D? point3D );

		/// <summary>
		/// Returns a point that is 3 mm into bounds of the current workspace.
		/// Applies the operation in direction defined by visual representation.
		/// </summary>
		Point3D? NarrowVisualPointToWorkspace( Point3D referencePoint, Point3D newPoint );

		/// <summary>
		/// Returns a point that is 3 mm into bounds of the current workspace.
		/// Applies the operation considering the constraints set.
		/// </summary>
		Point3D? NarrowVisualPointToWorkspaceConstrained( Point3D referencePoint, Point3D newPoint );

		/// <summary>
		/// Returns a point that is 3 mm into bounds of the current workspace considering the constraimt set.
		/// NOTE: does not take direction constraint into consideration and does not accept <paramref name="referencePoint"/> parameter.
		/// </summary>
		Point3D? NarrowVisualPointToWorkspaceConstrained( Point3D newPoint );

		bool RefineModel();

		IList<ShapeDataModel> HandleOperationFinished( ShapeDataModel shape );

		bool PerformUnion( IEnumerable<Point3D> points3D, PolygonType polygonType );

		bool PerformCut( IEnumerable<ShapesIntersectionResult> intersections, IEnumerable<PolygonData> polygons );

		/// <summary>
		/// leaveCuttingPolygon matches IToolsConfiguration.LeaveCuttingPolygon: whether the cutting
		/// polygon stays after the cut.
		/// </summary>
		bool PerformCut( IEnumerable<Point3D> points3D, bool leaveCuttingPolygon, PolygonType polygonType );

		/// <summary>
		/// Unlike the bool overloads, this one returns the resulting shape.
		/// </summary>
		ShapeDataModel PerformCut( ShapeDataModel existingShape, IEnumerable<Point3D> points3D, PolygonType polygonType );

		void RemoveCustomNodes( IList<NodeModel> nodes );

		/// <summary>
		/// confirmRemovalOfShapes pairs with
		/// IToolsConfiguration.RequireUserConfirmationForRemovalOfShapesWhenRemovingNodes, for when
		/// removing nodes deletes a shape.
		/// </summary>
		void RemoveNodesFromShapes( IList<NodeModel> nodes, IEnumerable<ShapeDataModel> shapes, bool performUnionForModifiedContours, OperationSourceInfo callerInfo, bool confirmRemovalOfShapes );

		void RemoveNodesFromLinearObjects( IList<NodeModel> nodes, IEnumerable<LinearObject> linearObjects );

		/// <summary>
		/// Covers shapes and linear objects in one call; the flags mirror the narrower overloads
		/// above.
		/// </summary>
		void RemoveNodes( IList<NodeModel> nodes, IEnumerable<ShapeDataModel> shapes, IEnumerable<LinearObject> linearObjects,
			bool performUnionForModifiedContours, bool removeCustomNodes, bool confirmRemovalOfShapes, OperationSourceInfo callerInfo );

		ShapeDataModel SimplifyShape( ShapeDataModel shape, OperationSourceInfo callerInfo );

		void RemoveShapes( IEnumerable<ShapeDataModel> shapes );

		IList<NodeModel> FindNodes( ShapeDataModel shape, bool onlyIfLastShape );

		/// <summary>
		/// modifiedPolygonIndex identifies which polygon of the shape changed; simplifyFirst runs
		/// simplification before the union.
		/// </summary>
		void PerformUnion( ShapeDataModel shape, int modifiedPolygonIndex, bool simplifyFirst, OperationSourceInfo callerInfo );

		void PerformCut( ShapeDataModel shape, OperationSourceInfo callerInfo );

		bool PerformUnion( IList<PolygonData> polygonsData, bool polygonsMayIntersect );

		/// <summary>
		/// Polygons in the set are already known not to intersect, so the union need not test them.
		/// </summary>
		bool PerformUnion( PolygonData newPolygon, HashSet<PolygonData> knownNonIntersectingPolygons );

		IEnumerable<PolygonData> PerformUnion( IList<PolygonData> polygons, bool strictlySimple, bool preserveCollinear );
	}
}
