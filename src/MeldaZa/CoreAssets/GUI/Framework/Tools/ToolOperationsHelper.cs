using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using SPException = MeldaZa.CoreAssets.Infrastructure.Exceptions.Component;
using SPLocalizer = MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
	/// <summary>
	/// Tool operations helper.
	/// </summary>
	public sealed class ToolOperationsHelper : IToolOperationsHelper
	{
		#region constants

		/// <summary>
		/// Constant used when removing Nodes so that Polygons are snapped to a Node if within this distance.
		/// </summary>
		private const double CnstMaxDistanceToLine             = 0.001; // Meters

		/// <summary>
		/// Constant used when removing Nodes so that the last Polygon PointData2D is not close to a Node.
		/// </summary>
		private const double CnstMinDistanceFromExistingPoint = 0.000001; // Meters

		#endregion //constants

		#region fields

		private readonly INotificationService                      notificationService;
		private readonly IPostOperationsAssignmentsHandler         postOperationsAssignmentsHandler;
		private readonly IMainModelValidator                       modelValidator;

		#endregion //fields

		#region properties

		/// <summary>
		/// Gets or sets the project context.
		/// </summary>
		/// <value>
		/// The project context.
		/// </value>
		protected IProjectContext ProjectContext { get; set; }

		/// <summary>
		/// A view model of model editor.
		/// </summary>
		protected IModelEditorViewModel ModelEditorViewModel { get; set; }

		/// <summary>
		/// Gets or sets the undo manager.
		/// </summary>
		/// <value>
		/// The undo manager.
		/// </value>
		protected IUndoManager UndoManager { get; set; }

		/// <summary>
		/// Factory for creating various <see cref="AssignmentCollectionDataModel"/> objects.
		/// </summary>
		protected IAssignmentsFactory AssignmentsFactory { get; private set; }

		#endregion //properties

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolOperationsHelper"/> class.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If any of input parameters is <c>null</c>.</exception>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public ToolOperationsHelper(IDependencyResolver dependencyResolver)
		{
			ValidationHelper.IsNotNull(dependencyResolver, "dependencyResolver", SPException.GUI, "{7906E617-CBC3-409F-9822-B04106309C67}");

			AssignmentsFactory =  dependencyResolver.Resolve<IAssignmentsFactory>();
			modelValidator     = dependencyResolver.Resolve<IMainModelValidator>();
			ProjectContext     = dependencyResolver.Resolve<IProjectContext>();
			ModelEditorViewModel = dependencyResolver.Resolve<IModelEditorViewModel>();
			UndoManager        = dependencyResolver.Resolve<IUndoManager>();

			notificationService = dependencyResolver.Resolve<INotificationService>();
			postOperationsAssignmentsHandler = dependencyResolver.Resolve<IPostOperationsAssignmentsHandler>();
		}

		#endregion //constructors
		
		#region methods

		/// <summary>
		/// Cuts the shapes of the specified intersections with the specified polygons
		/// and replaces the original shapes in the model with the results.
		/// </summary>
		/// <param name="intersections">The intersections that hold the shapes to be cut.</param>
		/// <param name="polygons">The cutting polygons.</param>
		/// <returns><see langword="true"/> if the operation was successful.</returns>
		public bool PerformCut(IEnumerable<ShapesIntersectionResult> intersections, IEnumerable<PolygonData> polygons)
		{
			// Null input yields false rather than an exception, unlike the overloads that validate
			// their arguments.
			if (intersections == null || polygons == null)
			{
				return false;
			}

			IMainModel model = ProjectContext.MainModel;
			// don't have reference to the project's model, can't perform operation.
			if (model == null)
			{
				return false;
			}

			// The bulk update scope batches the view updates of all following model changes; the
			// nested scopes opened by the called helpers run inside this one.
			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				var cutShapes = new Dictionary<ShapesIntersectionResult, ShapeDataModel>();
				// The cutting polygons are materialized once because they are reused for every
				// intersection below.
				IList<PolygonData> cuttingPolygons = polygons as IList<PolygonData> ?? polygons.ToList();

				// cut copies of the intersecting shapes first, so the model stays untouched if any cut fails
				foreach (ShapesIntersectionResult intersection in intersections)
				{
					// Each cut runs on a copy built from the intersecting shape, so a failing
					// subtraction returns false before any original shape is removed from the view
					// or the model.
					var cutShape = new ShapeDataModel(UndoManager, intersection.ShapeGeometryData, AssignmentsFactory);
					if (!BooleanOperationsHelper.Subtract(cutShape, cuttingPolygons))
					{
						return false;
					}

					cutShapes.Add(intersection, cutShape);
				}

				// Only shapes whose cut succeeded reach this point, because a single failure above
				// returns early.
				ModelEditorViewModel.RemoveFromView(cutShapes.Select(pair => (ShapeDataModel)pair.Key.ShapeGeometryData));

				foreach (KeyValuePair<ShapesIntersectionResult, ShapeDataModel> pair in cutShapes)
				{
					var originalShape = (ShapeDataModel)pair.Key.ShapeGeometryData;
					// As used here, the call transfers the cut geometry of the copy onto the
					// original shape, which keeps its identity and assignments for the steps
					// below.
					pair.Value.CopyGeometryFrom(originalShape);

					// A shape with no polygons left after the subtraction is only removed; a shape
					// with polygons left is split and its assignments are handed on.
					if (originalShape.Polygons.Any())
					{
						// The snapshot is taken after the removal, so the difference taken below
						// holds only the shapes that HandleOperationFinished adds.
						ProjectContext.MainModel.RemoveShape(originalShape);
						var shapesOriginal = ProjectContext.MainModel.Shapes.ToList();

						// The polygon type is reset before the split, because the cut result no
						// longer has the shape of its original type, such as a circle.
						MySetPolygonsShapeTypeToUndefined(originalShape);
						HandleOperationFinished(originalShape);

						// Except runs lazily over the model shapes; the handler call on the next
						// line is what evaluates it.
						var shapesAfterOperation = ProjectContext.MainModel.Shapes.Except(shapesOriginal);
						postOperationsAssignmentsHandler.HandleAssignmentsAfterCut(new GeometryOperationResult(originalShape, shapesAfterOperation));
					}
					else
					{
						// nothing is left of the shape
						model.RemoveShape(originalShape);
					}
				}
			}

			// True is returned even when some shapes were cut away completely.
			return true;
		}

		/// <summary>
		/// Adds a new shape to the model, splits it into separate shapes if needed and handles its assignments.
		/// </summary>
		/// <param name="shapeDataModel">The shape to add.</param>
		/// <returns><see langword="true"/> if the shape was added.</returns>
		/// <exception cref="System.ArgumentNullException">If <paramref name="shapeDataModel"/> is <c>null</c>.</exception>
		public bool AddNewShapeToModel(ShapeDataModel shapeDataModel)
		{
			// Unlike the cut overloads, a null shape throws instead of returning false.
			ValidationHelper.IsNotNull(shapeDataModel, "shapeDataModel", SPException.GUI, "{734F8E8A-A3FB-490D-9B14-FD496A51F501}");

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				IMainModel model = ProjectContext.MainModel;
				// don't have reference to the project's model, can't perform operation.
				if (model == null)
				{
					return false;
				}

				// The shapes are copied before adding, so the difference afterwards holds exactly
				// the shapes created by splitting the added shape into its root polygons.
				var shapesOriginal = new List<ShapeDataModel>(model.Shapes);

				model.AddShape(shapeDataModel);
				// The added shape is replaced in the model by one shape per root polygon.
				HandleOperationFinished(shapeDataModel);

				var shapesAfterOperation = model.Shapes.Except(shapesOriginal).ToList();
				postOperationsAssignmentsHandler.HandleSimpleShapeCreation(new GeometryOperationResult(shapesAfterOperation));

				return true;
			}
		}

		/// <summary>
		/// Logically cuts the existing shapes of the model with the specified polygon.
		/// If the specified polygon intersects any existing shape, 
		/// the existing shape will be split (replaced by several new shape(s)) by the cutting polygon.
		/// If the polygon doesn't intersect any existing shape, it is added to the model as a new shape.
		/// </summary>
		/// <param name="points3D">The allowed operation points, in a clockwise orientation and without a repeated closing point.</param>
		/// <param name="polygonType">Type of the polygon that is created from the points.</param>
		/// <param name="leaveCuttingPolygon">if set to <c>true</c> the cutting polygon will be left as a new shape.</param>
		/// <returns><see langword="true"/> if the operation actually had an effect.</returns>
		/// <remarks>Example of result: A donut with a hole in the center if cutting a polygon in the middle of a square with a smaller concentric square.</remarks>
		public bool PerformCut(IEnumerable<Point3D> points3D, bool leaveCuttingPolygon, PolygonType polygonType)
		{
			// The points are expected in clockwise order without a repeated closing point, as the
			// summary states.
			if (points3D == null)
			{
				return false;
			}

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				// Get the polygon that represents the cutting area
				PolygonData cuttingPolygon = new PolygonData(points3D as Point3D[] ?? points3D.ToArray(), polygonType);

				IMainModel model = ProjectContext.MainModel;
				// don't have reference to the project's model, can't perform operation.
				if (model == null)
				{
					return false;
				}

				// The cutting polygon is intersected with every shape of the model.
				IList<ShapesIntersectionResult> intersections = BooleanOperationsHelper.Intersection(cuttingPolygon, model.Shapes);
				// there is intersection between the polygons, need to perform cut
				if (intersections != null && intersections.Any())
				{
					// First Cut the cutting polygon with Polygons of existing shapes
					bool cut = PerformCut(intersections, new[] { cuttingPolygon });

					// Add cutting polygon as a new shape
					if (cut && leaveCuttingPolygon)
					{
						// Use the cutting polygon directly
						ShapeDataModel cuttingShape = new ShapeDataModel(UndoManager, cuttingPolygon, AssignmentsFactory);

						// The cutting polygon is added only after the cut succeeded; if the cut
						// fails the method returns false and adds nothing.
						cut = AddNewShapeToModel(cuttingShape);
					}

					return cut;
				}
				
				// there is no cut to perform, create a shape from cutting polygon
				ShapeDataModel shape = new ShapeDataModel(UndoManager, cuttingPolygon, AssignmentsFactory);
				// Without intersections the cutting polygon itself becomes a new shape, so the
				// method still changes the model.
				return AddNewShapeToModel(shape);
			}
		}

		/// <summary>
		/// Performs a logical cut of the existing shape with the specified polygon with the operation points.
		/// </summary>
		/// <param name="existingShape">The existing shape.</param>
		/// <param name="points3D">The operation points.</param>
		/// <param name="polygonType">Type of the polygon.</param>
		/// <returns>The polygon that results from cutting the shape, or <c>null</c> if the cut can't be performed.</returns>
		public ShapeDataModel PerformCut(ShapeDataModel existingShape, IEnumerable<Point3D> points3D, PolygonType polygonType)
		{
			// Null points yield null, which the caller cannot tell apart from a cut that was
			// refused.
			if (points3D == null)
			{
				return null;
			}

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				// Get the polygon that represents the cutting area
				PolygonData cuttingPolygon = new PolygonData(points3D as Point3D[] ?? points3D.ToArray(), polygonType);

				// Only the given shape is tested, so at most that single shape can be cut.
				IList<ShapesIntersectionResult> intersections = BooleanOperationsHelper.Intersection(cuttingPolygon, new[] { existingShape });
				// there is intersection between the polygons, need to perform cut
				if (intersections != null && intersections.Any())
				{
					// More than one intersection result for a single shape is refused and yields
					// null.
					if (intersections.Count > 1)
					{
						return null;
					}
					// The result of the cut is ignored; the returned shape is always built from
					// the cutting polygon.
					MyPerformCut(intersections.First(), cuttingPolygon);

					return new ShapeDataModel(UndoManager, cuttingPolygon, AssignmentsFactory);
				}
				
				// there is no cut to perform, create a shape from cutting polygon
				return new ShapeDataModel(UndoManager, cuttingPolygon, AssignmentsFactory);
			}
		}

		/// <summary>
		/// Logically cuts the other shapes of the model with the specified shape. 
		/// If the specified shape intersects any other shape, 
		/// the other shape will be split (replaced by several new shape(s)) by the polygons of the specified shape. 
		/// The specified shape is simplified afterwards.
		/// </summary>
		/// <param name="shape">Shape whose polygons cut the other shapes.</param>
		/// <param name="callerInfo">Object containing information about view that performed this operation.</param>
		/// <exception cref="InvalidGeometryOperationResultException">When the cut resulted in invalid polygons.</exception>
		public void PerformCut(ShapeDataModel shape, OperationSourceInfo callerInfo)
		{
			// The model is not checked for null here, unlike the other overloads.
			IMainModel model = ProjectContext.MainModel;
			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				// The shape is excluded from its own intersection test, so it never cuts itself.
				var intersections = BooleanOperationsHelper.Intersection(shape, model.Shapes.Where(item => item != shape));
				// there is intersection between the polygons, need to perform cut
				if (intersections != null && intersections.Any())
				{
					// The other shapes are cut by every polygon of the shape, holes included.
					bool operationResult = PerformCut(intersections, shape.Polygons);
					// Check for polygon validity after Cut
					if (!operationResult)
					{
						// The warning is published before the throw so the user sees why the
						// operation stopped.
						notificationService.PublishWarning(callerInfo, SPLocalizer.Strings.StringTheResultingPolygonIsNotValid.Dot());
						throw new InvalidGeometryOperationResultException("{C7ED0105-3E2B-4588-A98F-AA3E802EC8BE}", SPException.GUI);
					}

					// The shape is simplified in both branches, so the caller always receives it
					// split and rebuilt.
					SimplifyShape(shape, callerInfo);
				}
				else
				{
					SimplifyShape(shape, callerInfo);
				}
			}
		}
		
		/// <summary>
		/// Logically unites all polygons of the shape or between polygons of different shapes in one shape.
		/// The polygons may intersect or not.
		/// </summary>
		/// <param name="polygonsData">Collection of polygons that specifies all the polygon(s) union operations.</param>
		/// <param name="polygonsMayIntersect">if set to <see langword="false"/> the specified polygons do not intersect with each other 
		/// and, hence, should only be added to the model. This is a performance optimization.</param>
		/// <returns><see langword="true"/> if the operation was successful.</returns>
		/// <exception cref="System.ArgumentNullException">If any of input parameters is <see langword="null"/>.</exception>
		public bool PerformUnion(IList<PolygonData> polygonsData, bool polygonsMayIntersect)
		{
			// A null list throws, while a null polygon inside the list is passed on unchecked.
			ValidationHelper.IsNotNull(polygonsData, "polygonsData", SPException.GUI, "{6656E696-BFF4-4E5B-997F-3FF743343467}");

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				// if polygons don't intersect no intersection calculations are needed
				HashSet<PolygonData> polygonsSet = polygonsMayIntersect ? null : new HashSet<PolygonData>(polygonsData);

				// Any stops at the first failed union; the unions done before that failure stay in
				// the model.
				bool stop = polygonsData.Any(loopPolygon => !PerformUnion(loopPolygon, polygonsSet));

				if (stop)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Performs the polygon union operation. If the specified polygon intersects any existing shape, 
		/// will be merged with the existing shape. If the specified polygon does not intersect a shape from the model,
		/// a new shape with the specified polygon will be added to the model.
		/// </summary>
		/// <param name="newPolygon">The polygon.</param>
		/// <param name="knownNonIntersectingPolygons">A set of polygons that are known to not intersect and thus do not require intersection checking.</param>
		/// <returns><see langword="true"/> if the operation was successful.</returns>
		public bool PerformUnion(PolygonData newPolygon, HashSet<PolygonData> knownNonIntersectingPolygons)
		{
			// A null model yields false instead of an exception.
			IMainModel model = ProjectContext.MainModel;
			// don't have reference to the project's model, can't perform operation.
			if (model == null)
			{
				return false;
			}

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				List<ShapeDataModel> shapesCopy = model.Shapes.ToList();

				if (knownNonIntersectingPolygons != null)
				{
					// A shape is skipped only when it has exactly one polygon and that polygon is
					// in the known set; shapes with several polygons are always tested.
					shapesCopy = shapesCopy.Where(item => item.PolygonsCount != 1 || !knownNonIntersectingPolygons.Contains(item.GetPolygon(0))).ToList();
				}

				// get all intersecting shapes so they can be merged with the polygon
				var intersections = BooleanOperationsHelper.Intersection(newPolygon, shapesCopy);

				bool result = false;

				// there is intersection between the polygon and shapes, need to merge in one shape
				if (intersections != null && intersections.Any())
				{
					// The first intersecting shape keeps its identity and receives the merged
					// geometry; the others are removed.
					var intersectingShapes = intersections.Select(item => item.ShapeGeometryData).OfType<ShapeDataModel>().ToList();

					ShapeDataModel mainIntersectingShape = intersectingShapes[0];
					// The union runs on copies, so a failed union leaves every original shape
					// untouched.
					var otherShapesForUnion = intersectingShapes.Select(item => new ShapeDataModel(UndoManager, item, AssignmentsFactory)).ToList();

					// As the result is used below, the merged geometry ends up in the first copy.
					bool positiveUnionResult = BooleanOperationsHelper.Union(otherShapesForUnion.OfType<ShapeData>().ToList(), newPolygon);

					if (positiveUnionResult)
					{
						// The snapshot is taken before the removals, so the difference afterwards
						// holds only the shapes created by the split.
						var shapesOriginal = new List<ShapeDataModel>(ProjectContext.MainModel.Shapes);

						// remove old shapes of this tool instance and replace them with their union
						ModelEditorViewModel.RemoveFromView(intersectingShapes);

						// The first intersecting shape stays in the model because it receives the
						// merged geometry below.
						foreach (ShapeDataModel shape in intersectingShapes.Where(item => item != intersectingShapes.First()))
						{
							// remove shapes from model
							model.RemoveShape(shape);
						}

						// The merged geometry of the first copy is transferred onto the first
						// intersecting shape.
						otherShapesForUnion[0].CopyGeometryFrom(mainIntersectingShape);

						// this has to be done before adding polygon, see: PolygonsShapeTypeToUndefined
						MySetPolygonsShapeTypeToUndefined(mainIntersectingShape);

						// The merged shape is split into one shape per root polygon, because the
						// union can leave separate pieces.
						HandleOperationFinished(mainIntersectingShape);

						var shapesAfterOperation = ProjectContext.MainModel.Shapes.Except(shapesOriginal).ToList();
						postOperationsAssignmentsHandler.HandleAssignmentsAfterUnion(new GeometryOperationResult(intersectingShapes, shapesAfterOperation));
						
						result = true;
					}
				}
				else
				{
					// there is no intersection, just create a new shape from the polygon and add it to the model.
					var shape = new ShapeDataModel(UndoManager, newPolygon, AssignmentsFactory);
					// Without intersections the result depends only on whether the new shape could
					// be added.
					result = AddNewShapeToModel(shape);
				}

				return result;
			}
		}
		
		/// <summary>
		/// Performs logical union of the polygon and all matching shapes.
		/// </summary>
		/// <param name="polygons">Polygons for the calculation.</param>
		/// <param name="strictlySimple">if set to <c>true</c> use strict simple mode.</param>
		/// <param name="preserveCollinear">if set to <c>true</c> preserve collinear.</param>
		/// <returns>All valid sub-polygons after the union</returns>
		/// <exception cref="ArgumentNullException">If any of input parameters is <c>null</c>.</exception>
		public IEnumerable<PolygonData> PerformUnion(IList<PolygonData> polygons, bool strictlySimple, bool preserveCollinear)
		{
			// A null list throws; an empty list gives no polygons to union and returns the empty
			// circle list.
			ValidationHelper.IsNotNull(polygons, "polygons", SPException.GUI, "{C29AECD7-EC06-46C5-83D7-4A70ABA9C23A}");

			var anotherPolygons = new List<PolygonData>();
			var circle          = new List<PolygonData>();

			// This copy shrinks as circles are set aside, so later circles are tested only against
			// polygons still in it.
			List<PolygonData> polygonGeometry = polygons.ToList();

			// Circles (if any exist) that don't intersect the other polygons are excluded from union.
			// In other cases a union operation would be performed like for polygons.
			foreach (PolygonData loopPolygon in polygons)
			{
				// The test uses the convex hull of the other polygons, so a circle inside a
				// concave notch of another polygon still counts as intersecting.
				IEnumerable<PolygonData> areaPolygons = polygonGeometry.Where(item => item != loopPolygon);

				// A circle is set aside only when it does not touch that hull; every other polygon
				// takes part in the union.
				if ((loopPolygon.PolygonType == PolygonType.Circle) && (!BooleanOperationsHelper.Intersects(ShapeData.ConvexHull(areaPolygons), loopPolygon)))
				{
					circle.Add(loopPolygon);
					// Removing from the copy is allowed during the loop because the loop runs over
					// the original list.
					polygonGeometry.Remove(loopPolygon);
				}
				else
				{
					anotherPolygons.Add(loopPolygon);
				}
			}

			// Nothing except circle.
			if (!anotherPolygons.Any())
			{
				// With circles only, no union is needed and they are returned unchanged.
				return circle;
			}

			// As the return below uses it, the union result is held in the anotherPolygons list
			// afterwards.
			bool result = BooleanOperationsHelper.Union(anotherPolygons, strictlySimple, preserveCollinear);

			// A failed union returns null, not an empty sequence; on success the circles set aside
			// are added back.
			return result ? anotherPolygons.Union(circle) : null;
		}

		/// <summary>
		/// Performs the polygon union operation. If the specified polygon intersects any existing shape, 
		/// will be merged with the existing shape. If the specified polygon does not intersect a shape from the model, 
		/// a new shape with the specified polygon will be added to the model.
		/// </summary>
		/// <param name="points3D">The allowed operation points.</param>
		/// <param name="polygonType">Type of the polygon that is created from the points.</param>
		/// <returns><see langword="true"/> if the operation was successful.</returns>
		public bool PerformUnion(IEnumerable<Point3D> points3D, PolygonType polygonType)
		{
			if (points3D == null)
			{
				return false;
			}

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				// Get the polygon that represents the union area
				PolygonData polygon = new PolygonData(points3D as List<Point3D> ?? points3D.ToList(), polygonType);
				return PerformUnion(polygon, null);
			}
		}

		/// <summary>
		/// Performs the polygon union operation on the specified shape.
		/// </summary>
		/// <param name="shape">Model handle.</param>
		/// <param name="modifiedPolygonIndex">Index of the modified polygon, which serves as a new union added geometry.</param>
		/// <param name="simplifyFirst">if set to <see langword="true"/> should the shape be simplified before union, otherwise false.</param>
		/// <param name="callerInfo">Object containing information about view that performed this operation.</param>
		/// <exception cref="InvalidGeometryOperationResultException">
		/// If operation geometry union produces and invalid type shape/s,
		/// like only several lines, without polygon/s
		/// </exception>
		public void PerformUnion(ShapeDataModel shape, int modifiedPolygonIndex, bool simplifyFirst, OperationSourceInfo callerInfo)
		{
			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				// The model is not checked for null here, unlike the other overloads.
				IMainModel model = ProjectContext.MainModel;
				//in case the user visually modified the shape before union, 
				//make sure the shape is also correctly build (has correct polygons hierarchy)
				if (simplifyFirst)
				{
					// Simplifying can replace the shape with a new one, so the returned shape is
					// used from here on.
					shape = SimplifyShape(shape, callerInfo);
				}

				var intersections = BooleanOperationsHelper.Intersection(shape, model.Shapes.Where(item => item != shape));
				// there is intersection between the polygons, need to perform union
				if (intersections != null && intersections.Any())
				{
					// The shape is removed from the view before both the cut and the union paths;
					// each of them draws its result again.
					ModelEditorViewModel.RemoveFromView(shape);
					// if a polygon other than the first one was modified, perform cut instead
					if (intersections.Any() && modifiedPolygonIndex != 0)
					{
						PerformCut(shape, callerInfo);
						return;
					}

					var otherShapesForUnion = intersections.Select(item => item.ShapeGeometryData).OfType<ShapeDataModel>().ToList();

					var shapeForUnion = new ShapeDataModel(UndoManager, shape, AssignmentsFactory);
					// The union runs on a copy of the shape, so the original shape stays unchanged
					// when the union fails.
					if (BooleanOperationsHelper.Union(shapeForUnion, otherShapesForUnion))
					{
						// The other shapes are removed from the view and the model; their geometry
						// is merged into the shape.
						ModelEditorViewModel.RemoveFromView(otherShapesForUnion);

						foreach (ShapeDataModel otherShape in otherShapesForUnion)
						{
							// remove shapes from model
							model.RemoveShape(otherShape);
						}

						// The merged geometry of the copy is transferred onto the shape, which
						// keeps its identity.
						shapeForUnion.CopyGeometryFrom(shape);

						// this has to be done before adding polygon, see: PolygonsShapeTypeToUndefined
						MySetPolygonsShapeTypeToUndefined(shape);

						// The shape is split again, because the merged geometry can hold several
						// root polygons.
						HandleOperationFinished(shape);
					}
					else
					{
						notificationService.PublishWarning(callerInfo, SPLocalizer.Strings.StringTheResultingPolygonIsNotValid.Dot());
						throw new InvalidGeometryOperationResultException("{32964602-0459-4A99-BB0A-F1C6D7595829}", SPException.GUI);
					}
				}
				else
				{
					// do not modify the shape if the shape is not intersecting with other shapes and simplifying is not needed
					if (!simplifyFirst)
					{
						// The operation was not performed, but due to automation and speed requirements the grip in designer
						// is usually modified by the Union operation. Thus simplification is done here.
						SimplifyShape(shape, callerInfo);
					}
				}
			}
		}

		/// <summary>
		/// Returns whether a specified point (that might be very close to the workspace border) is inside the workspace.
		/// </summary>
		/// <param name="point3D">The point to test - points far away from the workspace are not inside the workspace.</param>
		/// <returns><see langword="true"/> if the specified point is inside the workspace and <see langword="false"/> otherwise.        
		/// </returns>
		public bool IsLogicalPointInWorkspace(Nullable<Point3D> point3D)
		{
			// A missing point counts as outside the workspace.
			if (!point3D.HasValue)
			{
				return false;
			}
			Point3D myPoint = point3D.Value;
			// Only X and Y are tested against the workspace box; Z is dropped by the conversion to
			// a 2D point.
			return ProjectContext.MainModel.WorkspaceBoundingBoxData.IsInside(PointsConverter.ToPoint2D(myPoint));
		}

		/// <summary>
		/// Returns whether a specified screen point (that might be very close to the workspace border) is inside the workspace.
		/// </summary>
		/// <param name="point3D">The point to test - points far away from the workspace are not inside the workspace.</param>
		/// <returns><see langword="true"/> if the specified point is inside the workspace and <see langword="false"/> otherwise.        
		/// </returns>
		public bool IsVisualPointInWorkspace(Nullable<Point3D> point3D)
		{
			// The visual and the logical test are the same here, because no conversion between
			// them is applied.
			return point3D.HasValue && IsLogicalPointInWorkspace(point3D.Value);
		}
		 
		/// <summary>
		/// Narrows visual point to workspace.
		/// </summary>
		/// <param name="referencePoint">The reference point - point which is already in the workspace and defines the "direction" in which the point is narrowed.</param>
		/// <param name="newPoint">The end point of the current line - the current line start point is the end point of the previously created line.
		/// The current line start point is in the workspace and the current line end point may or may not be in the workspace.</param>
		/// <returns>
		/// Narrowed end point.
		/// </returns>
		public Nullable<Point3D> NarrowVisualPointToWorkspace(Point3D referencePoint, Point3D newPoint)
		{
			// A point already inside is returned unchanged.
			if (IsVisualPointInWorkspace(newPoint))
			{
				//nothing needs to be done if the new point is in the workspace
				return newPoint;
			}

			BoundingBoxData workspace = ProjectContext.MainModel.WorkspaceBoundingBoxData;
			if (workspace == null)
			{
				return null;
			}

			//the new point is outside of workspace - find where the line from the reference point leaves the workspace
			SegmentData segment = new SegmentData(referencePoint, newPoint);
			Nullable<MeldaZa.CoreAssets.Infrastructure.Data.Point> intersectionPoint = null;
			// The first border segment that is crossed away from the reference point ends the
			// loop.
			foreach (SegmentData workspaceSegment in workspace.Segments)
			{
				//find the intersection with all segments of the workspace
				intersectionPoint = SegmentGeometry.Intersection(segment, workspaceSegment);
				//an intersection in the reference point itself is skipped
				if (intersectionPoint.HasValue && intersectionPoint.Value != segment.StartPoint)
				{
					break;
				}

				// The value is reset, so a skipped or missing hit leaves null when the loop ends.
				intersectionPoint = null;
			}

			// Null results when the line from the reference point never crosses the border away
			// from its start.
			return intersectionPoint.HasValue ? PointsConverter.ToPoint3D(intersectionPoint.Value) : default(Nullable<Point3D>);
		}

		/// <summary>
		/// Narrows the visual point to workspace perpendicularly.
		/// </summary>
		/// <param name="referencePoint">The reference point.</param>
		/// <param name="newPoint">The new point.</param>
		/// <returns>Narrowed point constrained perpendilcularly to the direction of reference point.</returns>
		public Nullable<Point3D> NarrowVisualPointToWorkspaceConstrained(Point3D referencePoint, Point3D newPoint)
		{
			// A point already inside is returned unchanged.
			if (IsVisualPointInWorkspace(newPoint))
			{
				//nothing needs to be done if the new point is in the workspace
				return newPoint;
			}

			BoundingBoxData workspace = ProjectContext.MainModel.WorkspaceBoundingBoxData;
			if (workspace == null)
			{
				return null;
			}

			// The result depends only on the reference point; the new point is used only for the
			// inside test above.
			Point3D logicalReferencePoint = referencePoint;

			// Project the reference point to the workspace borders
			var points = new List<Point3D>();
			// The reference point is projected onto each of the four borders along the X and Y
			// axes, with Z set to 0.
			points.Add(new Point3D(workspace.MinX, logicalReferencePoint.Y, 0));
			points.Add(new Point3D(workspace.MaxX, logicalReferencePoint.Y, 0));
			points.Add(new Point3D(logicalReferencePoint.X, workspace.MinY, 0));
			points.Add(new Point3D(logicalReferencePoint.X, workspace.MaxY, 0));

			// This should never happen
			if (!points.Any())
			{
				return null;
			}

			// Calculated projected point with minimal distance from reference point
			return points.OrderBy(item => GeometryHelper.Distance(item, logicalReferencePoint)).First();
		}

		/// <summary>
		/// Narrows the visual point to workspace perpendicularly.
		/// </summary>
		/// <param name="newPoint">The new point.</param>
		/// <returns>Narrowed point constrained perpendilcularly to the direction of reference point.</returns>
		public Nullable<Point3D> NarrowVisualPointToWorkspaceConstrained(Point3D newPoint)
		{
			Point3D point = newPoint;

			// A point already inside is returned unchanged.
			if (IsLogicalPointInWorkspace(point))
			{
				//nothing needs to be done if the new point is in the workspace
				return newPoint;
			}

			Point point2D = PointsConverter.ToPoint2D(point);

			BoundingBoxData workspace = ProjectContext.MainModel.WorkspaceBoundingBoxData;
			if (workspace == null)
			{
				return null;
			}

			// Find closest segment and return the closest point on it
			var closestSegment = workspace.Segments.Select(segment => new { Segment = segment, Distance = SegmentGeometry.Distance(segment, point2D) })
				.OrderBy(item => item.Distance).FirstOrDefault();
			// FirstOrDefault gives null when the workspace has no segments.
			if (closestSegment == null)
			{
				return null;
			}

			Nullable<Point> closestPointOnSegment = SegmentGeometry.CalculateClosestPointOnSegment(closestSegment.Segment, point2D);

			return closestPointOnSegment.HasValue ? PointsConverter.ToPoint3D(closestPointOnSegment.Value) : default(Nullable<Point3D>);
		}

		/// <summary>
		/// Customnized function to remove unnecessary points and lines (lines collinear and same points for example).
		/// In the future, this function may be modified to give better results in more obscure cases and 
		/// be used universally instead of the regular Refine function.
		/// </summary>
		/// <returns><see langword="true"/> if any shape was modified.</returns>
		public bool RefineModel()
		{
			using (IBulkUpdateScope scope = ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				//go over each shape/polygon in model and remove lines and points colinear to other lines and points
				IMainModel mainModel = ProjectContext.MainModel;

				// Each pair of shapes is compared once, with j greater than i.
				int count = mainModel.Shapes.Count();
				bool anyShapeModified = false;
				for (int i = 0; i < count; i++)
				{
					// ElementAt walks the sequence for every call, so the loop cost grows with the
					// square of the shape count at least.
					ShapeDataModel shape1 = mainModel.Shapes.ElementAt(i);
					for (int j = i + 1; j < count; j++)
					{
						ShapeDataModel shape2 = mainModel.Shapes.ElementAt(j);
						//make sure the shapes are not the same and that they are mutually colinear
						if (PolygonsRefineHelper.RefinePolygonPair(shape1.GetPolygon(0), shape2.GetPolygon(0), CnstMaxDistanceToLine, CnstMinDistanceFromExistingPoint))
						{
							// Both shapes are removed and drawn again because the refine call can
							// change both polygons.
							ModelEditorViewModel.RemoveFromView(shape1);
							ModelEditorViewModel.RemoveFromView(shape2);
							ModelEditorViewModel.DrawShape(shape1);
							ModelEditorViewModel.DrawShape(shape2);

							anyShapeModified = true;
						}
					}
				}

				// The view is refreshed at the end of the scope only when a shape changed.
				scope.RefreshOnCompletion = anyShapeModified;

				return anyShapeModified;
			}
		}

		/// <summary>
		/// Replaces the shape in the model with one new shape per root polygon of the shape.
		/// </summary>
		/// <param name="shape">The shape.</param>
		/// <returns>The recreated shapes, or <c>null</c> if <paramref name="shape"/> is <c>null</c>.</returns>
		public IList<ShapeDataModel> HandleOperationFinished(ShapeDataModel shape)
		{
			// A null shape yields null rather than an empty list.
			if (shape == null)
			{
				return null;
			}

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				IMainModel model = ProjectContext.MainModel;
				//if there are any root polygons
				List<PolygonData> rootPolygons = shape.Polygons.Where(item => item.ParentPolygon == null).ToList();
				// remove the old shape
				ModelEditorViewModel.RemoveFromView(shape);
				// The original shape leaves the model, so callers must go on with the returned
				// shapes.
				model.RemoveShape(shape);

				List<ShapeDataModel> recreatedShapes = new List<ShapeDataModel>();

				//divide into new shapes
				foreach (var rootPolygon in rootPolygons)
				{
					List<PolygonData> polygons = new List<PolygonData>();

					//create shape from the root polygon...
					polygons.Add(rootPolygon);
					//...and from the child polygons
					polygons.AddRange(rootPolygon.ChildPolygons);

					var newShape = new ShapeDataModel(UndoManager, polygons, AssignmentsFactory);

					model.AddShape(newShape);
					//copy the assignments to each divided shape
					newShape.CopyAssignmentsFrom(shape);

					recreatedShapes.Add(newShape);

					ModelEditorViewModel.DrawShape(newShape);
				}

                // The list is empty when the shape had no root polygons, and then the shape is
                // removed without a replacement.
                return recreatedShapes;
			}
		}

		/// <summary>
		/// Removes the specified custom nodes from the model.
		/// </summary>
		/// <param name="nodes">The custom nodes that are to be removed.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="nodes"/> is <see langword="null"/>.</exception>
		public void RemoveCustomNodes(IList<NodeModel> nodes)
		{
			ValidationHelper.IsNotNull(nodes, "nodes", SPException.GUI, "{7C6FD076-62C6-4CE5-950F-6E52977DDA80}");

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
				{
					//remove custom nodes from the model
					IMainModel model = ProjectContext.MainModel;

					// Create a duplicate of nodes dictionary.
					Dictionary<Point, NodeModel> currentCustomNodes = model.Nodes.ToDictionary(item => item.Location);

					// Make a list of custom nodes eligible for removal
					List<NodeModel> nodesToRemove = nodes.Select(loopSelectedObject => new
						{
							node       = loopSelectedObject,
							dictNode = currentCustomNodes.GetValueOrDefault(loopSelectedObject.Location)
					}).Where(a => a.node != null).Select(a => a.node).ToList();

					// Remove Nodes
					model.RemoveNodes(nodesToRemove);

					// All custom nodes are drawn again from the model after the removal.
					ModelEditorViewModel.DrawCustomNodes(ProjectContext.MainModel.Nodes);
				}
		}

		/// <summary>
		/// Removes the nodes from shapes.
		/// </summary>
		/// <param name="nodes">The custom nodes that are to be removed.</param>
		/// <param name="shapes">The shapes from which the custom node data should be removed.</param>
		/// <param name="performUnionForModifiedContours">if set to <see langword="true"/> perform union, otherwise if set to <see langword="false"/> perform cuts</param>
		/// <param name="callerInfo">Object containing information about view that performed this operation.</param>
		/// <param name="confirmRemovalOfShapes">if set to <see langword="true"/> the removal operation will guaranteed to be aborted if the user chooses not to remove the shapes.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="nodes"/> or <paramref name="shapes"/> is <see langword="null"/>.</exception>
		public void RemoveNodesFromShapes(IList<NodeModel> nodes, IEnumerable<ShapeDataModel> shapes, bool performUnionForModifiedContours, OperationSourceInfo callerInfo, bool confirmRemovalOfShapes)
		{
			ValidationHelper.IsNotNull(nodes, "nodes", SPException.GUI, "{45784EE8-5459-4AF6-B4C6-79A1921946D3}");
			ValidationHelper.IsNotNull(shapes, "shapes", SPException.GUI, "{8552D4CB-56DF-4776-A78C-3A48F2BA66A3}");

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				// Remove nodes from shapes
				var emptyShapes    = new List<ShapeDataModel>();
				var shapesToModify = new List<ShapeDataModel>();
				var shapesToRemove = new List<ShapeDataModel>();
		    	// Only the locations of the nodes are used to find the points to remove from the
		    	// polygons.
		    	var pointsToRemove = nodes.Select(item => item.Location).ToList();

				// create copy so that model is not modified o the fly from RemoveNodesFromPolygon()
				foreach (ShapeDataModel shape in shapes.ToList())
				{
					ShapeDataModel loopShape = shape;

					//every shape can be build from several polygons
					//each polygons has a boundary points collection
					var polygonsToRemove = new List<PolygonData>();
					var polygonsToModify = new List<PolygonData>();

					for (int i = 0; i < loopShape.PolygonsCount; i++)
					{
						//remove nodes one polygon at the time...
						if (!MyRemoveNodesFromPolygon(loopShape, i, pointsToRemove, emptyShapes, polygonsToRemove, polygonsToModify, shapesToRemove))
						{
							//...unless the result is an empty shape
							break;
						}
					}

					bool shapeChanged = polygonsToRemove.Any() || polygonsToModify.Any();

					//if there are proper polygons just remove them and...
					if (polygonsToRemove.Any())
					{
						// Holes that collapsed or became invalid are dropped before the shape is
						// simplified.
						loopShape.Reconstruct(loopShape.Polygons.Except(polygonsToRemove).ToList());
					}

					//... fix the resulting shape, if needed.
					if (shapeChanged)
					{
						ModelEditorViewModel.RemoveFromView(loopShape);

						// Simplifying replaces the shape, so the new shape is the one kept for the
						// later cut.
						loopShape = SimplifyShape(loopShape, callerInfo);
					}

					//remember shapes that could use cut or union operations in order to remove nodes
					if (polygonsToModify.Any())
					{
						shapesToModify.Add(loopShape);
					}
				}

				//remove fully "emptied" shapes only when the removal is confirmed (if needed)
				if(emptyShapes.Any())
				{
					// The removal is only checked when confirmation is asked for; a refusal aborts
					// with an exception, and the polygons changed above are not restored here.
					if (confirmRemovalOfShapes && !modelValidator.CheckIfShapesRemovalWhenRemovingNodesIsAllowed())
					{
						throw new ActionAbortException(true);
					}

					RemoveShapes(emptyShapes);
				}

				//those shapes are modified with the "logical removal" operation performed above
				FixDirtyShapes(shapesToModify, callerInfo);

				//replace every shape single polygon with the modified version (if needed)
				shapesToRemove = shapesToRemove.Distinct().ToList();
				ModelEditorViewModel.RemoveFromView(shapesToRemove);

				foreach (ShapeDataModel shape in shapesToRemove)
				{
					// The polygon type is reset before the union or cut, because the changed
					// contour no longer has its original type.
					MySetPolygonsShapeTypeToUndefined(shape);
					if (performUnionForModifiedContours)
					{
						// Index 0 together with simplifyFirst makes the union run on the
						// simplified shape, not the cut path.
						PerformUnion(shape, 0, true, callerInfo);
					}
					else
					{
						PerformCut(shape, callerInfo);
					}
				}
			}
		}

		/// <summary>
		/// Removes the nodes from linear objects.
		/// </summary>
		/// <param name="nodes">The custom nodes that are to be removed.</param>
		/// <param name="linearObjects">The linear objects (elements) from which the custom node data should be removed.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="nodes"/> or <paramref name="linearObjects"/> is <see langword="null"/>.</exception>
		public void RemoveNodesFromLinearObjects(IList<NodeModel> nodes, IEnumerable<LinearObject> linearObjects)
		{
			ValidationHelper.IsNotNull(linearObjects, "linearObjects", SPException.GUI, "{3FE3237B-7777-429D-A969-DE7FA847A49A}");
			ValidationHelper.IsNotNull(nodes, "nodes", SPException.GUI, "{A05204C4-4FB4-4067-B847-4BA5E6523B10}");

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				// Remove LinearObjects which contain any of the removed nodes
				List<LinearObject> linearObjectsToRemove = linearObjects.Where(item => nodes.Any(node => item.ContainsPoint(node.Location))).ToList();
				linearObjectsToRemove.ForEach(ProjectContext.MainModel.RemoveLinearObject);

				if (linearObjectsToRemove.Any())
				{
					// The linear objects are drawn again only when something was removed.
					ModelEditorViewModel.DrawLinearObjects(ProjectContext.MainModel.LinearObjects);
				}
			}			
		}

		/// <summary>
		/// Removes the nodes.
		/// </summary>
		/// <param name="nodes">The custom nodes that are to be removed.</param>
		/// <param name="shapes">The shapes from which the custom node data should be removed.</param>
		/// <param name="linearObjects">The linear objects from which the custom node data should be removed.</param>
		/// <param name="performUnionForModifiedContours">if set to <see langword="true"/> perform union, otherwise if set to <see langword="false"/> perform cuts</param>
		/// <param name="removeCustomNodes">if set to <see langword="true"/> remove node data for custom nodes.</param>
		/// <param name="confirmRemovalOfShapes">if set to <see langword="true"/> the removal operation will guaranteed to be aborted if the user chooses not to remove the shapes.</param>
		/// <param name="callerInfo">Object containing information about view that performed the cut operation.</param>
		/// <exception cref="InvalidGeometryOperationResultException">When union or cut (depending on tool type) geometry operation resulted in invalid polygons.</exception>
		public void RemoveNodes(IList<NodeModel> nodes, IEnumerable<ShapeDataModel> shapes, IEnumerable<LinearObject> linearObjects,
			bool performUnionForModifiedContours, bool removeCustomNodes, bool confirmRemovalOfShapes,	OperationSourceInfo callerInfo)
		{
			// The linear objects are not checked here; RemoveNodesFromLinearObjects throws for
			// null after the shapes are already changed.
			ValidationHelper.IsNotNull(nodes, "nodes", SPException.GUI, "{3C87015D-BE14-498A-B9CD-D5A48BA2A6C4}");
			ValidationHelper.IsNotNull(shapes, "shapes", SPException.GUI, "{4F02B15D-31E1-427C-A43D-E006CA595DB8}");

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				if (removeCustomNodes)
				{
					// Remove custom nodes if needed
					RemoveCustomNodes(nodes); 
				}

				RemoveNodesFromShapes(nodes, shapes, performUnionForModifiedContours, callerInfo, confirmRemovalOfShapes);

				RemoveNodesFromLinearObjects(nodes, linearObjects);
			}
		}

		internal void FixDirtyShapes(IEnumerable<ShapeDataModel> shapes, OperationSourceInfo callerInfo)
		{
			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				IMainModel structuralModel = ProjectContext.MainModel;
				//find all intersecting shapes and create a collection with shape-intersecting shapes pairs
				var shapesWithIntersections
					 = shapes.Select(shape => new
					   {
						Shape         = shape,
						Intersections = BooleanOperationsHelper.Intersection(shape, structuralModel.Shapes.Where(item => item != shape).ToList())
						}).Where(a => a.Intersections != null && a.Intersections.Any()).Select(a => new
						   {
							Shape         = a.Shape,
							Intersections = a.Intersections
						}).ToList();

				//modify the shaped with intersections with a cut operation
				ModelEditorViewModel.RemoveFromView(shapesWithIntersections.Select(item => item.Shape));

				foreach (var shapeAndItsIntersections in shapesWithIntersections)
				{
					// The other shapes are cut by all polygons of the shape, holes included.
					bool operationResult = PerformCut(shapeAndItsIntersections.Intersections, shapeAndItsIntersections.Shape.Polygons);
					// Check for polygon validity after Cut
					if (!operationResult)
					{
						notificationService.PublishWarning(callerInfo, SPLocalizer.Strings.StringTheResultingPolygonIsNotValid.Dot());
						throw new InvalidGeometryOperationResultException("{C7ED0105-3E2B-4588-A98F-AA3E802EC8BE}", SPException.GUI);
					}

					// fixup the shape (for example remove additional edge lines)
					SimplifyShape(shapeAndItsIntersections.Shape, callerInfo);
				}
			}
		}

		/// <summary>
		/// Simplifies the shape.
		/// </summary>
		/// <param name="shape">The shape.</param>
		/// <param name="callerInfo">Object containing information about view that performed this operation.</param>
		/// <returns>Simplified wall shape.</returns>
		/// <exception cref="InvalidGeometryOperationResultException">When the simplification resulted in invalid polygons.</exception>
		public ShapeDataModel SimplifyShape(ShapeDataModel shape, OperationSourceInfo callerInfo)
		{
			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				//save the unchanged polygon hierarchy
				ShapeDataModel clonedShapeData = new ShapeDataModel(UndoManager, shape, AssignmentsFactory);
				//try to "fix" the polygon hierarchy
				if (!BooleanOperationsHelper.SimplifyShape(clonedShapeData))
				{
					notificationService.PublishWarning(callerInfo, SPLocalizer.Strings.StringTheResultingPolygonIsNotValid.Dot());
					throw new InvalidGeometryOperationResultException("{364B429B-FA1D-4BCF-95B4-C84D1AAB2E0A}", SPException.GUI);
				}
				
				//save the changes if all went well
				clonedShapeData.CopyGeometryFrom(shape);

				// The shape is split into one shape per root polygon and the assignments are
				// handed on to the new shapes.
				IList<ShapeDataModel> recreatedShapes = HandleOperationFinished(shape);
				postOperationsAssignmentsHandler.HandleAssignmentAfterSimplify(new GeometryOperationResult(shape, recreatedShapes));
				// First throws when the shape had no root polygons left; otherwise the first new
				// shape is returned and any other pieces are only in the model.
				return recreatedShapes.First();
			}
		}

		/// <summary>
		/// Removes the shapes.
		/// </summary>
		/// <param name="shapes">The shapes.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="shapes"/> is <c>null</c>.</exception>
		public void RemoveShapes(IEnumerable<ShapeDataModel> shapes)
		{
			ValidationHelper.IsNotNull(shapes, "shapes", SPException.GUI, "{F986BF68-361B-41EA-8BFF-9DA747368CAE}");

			using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
			{
				IList<ShapeDataModel> safeShapes = shapes as IList<ShapeDataModel> ?? shapes.ToList();
				// All shapes are removed from the view at once before the model changes.
				ModelEditorViewModel.RemoveFromView(safeShapes);

				//remove shapes (including disconnected nodes) from the model
				foreach (ShapeDataModel shape in safeShapes)
				{
					// The shape is removed from the model first, so the node search below sees
					// only the shapes that remain.
					ProjectContext.MainModel.RemoveShape(shape);
					// Only nodes not used by any other shape are removed along with the shape.
					IList<NodeModel> nodes = FindNodes(shape, true);
					ProjectContext.MainModel.RemoveNodes(nodes);
				}
			}
		}

		/// <summary>
		/// Finds the nodes that belong to the specified wall object.
		/// </summary>
		/// <param name="shape">The wall object.</param>
		/// <param name="onlyIfLastShape">if set to <code>TRUE</code> will search for nodes only if the wall is the last wall they are connected to.</param>
		/// <returns>A collection of nodes that lie within a wall's area (or belong to the wall's line).</returns>
		/// <exception cref="ArgumentNullException">If any of input parameters is <c>null</c>.</exception>
		public IList<NodeModel> FindNodes(ShapeDataModel shape, bool onlyIfLastShape)
		{
			ValidationHelper.IsNotNull(shape, "shape", SPException.GUI, "{75555BA8-2636-4552-B6FB-95E766A744EE}");

			//retrieve all points that belong to the wall polygon
			HashSet<Point> points = new HashSet<Point>(shape.GetNodePositions());

			//retrieve all points that belong to all existing walls (but do not include points from he wall we are interested in)
			HashSet<Point> otherShapesPoints
				 = new HashSet<Point>(ProjectContext.MainModel.Shapes.Where(item => item != shape).SelectMany(item => item.GetNodePositions()));

			//find all nodes that are inside the wall and that are not the connection to other walls
			return
				ProjectContext.MainModel.Nodes.Where(
					 node =>
						  node.NodeType == CustomNodeType.Regular
						  && points.Any(point => PointsConverter.AreEqual(point, node.Location))
						  && (!onlyIfLastShape || !otherShapesPoints.Any(point => PointsConverter.AreEqual(point, node.Location)))).ToList();
		}

		#region private methods

		/// <summary>
		/// Removes polygon nodes.
		/// </summary>
		/// <param name="shape">The shape whose polygon the nodes are removed from.</param>
		/// <param name="loopIndex">Index of the loop.</param>
		/// <param name="points">The points that are to be removed from the polygon.</param>
		/// <param name="shapesToRemove"> List of wall with single polygon which is equal to the remove polygon.</param>
		/// <param name="polygonsToRemove">List of partial (with child polygons) polygons which is equal to the remove polygon.</param>
		/// <param name="polygonsToModify">List of polygons that can not be deleted and need to be modified.</param>
		/// <param name="shapesToRecalculate">List of shapes which will be processed.</param>
		/// <returns><c>true</c> if operation finished without error, <c>false</c> if process should be finished. </returns>
		private bool MyRemoveNodesFromPolygon(ShapeDataModel shape, int loopIndex, IList<Point> points, List<ShapeDataModel> shapesToRemove,
			List<PolygonData> polygonsToRemove, List<PolygonData> polygonsToModify, List<ShapeDataModel> shapesToRecalculate)
		{
			PolygonData polygon2DData = shape.GetPolygon(loopIndex);
			// Only the points of the polygon that are also in the removal list are taken away;
			// duplicates are counted once.
			List<Point> removedPoints = PointsConverter.IntersectDistinctPoints(polygon2DData.Points2D, points);

			//there are points to remove
			if (removedPoints != null && removedPoints.Any())
			{
				//first level
				if (loopIndex == 0)
				{
					//polygon would collapse
					if (((polygon2DData.Points2DCount - 1) - removedPoints.Count) < PolygonData.MinNumberOfPoints)
					{
						// A collapsing outer polygon empties the whole shape, so the shape is
						// marked for removal and the caller stops checking its holes.
						shapesToRemove.Add(shape);

						return false;
					}
					ModelEditorViewModel.RemoveFromView(shape);

					// Except also drops duplicate points, including the repeated closing point.
					var updatedPoints = polygon2DData.Points2D.Except(removedPoints).ToList();
					polygon2DData.Reconstruct(updatedPoints);

					//check for correct polygon
					if (!BooleanOperationsHelper.ValidatePolygon(polygon2DData))
					{
						// An invalid outer polygon after the removal also marks the whole shape
						// for removal.
						shapesToRemove.Add(shape); 

						return false;
					}

					shapesToRecalculate.Add(shape); 
				}
				//hole level
				else
				{
					//hole would collapse
					if (((polygon2DData.Points2DCount - 1) - removedPoints.Count) < PolygonData.MinNumberOfPoints)
					{
						// A collapsing hole is dropped, and the shape stays in place.
						polygonsToRemove.Add(polygon2DData);
						shapesToRecalculate.Add(shape); 

						return true;
					}

					var updatedPoints = polygon2DData.Points2D.Except(removedPoints).ToList();
					polygon2DData.Reconstruct(updatedPoints);

					//check for correct polygon
					if (BooleanOperationsHelper.ValidatePolygon(polygon2DData))
					{
						// A valid changed hole is kept for the later cut of the other shapes.
						polygonsToModify.Add(polygon2DData);
					}
					else
					{
						// An invalid hole is dropped like a collapsing one.
						polygonsToRemove.Add(polygon2DData); 
					}
				}
				return true;
			}
			// A polygon without points to remove is left as it is and the loop goes on.
			return true;
		}

		/// <summary>
		/// Sets the type of all polygons of the shape to undefined.
		/// </summary>
		/// <param name="shapeData">The shape data.</param>
		private static void MySetPolygonsShapeTypeToUndefined(ShapeDataModel shapeData)
		{
			foreach (PolygonData innerPolygon in shapeData.Polygons)
			{
				// The type is reset on every polygon, holes included.
				innerPolygon.PolygonType = PolygonType.Undefined;
			}
		}

		/// <summary>
		/// Computes logical subtraction the specified polygon from the specified shape. 
		/// Will not modify visual model (does not use ModelEditorViewModel).
		/// </summary>
		/// <param name="intersection">The intersection between the polygon and shape that should be logically cut.</param>
		/// <param name="polygonOpening">The polygon that represents the cutting area.</param>
		/// <returns>The cut shape, or <c>null</c> if the cut failed or nothing is left of the shape.</returns>
		private ShapeDataModel MyPerformCut(ShapesIntersectionResult intersection, PolygonData polygonOpening)
		{
			Dictionary<ShapesIntersectionResult, ShapeDataModel> convertedData;

			if (intersection != null && polygonOpening != null)
			{
				using (ModelEditorViewModel.View.ModelVisualizationControl.TransparencySorter.BeginBulkUpdate())
				{
					convertedData = new Dictionary<ShapesIntersectionResult, ShapeDataModel>();

					// The subtraction runs on a copy, so a failure returns null and leaves the
					// shape unchanged.
					ShapeDataModel shape = new ShapeDataModel(UndoManager, intersection.ShapeGeometryData, AssignmentsFactory);
					if (!BooleanOperationsHelper.Subtract(shape, new[] { polygonOpening }))
					{
						return null;
					}

					convertedData.Add(intersection, shape);

					var first  = (ShapeDataModel)convertedData.Keys.First().ShapeGeometryData;
					var second = convertedData.Values.First();
					// The result of the cut is transferred onto the original shape of the
					// intersection, which is then returned.
					second.CopyGeometryFrom(first);

					// Null is returned when nothing is left of the shape, even though the cut
					// succeeded.
					if (first.Polygons.Any())
					{
						return first;
					}
				}
			}

			return null;
		}

		#endregion //private methods
		#endregion //methods
	}
}
