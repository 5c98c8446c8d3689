/*
 * Moves, orders, validates, removes and draws the floor slabs of a Mats model in the editor. Moves
 * go through RebuildSlab, which either rebuilds a circle's polygon from its moved centre or
 * translates every polygon. Stacking is kept in each solid shape's Assignments.SlabOrder: the Can*
 * checks gate the four order commands, and each command rewrites orders inside an UndoAction and
 * then calls RefreshAfterSlabOrderChange. While a drag is in progress, GetPoints and
 * ValidateCanMoveNodes feed DrawSlabOverlay, and every outline reaches the screen through
 * DrawSlabBorder. The SqlGeometry helpers test whether a split line's endpoints fall inside a
 * shape.
 */
namespace MeldaZa.Products.Mats.Editor.Slabs
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using Microsoft.SqlServer.Types;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.Geometry.Data;
    using MeldaZa.CoreAssets.Geometry.Helpers;
    using MeldaZa.CoreAssets.Infrastructure;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.Viewports.API;

    using devDept.Geometry;
    using devDept.Graphics;
    using devDept.Eyeshot;

    using GeometryUtilities;

    using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
    using Point3D = devDept.Geometry.Point3D;
    using PolygonType = MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonType;

    internal static partial class MatsSlabsHelper
    {
        /// <summary>
        /// Applies the offset change to one slab in place. A circle is rebuilt as a regular polygon
        /// around its shifted centre, using its stored radius and the model's
        /// NumberOfSegmentsInCircle. A circle that lacks a centre or a radius is left as it is. Any
        /// other shape has each polygon translated, and a shape with no polygons is left untouched.
        /// </summary>
        public static void RebuildSlab(IProjectContext project, Point change, ShapeModel slab)
        {
            if (slab.PolygonType == PolygonType.Circle)
            {
                if (slab.CircleCenter != null && slab.CircleRadius != null)
                {
                    var newCenter = new Point(slab.CircleCenter.Value.X + change.X, slab.CircleCenter.Value.Y + change.Y);
                    var center3D = new CoreAssets.Infrastructure.Data.Point3D(newCenter);
                    var points3D = GeometryHelper.ConstructRegularPolygon(center3D, slab.CircleRadius.Value, project.Model.ModelInfo.NumberOfSegmentsInCircle, 0, true);
                    
                    // The centre is stored as well as the polygon, so later moves and
                    // GetRenderPoints start from the new position. For example, centre (2,3) with
                    // change (1,-1) gives (3,2).
                    slab.UpdateCircleCenter(newCenter);
                    slab.UpdatePolygons(new PolygonData(points3D, CoreAssets.Infrastructure.PolygonType.Circle));
                }
            }
            else if (slab.Polygons.Any())
            {
                var translatedPolygons = slab.Polygons.Select(item => item.Translate(change)).ToList();

                slab.UpdatePolygons(translatedPolygons);
            }
        }

        /// <summary>
        /// Every slab in the collection gets the same offset, and only the project context is taken
        /// from editorContext.
        /// </summary>
        public static void ModifyShape(IEditorContext editorContext, ICollection<ShapeModel> slabs, Point change)
        {
            foreach (var slab in slabs)
            {
                RebuildSlab(editorContext.ProjectContext, change, slab);
            }
        }

        /// <summary>
        /// Only solid slabs take part in ordering, so with no solid slab the answer is false.
        /// </summary>
        public static bool CanBringSlabToTheFront(IEditorContext editorContext)
        {
            // Max over an empty sequence throws, so the lack of any solid shape is caught here
            // first.
            if (!editorContext.ProjectContext.Model.Shapes.Any(item => item.Assignments.Type == ShapeType.Solid))
            {
                return false;
            }

            var max = editorContext.ProjectContext.Model.Shapes
                .Where(item => item.Assignments.Type == ShapeType.Solid)
                .Max(item => item.Assignments.SlabOrder);

            var selectionManager = editorContext.Selection.Slabs;
            // True only for a single selected solid slab that is not already on top. With solid
            // orders {0,1,2}, a selected slab at 2 gives false and one at 1 gives true.
            return selectionManager.SelectedObjects.Count == 1 && selectionManager.SelectedObjects[0].Assignments.Type == ShapeType.Solid && max != selectionManager.SelectedObjects[0].Assignments.SlabOrder;
        }

        /// <summary>
        /// Only solid slabs take part in ordering, so with no solid slab the answer is false.
        /// </summary>
        public static bool CanSendSlabToTheBack(IEditorContext editorContext)
        {
            if (!editorContext.ProjectContext.Model.Shapes.Any(item => item.Assignments.Type == ShapeType.Solid))
            {
                return false;
            }

            var min = editorContext.ProjectContext.Model.Shapes
                .Where(item => item.Assignments.Type == ShapeType.Solid)
                .Min(item => item.Assignments.SlabOrder);

            var selectionManager = editorContext.Selection.Slabs;
            // Mirrors CanBringSlabToTheFront against the lowest solid order. With orders {0,1,2},
            // a selected slab at 0 gives false.
            return selectionManager.SelectedObjects.Count == 1 && selectionManager.SelectedObjects[0].Assignments.Type == ShapeType.Solid && min != selectionManager.SelectedObjects[0].Assignments.SlabOrder;
        }

        /// <summary>
        /// Moves the first selected slab to the highest order and shifts every shape above it down
        /// by one. The lambda returns true only when it changed something. Example: orders 0,1,2,3
        /// with the slab at 1 selected. The shapes at 2 and 3 become 1 and 2, and the selected slab
        /// takes the old maximum 3, which leaves 0,3,1,2.
        /// </summary>
        public static void BringSlabToTheFront(IEditorContext editorContext, IViewportsRenderer renderer)
        {
            UndoAction.Run(editorContext.UndoManager, () =>
            {
                var currentOrder = editorContext.Selection.Slabs.SelectedObjects
                    .FirstOrDefault()
                    ?.Assignments.SlabOrder;

                // The maximum is read before the decrements below, so the selected slab takes the
                // original top value.
                var maxSlabOrder = editorContext.ProjectContext.Model.Shapes
                    .Max(item => item.Assignments.SlabOrder);

                // With nothing selected, currentOrder is null, this comparison is false for every
                // shape and the list is empty.
                var shapes = editorContext.ProjectContext.Model.Shapes
                    .Where(item => item.Assignments.SlabOrder > currentOrder)
                    .ToList();

                if (shapes.Any() && currentOrder != null)
                {
                    foreach (var shapeModel in shapes)
                    {
                        shapeModel.Assignments.SlabOrder--;
                    }

                    var shape = editorContext.Selection.Slabs.SelectedObjects.FirstOrDefault();
                    if (shape != null)
                    {
                        shape.Assignments.SlabOrder = maxSlabOrder;
                    }

                    RefreshAfterSlabOrderChange(editorContext, renderer);
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Swaps the selected slab with the solid slab exactly one order above it. With the
        /// selection at 2 and a solid slab at 3, they end at 3 and 2. If no solid slab holds
        /// currentOrder + 1, nothing changes and the lambda returns false.
        /// </summary>
        public static void BringSlabForward(IEditorContext editorContext, IViewportsRenderer renderer)
        {
            UndoAction.Run(editorContext.UndoManager, () =>
            {
                var currentOrder = editorContext.Selection.Slabs.SelectedObjects
                    .FirstOrDefault()
                    ?.Assignments.SlabOrder;

                var shape = editorContext.ProjectContext.Model.Shapes
                    .Where(item => item.Assignments.Type == ShapeType.Solid)
                    .FirstOrDefault(item => item.Assignments.SlabOrder == currentOrder + 1);

                if (shape != null && currentOrder != null)
                {
                    // The neighbour is found before any order is written, so assigning it
                    // currentOrder first cannot make the lookup pick the selected slab again.
                    shape.Assignments.SlabOrder = currentOrder.Value;

                    var selectedSlab = editorContext.Selection.Slabs.SelectedObjects.FirstOrDefault();
                    if (selectedSlab != null)
                    {
                        selectedSlab.Assignments.SlabOrder = currentOrder.Value + 1;
                    }
                    
                    RefreshAfterSlabOrderChange(editorContext, renderer);
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Moves the first selected slab to the lowest solid order and shifts every solid slab
        /// below it up by one. Example: orders 0,1,2,3 with the slab at 2 selected. The slabs at 0
        /// and 1 become 1 and 2, and the selected slab takes 0.
        /// </summary>
        public static void SendSlabToTheBack(IEditorContext editorContext, IViewportsRenderer renderer)
        {
            UndoAction.Run(editorContext.UndoManager, () =>
            {
                var currentOrder = editorContext.Selection.Slabs.SelectedObjects
                    .FirstOrDefault()
                    ?.Assignments.SlabOrder;

                // Only solid shapes are looked at here. The minimum is taken before the increments
                // below.
                var minSlabOrder = editorContext.ProjectContext.Model.Shapes
                    .Where(item => item.Assignments.Type == ShapeType.Solid)
                    .Min(item => item.Assignments.SlabOrder);

                var shapes = editorContext.ProjectContext.Model.Shapes
                    .Where(item => item.Assignments.Type == ShapeType.Solid)
                    .Where(item => item.Assignments.SlabOrder < currentOrder)
                    .ToList();

                if (shapes.Any() && currentOrder != null)
                {
                    foreach (var shapeModel in shapes)
                    {
                        shapeModel.Assignments.SlabOrder++;
                    }

                    var shape = editorContext.Selection.Slabs.SelectedObjects.FirstOrDefault();
                    if (shape != null)
                    {
                        shape.Assignments.SlabOrder = minSlabOrder;
                    }

                    RefreshAfterSlabOrderChange(editorContext, renderer);
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Swaps the selected slab with the solid slab exactly one order below it. With the
        /// selection at 2 and a solid slab at 1, they end at 2 and 1. If no solid slab holds
        /// currentOrder - 1, nothing changes and the lambda returns false.
        /// </summary>
        public static void SendSlabBackward(IEditorContext editorContext, IViewportsRenderer renderer)
        {
            UndoAction.Run(editorContext.UndoManager, () =>
            {
                var currentOrder = editorContext.Selection.Slabs.SelectedObjects
                    .FirstOrDefault()
                    ?.Assignments.SlabOrder;

                var shape = editorContext.ProjectContext.Model.Shapes
                    .Where(item => item.Assignments.Type == ShapeType.Solid)
                    .FirstOrDefault(item => item.Assignments.SlabOrder == currentOrder - 1);

                if (shape != null && currentOrder != null)
                {
                    shape.Assignments.SlabOrder = currentOrder.Value;

                    var selectedSlab = editorContext.Selection.Slabs.SelectedObjects.FirstOrDefault();
                    if (selectedSlab != null)
                    {
                        selectedSlab.Assignments.SlabOrder = currentOrder.Value - 1;
                    }

                    RefreshAfterSlabOrderChange(editorContext, renderer);
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Each order command calls this inside its undo action, after the orders are written and
        /// before it returns true. It marks all model geometry as invalid, redraws slabs and what
        /// depends on them, marks the slab material as invalid and refreshes the current view.
        /// </summary>
        private static void RefreshAfterSlabOrderChange(IEditorContext editorContext, IViewportsRenderer renderer)
        {
            editorContext.ModelContext.Geometry.InvalidateAll();
            renderer.RedrawSlabsAndDependencies();
            renderer.SlabsRenderer.InvalidateSlabMaterial();
            renderer.InvalidateCurrent();
        }

        /// <summary>
        /// Compares the Assignments of the solid shapes only, using the first solid shape as the
        /// reference and Equals on each later one. An empty collection, or one with no solid shape,
        /// gives true. Any single mismatch returns false at once.
        /// </summary>
        public static bool AreAssignmentsEqual(IReadOnlyCollection<ShapeModel> shapes)
        {
            ShapeAssignmentsModel actualAssignments = null;

            foreach (var shape in shapes)
            {
                if (shape.Assignments.Type != ShapeType.Solid)
                {
                    continue;
                }

                if (actualAssignments == null)
                {
                    actualAssignments = shape.Assignments;
                    continue;
                }

                if (!shape.Assignments.Equals(actualAssignments))
                {
                    return false;
                }
            }

            return true;
        }

        public static void RedrawAfterSlabChange(IViewportsRenderer renderer)
        {
            renderer.RedrawSlabsAndDependencies();
        }

        /// <summary>
        /// Returns the axis-aligned rectangle spanned by two opposite corners, whatever direction
        /// it was dragged in. The order is top-left, bottom-left, bottom-right, top-right. Example:
        /// start (4,1) and end (0,3) give (0,3), (0,1), (4,1), (4,3). With addFirstPointTwice,
        /// (0,3) is repeated at the end to close the ring.
        /// </summary>
        public static Point3D[] GetRectangleSlabVertices(Point3D startPoint, Point3D endPoint, bool addFirstPointTwice)
        {
            var p1 = new Point3D(Math.Min(startPoint.X, endPoint.X), Math.Max(startPoint.Y, endPoint.Y));
            var p2 = new Point3D(Math.Min(startPoint.X, endPoint.X), Math.Min(startPoint.Y, endPoint.Y));
            var p3 = new Point3D(Math.Max(startPoint.X, endPoint.X), Math.Max(startPoint.Y, endPoint.Y));
            var p4 = new Point3D(Math.Max(startPoint.X, endPoint.X), Math.Min(startPoint.Y, endPoint.Y));

            return addFirstPointTwice
                                ? new[] { p1, p2, p4, p3, p1 }
                                : new[] { p1, p2, p4, p3 };
        }

        /// <summary>
        /// Keeps all three coordinates when turning the devDept point into the infrastructure
        /// Point3D.
        /// </summary>
        public static CoreAssets.Infrastructure.Data.Point3D Convert(this devDept.Geometry.Point3D input)
        {
            return new CoreAssets.Infrastructure.Data.Point3D(input.X, input.Y, input.Z);
        }

        /// <summary>
        /// Builds a devDept point from X and Y only. The two-argument constructor sets no Z here.
        /// </summary>
        public static devDept.Geometry.Point3D Convert(this Point input)
        {
            return new devDept.Geometry.Point3D(input.X, input.Y);
        }

        public static devDept.Geometry.Point3D ConvertAndAddDepth(this Point input, double depth)
        {
            return new devDept.Geometry.Point3D(input.X, input.Y, depth);
        }

        /// <summary>
        /// Drops Z, so a point at (1,2,5) becomes (1,2).
        /// </summary>
        public static Point ConvertToIPoint(this devDept.Geometry.Point3D input)
        {
            return new Point(input.X, input.Y);
        }

        /// <summary>
        /// Fills the shape's assignments and adds the shape to the model. Every shape gets a new
        /// slab id, but only solid shapes get a new slab order, so other types stay out of the
        /// stacking commands.
        /// </summary>
        public static void AddNewSlabToEditor(MatsModel model, ShapeModel shape, SlabDefinitionModel slabDefinition, ShapeType shapeType)
        {
            shape.Assignments.SlabDefinition = slabDefinition;
            shape.Assignments.Type = shapeType;
            shape.Assignments.SlabId = model.GetNewSlabId();

            if (shapeType == ShapeType.Solid)
            {
                shape.Assignments.SlabOrder = model.GetNewSlabOrder();
            }

            // The definition is added only when no stored definition has the same label. The label
            // compare is an ordinal string compare, so it is case-sensitive. A null definition is
            // still assigned to the shape but is never added.
            if (slabDefinition != null && !model.SlabDefinitions.Any(item => string.Equals(item.Label, slabDefinition.Label)))
            {
                model.SlabDefinitions.Add(slabDefinition);
            }

            model.Shapes.Add(shape);
        }

        /// <summary>
        /// Collects the outline to render. A circle with both centre and radius is sampled with the
        /// settings' NumberOfPointInCircleRendering, which is not the model segment count that
        /// RebuildSlab uses. Any other shape, or a circle missing its data, uses GetAllPoints
        /// flattened to X and Y.
        /// </summary>
        public static List<Point3D> GetRenderPoints(ISettingsManager settings, ShapeModel shape, devDept.Geometry.Point3D translation = null)
        {
            var pointsToDraw = new List<Point3D>();
            
            if (shape.PolygonType == PolygonType.Circle && shape.CircleRadius != null && shape.CircleCenter != null)
            {
                var center3D = new Point3D(shape.CircleCenter.Value.X, shape.CircleCenter.Value.Y);
                pointsToDraw = EyeshotHelper.ConstructRegularPolygon(center3D, shape.CircleRadius.Value, settings.NumberOfPointInCircleRendering, 0, false);
            }
            else
            {
                pointsToDraw.AddRange(shape.GetAllPoints().Select(item => new Point3D(item.X, item.Y)));
            }

            // The optional translation shifts each returned point in place. For example, (1,1)
            // with translation (2,0,0) becomes (3,1).
            if (translation != null)
            {
                foreach (var point in pointsToDraw)
                {
                    point.X += translation.X;
                    point.Y += translation.Y;
                    point.Z += translation.Z;
                }
            }

            return pointsToDraw;
        }
        
        /// <summary>
        /// The fill is drawn only when the camera is in its default position and the context is
        /// ValidShape or Moving. The border is always drawn, after the fill. The sequence is turned
        /// into an array once so both draws share it.
        /// </summary>
        public static void DrawSlab(IEnumerable<Point3D> vertices, IEditorContext editorContext, ObjectDrawContext drawContext, ShapeType shapeType = ShapeType.Solid)
        {
            var verticesArray = vertices as Point3D[] ?? vertices.ToArray();

            if (editorContext.Editor.IsCameraInDefaultPosition() && (drawContext == ObjectDrawContext.ValidShape || drawContext == ObjectDrawContext.Moving))
            {
                DrawSlabFill(verticesArray, editorContext, drawContext, shapeType);
            }

            DrawSlabBorder(verticesArray, editorContext, drawContext);
        }

        /// <summary>
        /// Returns the points a slab would have during a drag. A circle is rebuilt around its
        /// shifted centre, or gives null when it lacks a centre or a radius. For any other shape,
        /// only points found in changedNodes are offset and the rest are kept. Example: points
        /// (0,0) and (1,0), with (1,0) changed and change (0,2), give (0,0) and (1,2).
        /// </summary>
        public static IList<Point3D> GetPoints(ISettingsManager settings, ShapeModel slab, IReadOnlyCollection<Point> changedNodes, Point change)
        {
            if (slab.PolygonType == PolygonType.Circle)
            {
                if (slab.CircleCenter != null && slab.CircleRadius != null)
                {
                    var newCenter = slab.CircleCenter.Value + change;
                    return EyeshotHelper.ConstructRegularPolygon(Convert(newCenter), slab.CircleRadius.Value, settings.NumberOfPointInCircleRendering, 0, true);
                }

                return null;
            }
            else
            {
                var slabPoints = slab.GetAllPoints();

                return slabPoints.Select(item => !changedNodes.Contains(item) ? Convert(item) : new Point3D(item.X + change.X, item.Y + change.Y)).ToList();
            }
        }

        /// <summary>
        /// Builds the drag preview and reports whether the move is allowed. If any shape fails,
        /// every outline is drawn as Invalid, not just the failing one. Null point lists from
        /// incomplete circles are skipped, and an empty collection counts as valid.
        /// </summary>
        public static bool DrawSlabOverlay(IEditorContext editorContext, ICollection<ShapeModel> shapes, IReadOnlyCollection<Point> changedNodes, Point change)
        {
            var points = new Dictionary<IList<Point3D>, bool>();

            foreach (var shape in shapes)
            {
                var allPoints = GetPoints(editorContext.Settings, shape, changedNodes, change);

                if (allPoints != null)
                {
                    var isValid = true;

                    // Circles skip the polygon and node checks. For other shapes both the polygon
                    // shape and the snapping check must pass.
                    if (shape.PolygonType != PolygonType.Circle)
                    {
                        isValid = MatsModelHelper.ValidatePolygon(allPoints) && ValidateCanMoveNodes(editorContext.Snapping, shapes, changedNodes, change);
                    }

                    // The key is the list reference returned by GetPoints, so each shape gets its
                    // own entry.
                    points[allPoints] = isValid;
                }
            }

            var areAllValid = points.All(item => item.Value);
            var drawContext = areAllValid ? ObjectDrawContext.Moving : ObjectDrawContext.Invalid;

            points.ForEachItem(item => DrawSlab(item.Key, editorContext, drawContext, ShapeType.Solid));

            return areAllValid;
        }

        /// <summary>
        /// Removes the slabs as one undoable step and then renumbers the remaining slab orders. An
        /// empty list returns at once and records no undo step.
        /// </summary>
        public static void RemoveSlabs(IEditorContext editorContext, List<ShapeModel> slabsToRemove)
        {
            if (!slabsToRemove.Any())
            {
                return;
            }

            // This Select is lazy, so the orders are read from the removed shape objects when
            // RefreshSlabsOrders enumerates them.
            var slabsToRemoveOrders = slabsToRemove.Select(item => item.Assignments.SlabOrder);

            UndoAction.Run(editorContext.UndoManager, () =>
            {
                editorContext.ProjectContext.Model.Shapes.RemoveFast(slabsToRemove);
                editorContext.ProjectContext.Model.RefreshSlabsOrders(slabsToRemoveOrders);
            });

            // Clearing the selection and rebuilding the snapping cache happen outside the undo
            // action, after the removal has run.
            editorContext.Selection.Slabs.ClearAll();

            editorContext.Snapping.Cache.UpdateSnappingCache(editorContext.ProjectContext);
        }

        /// <summary>
        /// Draws the outline being entered as an open polyline in the Adding style, so no segment
        /// joins the last vertex back to the first.
        /// </summary>
        public static void DrawPolygonBorderWhileDrawing(IEnumerable<Point3D> vertices, IEditorContext editorContext)
        {
            var verticesArray = vertices as Point3D[] ?? vertices.ToArray();

            DrawSlabBorder(verticesArray, editorContext, ObjectDrawContext.Adding, false);
        }

        /// <summary>
        /// Decides whether a split line counts as hitting the shape. A shape that does not
        /// intersect the splitting polygons gives false. If both endpoints are collinear with a
        /// segment of the outer contour (polygon 0), the result is true. If either endpoint is
        /// strictly inside, meaning HitTest passes and it is not an outer vertex, the result is
        /// true only when the other endpoint is collinear with the outer contour. If both endpoints
        /// are strictly inside, the result is false. If neither endpoint is strictly inside, the
        /// result is true.
        /// </summary>
        public static bool MyHitTest(PolygonData splittingPolygons, ShapeModel item, Point splitStartPoint, Point splitEndPoint)
        {
            if (!BooleanOperationsHelper.Intersects(item, splittingPolygons))
            {
                return false;
            }

            if (MyIsCollinear(item.GetPolygon(0), splitStartPoint) && MyIsCollinear(item.GetPolygon(0), splitEndPoint))
            {
                return true;
            }

            // A set of the outer vertices, so that endpoints sitting exactly on a vertex are not
            // treated as inside.
            var outerContourHashSet = item.GetPolygon(0).Points2D.ToHashSet();

            if (HitTest(item, splitStartPoint) && !outerContourHashSet.Contains(splitStartPoint) ||
                HitTest(item, splitEndPoint) && !outerContourHashSet.Contains(splitEndPoint))
            {
                if (!HitTest(item, splitStartPoint) || outerContourHashSet.Contains(splitStartPoint))
                {
                    if (MyIsCollinear(item.GetPolygon(0), splitStartPoint))
                    {
                        return true;
                    }
                }

                if (!HitTest(item, splitEndPoint) || outerContourHashSet.Contains(splitEndPoint))
                {
                    if (MyIsCollinear(item.GetPolygon(0), splitEndPoint))
                    {
                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects a drag that would bring a moved node within snapping distance of a node that
        /// stays put. Moves of length 1.0E-4 or less are always accepted.
        /// </summary>
        public static bool ValidateCanMoveNodes(SnappingProvider snapping, ICollection<ShapeModel> shapes, IReadOnlyCollection<Point> changedNodes, Point change)
        {
            if (change.ToVector().Length <= 1.0E-4)
            {
                return true;
            }

            var snappingDistance = snapping.GetDistance();
            foreach (var shape in shapes)
            {
                var points = shape.GetAllPoints()
                    .OrderBy(item => item.X)
                    .ThenBy(item => item.Y)
                    .ToList();

                // The nodes that stay put are worked out per shape. The loop below still tests
                // every changed node, not only those on this shape.
                var movedNodes = changedNodes.Where(item => points.Contains(item)).ToList();
                var withoutMovedNodes = points.ToHashSet();
                withoutMovedNodes.ExceptWith(movedNodes);

                foreach (var item in changedNodes)
                {
                    var movedItem = item + change;
                    // Any point found within snappingDistance of a moved node's target makes the
                    // whole move invalid.
                    var foundPoint = SnappingProviderHelper.FindPointOnAnyRouting(withoutMovedNodes.ToList(), new CoreAssets.Infrastructure.Data.Point3D(movedItem.X, movedItem.Y), snappingDistance);
                    if (foundPoint != null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The border colour follows the draw context, and any context not listed gets the invalid
        /// colour. Moving uses its own line thickness, while every other context uses the Add
        /// thickness. When drawClosed is true, n vertices give n segments, the last joining back to
        /// vertex 0. Otherwise n-1 segments are drawn. For example, four vertices give four closed
        /// or three open segments.
        /// </summary>
        private static void DrawSlabBorder(Point3D[] vertices, IEditorContext editorContext, ObjectDrawContext drawContext, bool drawClosed = true)
        {
            var editor = editorContext.Editor;
            var renderContext = editor.renderContext;

            Color borderColor;
            switch (drawContext)
            {
                case ObjectDrawContext.ValidShape:
                    borderColor = RendererConstants.ValidSlabBorderColor;
                    break;
                case ObjectDrawContext.Hover:
                    borderColor = RendererConstants.HoveredSlabBorderColor;
                    break;
                case ObjectDrawContext.Moving:
                    borderColor = RendererConstants.MoveSlabBorderColor;
                    break;
                case ObjectDrawContext.Adding:
                    borderColor = RendererConstants.AddSlabBorderColor;
                    break;
                default:
                    borderColor = RendererConstants.InvalidSlabBorderColor;
                    break;
            }

            renderContext.SetColorWireframe(borderColor, false);
            renderContext.SetLineSizeExt(drawContext == ObjectDrawContext.Moving ? RendererConstants.MoveSlabBorderThickness : RendererConstants.AddSlabBorderThickness);

            for (var i = 0; i < vertices.Length; i++)
            {
                if (drawClosed || i != vertices.Length - 1)
                {
                    renderContext.DrawLine(editor.WorldToScreen(vertices[i]), editor.WorldToScreen(vertices[i == vertices.Length - 1 ? 0 : i + 1]));
                }
            }
        }

        /// <summary>
        /// Reports whether the point is collinear with any segment of the polygon, as judged by
        /// SegmentGeometry.IsCollinear.
        /// </summary>
        private static bool MyIsCollinear(PolygonData polygonData, Point point)
        {
            return polygonData.Segments.Any(item => SegmentGeometry.IsCollinear(item, point, true));
        }

        /// <summary>
        /// A shape with no polygons never contains a point. Otherwise the point is turned into a
        /// SqlGeometry and tested.
        /// </summary>
        private static bool HitTest(ShapeModel shapeGeometryData, Point point)
        {
            if (!shapeGeometryData.Polygons.Any())
            {
                return false;
            }

            var geometry = ConstructGeometry(point.X, point.Y);

            return HitTest(shapeGeometryData, geometry);
        }

        /// <summary>
        /// The point must lie in polygon 0 and in none of the polygons after it. With a single
        /// polygon, the outer test alone decides.
        /// </summary>
        private static bool HitTest(ShapeModel shapeGeometryData, SqlGeometry pointGeometry)
        {
            // STContains gives a null SqlBoolean when the two SRIDs differ, and reading Value then
            // throws. So the polygons must share the SRID 0 set in ConstructGeometry.
            var contains = shapeGeometryData.GetPolygon(0).SqlGeometry.STContains(pointGeometry).Value;
            
            if (shapeGeometryData.PolygonsCount == 1)
            {
                return contains;
            }

            return contains && !shapeGeometryData.Polygons.Skip(1).Any(item => item.SqlGeometry.STContains(pointGeometry).Value);
        }

        /// <summary>
        /// Builds a single point geometry with SRID 0 for the containment tests.
        /// </summary>
        private static SqlGeometry ConstructGeometry(double coordinateX, double coordinateY)
        {
            var sqlGeometryBuilder = new SqlGeometryBuilder();
            sqlGeometryBuilder.SetSrid(0);

            MyAddGeometry(sqlGeometryBuilder, coordinateX, coordinateY);

            return sqlGeometryBuilder.ConstructedGeometry;
        }

        /// <summary>
        /// The builder needs BeginGeometry, BeginFigure, EndFigure and EndGeometry in this order
        /// before ConstructedGeometry can be read.
        /// </summary>
        private static void MyAddGeometry(SqlGeometryBuilder sqlGeometryBuilder, double coordinateX, double coordinateY)
        {
            sqlGeometryBuilder.BeginGeometry(OpenGisGeometryType.Point);
            sqlGeometryBuilder.BeginFigure(coordinateX, coordinateY);
            sqlGeometryBuilder.EndFigure();
            sqlGeometryBuilder.EndGeometry();
        }
    }
}
