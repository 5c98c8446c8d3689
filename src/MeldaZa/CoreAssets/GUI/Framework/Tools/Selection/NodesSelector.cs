/*
 * Selector for nodes, where a node is either a node stored in the main model or a point from shape
 * polygon vertices and linear object end points. Hit tests collect 2D points, by rectangle
 * containment or by snapping a click. Those points are then wrapped as NodeModel together with the
 * undo manager. Select and deselect requests are forwarded to the model editor view model.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyShape;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection
{
	/// <summary>
	///  Nodes selector.
	/// </summary>
	/// <seealso cref="MeldaZa.CoreAssets.GUI.Framework.Tools.Selection.EntitiesSelectorBase" />
	/// <seealso cref="MeldaZa.CoreAssets.GUI.Framework.Tools.Selection.INodesSelector" />
	public sealed class NodesSelector : EntitiesSelectorBase, INodesSelector
	{
		/// <summary>
		///  Initializes a new instance of the <see cref="NodesSelector"/> class.
		/// </summary>
		/// <param name="projectContext">The project context.</param>
		/// <param name="modelEditorViewModel">The model editor.</param>
		/// <param name="snappingProvider">The snapping provider.</param>
		/// <param name="undoManager">The undo manager.</param>
		/// <param name="entitiesSelectorSettings">The entities selector settings.</param>
		public NodesSelector(IProjectContext projectContext, IModelEditorViewModel modelEditorViewModel, ISnappingProvider snappingProvider, IUndoManager undoManager, IEntitiesSelectorSettings entitiesSelectorSettings)
			: base(projectContext, modelEditorViewModel, snappingProvider, entitiesSelectorSettings)
		{
			// Kept so that NodeModel.FromPoints can be given it in GetAllItems and PerformHitTest.
			UndoManager = undoManager;
		}

		/// <summary>
		///  Gets the undo manager.
		/// </summary>
		public IUndoManager UndoManager { get; private set; }

		#region Public Methods

		/// <inheritdoc />
		public override void Deselect(IEnumerable<object> items)
		{
			ModelEditorViewModel.DeselectNodes(items.Cast<NodeModel>());
		}

		/// <inheritdoc />
		public override void Deselect(object item)
		{
			ModelEditorViewModel.DeselectNode((NodeModel)item);
		}

		/// <inheritdoc />
		public override IReadOnlyList<object> GetAllItems()
		{
			// Stored nodes come first. Union then drops any point-made node that NodeModel's
			// equality treats as a duplicate, and the result is a read-only snapshot.
			return ProjectContext.MainModel.Nodes.Union(NodeModel.FromPoints(GetPolygonPoints(), UndoManager)).ToList().AsReadOnly();
		}

		/// <inheritdoc />
		public override bool IsSupported(object item)
		{
			return item != null && item is NodeModel;
		}

		/// <inheritdoc />
		public override IReadOnlyList<object> PerformHitTest(bool useSelectionRectangle, Point3D? startPoint, Point3D endPoint)
		{
			var listOfPoints = new List<Point>();
			PolygonData selectionRectangle = CreateSelectionRectangle(useSelectionRectangle, startPoint, endPoint);
			IList<Point> polygonsVertices = GetPolygonPoints();

			// A null rectangle means click mode, which the else branch handles.
			if (selectionRectangle != null)
			{
				// Rectangle mode tests each point against the rectangle's bounding box: stored
				// node locations first, then polygon and end points.
				listOfPoints.AddRange(GetCustomNodesPoints().Where(item => selectionRectangle.BoundingBoxData.IsInside(item)));
				listOfPoints.AddRange(polygonsVertices.Where(item => selectionRectangle.BoundingBoxData.IsInside(item)));
			}
			else
			{
				IList<Point> polygonNodesSnappingPoints = MyHitTestNodesInPointClickMode(endPoint, polygonsVertices);
				listOfPoints.AddRange(polygonNodesSnappingPoints.ToArray());
			}

			// Every collected point, whatever its source, is turned into a NodeModel here, so the
			// result holds NodeModels only.
			return NodeModel.FromPoints(listOfPoints, UndoManager).ToList().AsReadOnly();
		}

		/// <inheritdoc />
		public override void Select(IEnumerable<object> items)
		{
			ModelEditorViewModel.SelectNodes(items.Cast<NodeModel>());
		}

		/// <inheritdoc />
		public override void SelectItem(object item)
		{
			ModelEditorViewModel.SelectNode((NodeModel)item);
		}

		/// <summary>
		///  Gets the custom nodes as point3D.
		/// </summary>
		/// <returns>
		///  The points.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public IList<Point> GetCustomNodesPoints()
		{
			// Locations of the nodes stored in the main model, in model order.
			return this.ProjectContext.MainModel.Nodes.Select(item => item.Location).ToList();
		}

		/// <summary>
		/// Gets the polygon points.
		/// </summary>
		/// <returns>The distinct polygon vertices and linear object end points.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public IList<Point> GetPolygonPoints()
		{
			// Flattens the 2D points of every polygon of every shape, adds each linear object's
			// start and end points, then removes duplicates. For example, a shape corner that is
			// also a line's start point appears once.
			return this.ProjectContext.MainModel.Shapes.SelectMany(item => item.Polygons.SelectMany(polygon => polygon.Points2D)).Union(this.ProjectContext.MainModel.LinearObjects.SelectMany(item => new[] { item.StartPoint, item.EndPoint })).Distinct().ToList();
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Snaps the click within the provider's maximum distance and returns stored node locations
		/// equal to the snapped point. Polygon and end points are searched only when no stored node
		/// matches. When nothing snaps, the list is empty.
		/// </summary>
		private IList<Point> MyHitTestNodesInPointClickMode(Point3D endPoint, IList<Point> polygonsVertices)
		{
			var polygonsSnappingPoints = this.SnappingProvider.GetPointSnappingCoordinates(endPoint, SnappingProvider.MaxDistance);
			var polygonNodesSnappingPoints = new List<Point>();

			if (polygonsSnappingPoints != null)
			{
				// All comparisons below use this 2D form of the snapped point.
				var logicalSearchPoint = PointsConverter.ToPoint2D(polygonsSnappingPoints.Value);
				polygonNodesSnappingPoints.AddRange(this.ProjectContext.MainModel.Nodes.Where(item => PointsConverter.AreEqual(item.Location, logicalSearchPoint)).Select(item => item.Location));

				if (!polygonNodesSnappingPoints.Any())
				{
					polygonNodesSnappingPoints.AddRange(polygonsVertices.Where(item => PointsConverter.AreEqual(item, logicalSearchPoint)));
				}
			}

			return polygonNodesSnappingPoints;
		}
		#endregion
	}
}
