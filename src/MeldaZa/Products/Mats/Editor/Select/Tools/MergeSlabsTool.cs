/*
 * Merges the slabs selected in the mats editor: overlapping solids are unioned into new solids,
 * overlapping openings likewise, and solids cut by openings are replaced by the pieces that
 * remain. When the tool is enabled, it merges at once if the selection leaves no choice to make
 * (only openings, a single solid, or assignments that MatsSlabsHelper reports as equal). Otherwise
 * it prompts for a click on the reference solid, whose assignments and slab order the new solids
 * take. MergeSlabs drives the work: InitializeMerge fills the working lists, then MyCombineShapes
 * and MyHandleSolidsIntersectingWithOpenings fill four result lists, which are applied to the
 * model in one editor edit. Afterwards it refreshes selection, snapping and rendering, and the
 * tool switches itself off through Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using Point = System.Drawing.Point;
using Region = devDept.Eyeshot.Entities.Region;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    internal sealed class MergeSlabsTool : MatsEditorTool, IMergeSlabsTool
    {
        #region Members

        /// <summary>
        /// Called after a merge so that select contexts depending on the slab selection recompute
        /// their state.
        /// </summary>
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        bool isEnabled;
        /// <summary>
        /// Slab order of the reference solid. New solids are placed at this order and the shapes
        /// above it are shifted to make room.
        /// </summary>
        int referenceSlabOrder;
        /// <summary>
        /// Working set of solids for the current merge. MyHandlePolygonsToRemove replaces this list
        /// and MyHandlePolygonsToAdd extends it, so after combining it holds the solids that
        /// currently exist.
        /// </summary>
        List<ShapeModel> selectedSolids;
        /// <summary>
        /// Working set of openings, kept in the same way as selectedSolids.
        /// </summary>
        List<ShapeModel> selectedOpenings;
        /// <summary>
        /// Result lists filled during a merge and applied inside the editor edit. InitializeMerge
        /// clears them at the start of each merge.
        /// </summary>
        private readonly List<ShapeModel> solidsToAdd = new List<ShapeModel>();
        private readonly List<ShapeModel> solidsToRemove = new List<ShapeModel>();
        private readonly List<ShapeModel> openingsToAdd = new List<ShapeModel>();
        private readonly List<ShapeModel> openingsToRemove = new List<ShapeModel>();
        /// <summary>
        /// Copy of the reference solid's assignments, copied onto every new solid. It is copied
        /// into rather than referenced, so later edits to the reference shape do not reach it.
        /// </summary>
        private readonly ShapeAssignmentsModel lastSelectedSlabAssignments = new ShapeAssignmentsModel { UndoEnabled = false };

        #endregion

        #region Construction

        /// <param name="services">Various services provided by tools runtime.</param>
        public MergeSlabsTool(IToolServices services, IContextsSelectStateInvalidator contextsSelectStateInvalidator)
            : base(services)
        {
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
        }

        #endregion

        #region IMergeSlabsTool Implementation

        /// <inheritdoc/>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                // Setting the same value again is a no-op, so activation logic runs only on a real
                // change.
                if (isEnabled != value)
                {
                    isEnabled = value;
                    bool toolActivated = false;
                    if (isEnabled)
                    {
                        // HandleActivation returns true when it has already queued an automatic
                        // merge, in which case no reference pick is needed.
                        toolActivated = HandleActivation();
                    }

                    // show dynamic input
                    if (!toolActivated && value)
                    {
                        // Shows the "select reference object" prompt only when enabling and no
                        // automatic merge was queued. Disabling, or an automatic merge, hides the
                        // prompt.
                        SetupDynamicInputRegular(Strings.StringSelectReferenceObject, value, true, false);
                    }
                    else
                    {
                        DeactivateDynamicInput();
                    }
                }
            }
        }
        #endregion

        #region Overrides of MatsEditorTool

        /// <inheritdoc/>
        public override void Cancel()
        {
            base.Cancel();
            DeactivateDynamicInput();
            Editor?.Invalidate();

            // Asks the message bus to toggle this tool, which is how a finished or cancelled merge
            // turns the tool off.
            Services.MessageBus.RequestToggleTool(this);
        }

        /// <inheritdoc/>
        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            //keep this. It is the default implementation
            base.HandleMouseDown(args, screenPosition, planePosition);
            if (CanHandleUserInput(true) == false)
            {
                return;
            }

            if (TryCancel(args))
            {
                return;
            }

            if (args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // Stays null unless the click hits a selected slab, and the null check below then
            // skips the merge.
            var entity = (ShapeModel)default;
            var planeRefPoint = new Point2D(planePosition.X, planePosition.Y);

            // Collects every selected slab region on the slabs layer that contains the clicked
            // plane point.
            var foundSlab = Editor.Entities.Where(item => string.Equals(item.LayerName, BaseRenderer.SlabsLayer))
                .Select(item => (Region)item)
                .Where(region => EditorContext.Selection.Slabs.SelectedObjects.Contains(region.EntityData) && region.IsPointInside(planeRefPoint)).ToList();

            if (foundSlab.Any())
            {
                // When several selected slabs overlap at the click, the one with the highest
                // SlabOrder becomes the reference. For example, with orders 2 and 5 under the
                // cursor, the slab with order 5 is chosen.
                entity = foundSlab.MaxBy(slab => ((ShapeModel)slab.EntityData).Assignments.SlabOrder).EntityData as ShapeModel;
            }

            // The reference must be a solid, and at least two slabs must be selected, or there is
            // nothing to merge into.
            if (!(entity is null) && entity.Assignments.Type == ShapeType.Solid && EditorContext.Selection.Slabs.SelectedObjects.Count > 1)
            {
                // Surface loads are cleared first so that loads from an earlier reference cannot
                // survive CopyFrom.
                lastSelectedSlabAssignments.ClearSurfaceLoads();
                lastSelectedSlabAssignments.CopyFrom(entity.Assignments);
                referenceSlabOrder = entity.Assignments.SlabOrder;
                MergeSlabs();
            }
        }

        /// <inheritdoc/>
        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            var cancelled = base.TryCancel(args);
            // The mouse event is marked handled whether or not it cancelled, so the click does not
            // pass on to other handlers.
            args.Handled = true;
            return cancelled;
        }
        #endregion

        #region Helpers
        private bool HandleActivation()
        {
            var selection = EditorContext.Selection.Slabs;
            const bool toolActivated = false;
            if (!selection.Any)
            {
                return toolActivated;
            }

            // These cases need no user choice: all openings, exactly one solid, or matching
            // assignments. Any other selection returns false and waits for a reference click.
            if (selection.SelectedObjects.All(item => item.Assignments.Type == ShapeType.Opening)
                || selection.SelectedObjects.Count(item => item.Assignments.Type == ShapeType.Solid) == 1
                || MatsSlabsHelper.AreAssignmentsEqual(selection.SelectedObjects))
            {
                // The merge is queued on the application thread rather than run inside the setter,
                // then Cancel turns the tool off.
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    // The first solid gives the assignments and order. With only openings there is
                    // no solid, so lastSelectedSlabAssignments and referenceSlabOrder keep their
                    // previous values.
                    var solid = selection.SelectedObjects.FirstOrDefault(item => item.Assignments.Type == ShapeType.Solid);
                    if (solid != null)
                    {
                        lastSelectedSlabAssignments.CopyFrom(solid.Assignments);
                        referenceSlabOrder = solid.Assignments.SlabOrder;
                    }
                    MergeSlabs();
                    Cancel();
                });
                return true;
            }
            return false;
        }

        private void MergeSlabs()
        {
            bool shouldUpdateModelAfterMerge;
            try
            {
                InitializeMerge();
                // Coordinates are cleaned before any boolean operation runs on the shapes.
                MatsModelHelper.CleanupCoordinates(Project);
                bool shouldUpdateModel = MyCombineShapes(selectedSolids, ShapeType.Solid);
                // The non-short-circuit | makes each step run even when an earlier one already
                // reported a change. With ||, a change among solids would skip merging openings.
                shouldUpdateModelAfterMerge = shouldUpdateModel | MyCombineShapes(selectedOpenings, ShapeType.Opening);
                // Runs after both combine steps so that it sees the merged solids and openings in
                // the working lists.
                shouldUpdateModelAfterMerge = shouldUpdateModelAfterMerge | MyHandleSolidsIntersectingWithOpenings();
            }
            catch (Exception exception)
            {
                // Any geometry failure, including the InvalidGeometryOperationResultException
                // thrown by the helpers, is reported and leaves the model untouched, because
                // nothing is applied before the edit below.
                Services.Editor.HandleException(exception);
                return;
            }

            if (shouldUpdateModelAfterMerge == false)
            {
                return;
            }

            // Any edit the application has in progress is finished before the merge edit starts.
            Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
            Services.Editor.Edit(
                () =>
                {
                    var selectedObjects = EditorContext.Selection.Slabs.SelectedObjects.ToList();
                    // Unselected shapes at or above the reference order are pushed up by the
                    // number of removed solids, leaving room at referenceSlabOrder. For example,
                    // with reference 3 and 2 removed solids, shapes at orders 3 and 4 move to 5
                    // and 6.
                    var lastSlabs = Project.Model.Shapes.Except(selectedObjects).Except(solidsToAdd)
                        .Where(item => item.Assignments.SlabOrder >= referenceSlabOrder);
                    lastSlabs.ForEachItem(item => item.Assignments.SlabOrder += solidsToRemove.Count());

                    // Pieces whose area is at or below MinimumPolygonArea are dropped and never
                    // added to the model.
                    var finalSolidsToAdd = solidsToAdd.Where(item => item.Area > MatsGeometryHelper.MinimumPolygonArea).ToList();
                    foreach (var polygon in finalSolidsToAdd)
                    {
                        polygon.Assignments.CopyFrom(lastSelectedSlabAssignments);
                        // Each surviving new solid takes the reference assignments and slab
                        // definition.
                        MatsSlabsHelper.AddNewSlabToEditor(EditorContext.ProjectContext.Model, polygon, lastSelectedSlabAssignments.SlabDefinition, ShapeType.Solid);
                    }

                    finalSolidsToAdd = openingsToAdd.Where(item => item.Area > MatsGeometryHelper.MinimumPolygonArea).ToList();
                    foreach (var polygon in finalSolidsToAdd)
                    {
                        // Interior polygons arrive here still carrying their solid type, so the
                        // type is forced to Opening before they are added.
                        polygon.Assignments.Type = ShapeType.Opening;
                        MatsSlabsHelper.AddNewSlabToEditor(EditorContext.ProjectContext.Model, polygon, null, ShapeType.Opening);
                    }

                    var slabsToRemove = new List<ShapeModel>(solidsToRemove);
                    // Union also removes duplicates, since the same opening can be queued for
                    // removal once per solid it cuts.
                    slabsToRemove = slabsToRemove.Union(openingsToRemove).ToList();

                    MatsSlabsHelper.RemoveSlabs(EditorContext, slabsToRemove);

                    // This covers all new solids, including those below the minimum area that were
                    // not added.
                    solidsToAdd.ForEach(item => { item.Assignments.SlabOrder = referenceSlabOrder; });

                    EditorContext.ModelContext.Geometry.Update(solidsToAdd.Union(openingsToAdd), openingsToRemove.Union(solidsToRemove));

                    var allElements = Project.Model.Shapes.ToList();
                    // Orders are then renumbered 1, 2, 3, … in their sorted order, removing the
                    // gaps and duplicates left by the shift. For example, orders 1, 3, 3, 5, 6
                    // become 1 through 5.
                    allElements.Sort((x, y) => x.Assignments.SlabOrder.CompareTo(y.Assignments.SlabOrder));
                    var index = 1;
                    foreach (var shape in allElements)
                    {
                        shape.Assignments.SlabOrder = index;
                        index++;
                    }

                    EditorContext.Selection.Slabs.ClearAll();
                    // The new shapes become the selection, so the result of the merge is shown
                    // selected.
                    EditorContext.Selection.Slabs.AddSelected(openingsToAdd.Union(solidsToAdd));
                });
            Services.MessageBus.NotifyEditorSlabsSelectionChanged();
            contextsSelectStateInvalidator.Invalidate(EditorContext, false);
            EditorContext.SnappingCache.UpdateSnappingCache(Project);
            Renderer.RedrawNodesAndAssignments();
            Renderer.RedrawSlabsAndDependencies();
            Cancel();
        }

        private void InitializeMerge()
        {
            // Only shapes with at least one polygon take part. Shapes without one are left out of
            // both lists.
            selectedSolids = EditorContext.Selection.Slabs.SelectedObjects
                .Where(item => item.Assignments.Type == ShapeType.Solid && item.Polygons.Any()).ToList();
            selectedOpenings = EditorContext.Selection.Slabs.SelectedObjects
                .Where(item => item.Assignments.Type == ShapeType.Opening && item.Polygons.Any()).ToList();
            solidsToAdd.Clear();
            solidsToRemove.Clear();
            openingsToAdd.Clear();
            openingsToRemove.Clear();
        }

        private bool MyCombineShapes(List<ShapeModel> polygonsToCombine, ShapeType shapesType)
        {
            int initialPolygonsToCombineCount = polygonsToCombine.Count;
            // Fewer than two shapes cannot merge, so the model is reported unchanged.
            if (initialPolygonsToCombineCount < 2)
            {
                return false;
            }

            polygonsToCombine = MyRemoveCompletelyOverlappedPolygons(polygonsToCombine, shapesType);
            // Circles are unioned as simple polygons, and collinear points are removed
            // (strictlySimple true, preserveCollinear false).
            List<ShapeModel> combinedPolygons = PerformUnion(polygonsToCombine, true, false)?.ToList();

            if (combinedPolygons == null)
            {
                // A null result means BooleanOperationsHelper.Union failed, and the whole merge is
                // aborted through MergeSlabs' catch.
                throw new InvalidGeometryOperationResultException("{C0A8F154-3B14-4AA2-B0B7-4163798FFB13}", Component.GUI);
            }

            // Polygons lying inside other union results are split off. For solids they become
            // openings in MyHandleInteriorPolygons.
            var interiorPolygons = MyGetInteriorPolygons(combinedPolygons);
            combinedPolygons = combinedPolygons.Except(interiorPolygons).ToList();

            // The comparison uses the count before overlapped polygons were dropped. For example,
            // 3 inputs where one lies inside another and the other two are disjoint give 2
            // results, which counts as a change.
            if (!MyCheckIfModelHasChanged(initialPolygonsToCombineCount, combinedPolygons.Count))
            {
                return false;
            }

            // Inputs that come out of the union unchanged are taken out of both lists, so they are
            // neither removed nor re-added.
            MyCleanUpPolygonsLists(polygonsToCombine, combinedPolygons);

            MyHandlePolygonsToRemove(polygonsToCombine, shapesType);

            MyHandlePolygonsToAdd(combinedPolygons, shapesType);

            MyHandleInteriorPolygons(interiorPolygons, shapesType);

            return true;
        }

        private bool MyHandleSolidsIntersectingWithOpenings()
        {
            // Without both a solid and an opening there is nothing to cut.
            if (selectedSolids.Any() == false || selectedOpenings.Any() == false)
            {
                return false;
            }

            var polygonsToAdd = new List<ShapeModel>();
            var hasChanges = false;
            foreach (var opening in selectedOpenings.ToList())
            {
                // An opening that sits inside one solid as a single hole is left as it is and
                // taken out of the cutting step.
                if (MyIsOpeningCompletelyInside(opening, selectedSolids))
                {
                    selectedOpenings.Remove(opening);
                }
            }

            foreach (var solid in selectedSolids)
            {
                // A solid covered by the openings is removed outright, with no pieces left.
                if (GeometryHelper.IsPolygonInside(solid.Polygon, selectedOpenings.Select(item => item.Polygon)))
                {
                    solidsToRemove.Add(solid);
                    hasChanges = true;
                    continue;
                }

                var intersections = BooleanOperationsHelper.Intersection(solid, selectedOpenings);
                if (intersections.Any())
                {
                    hasChanges = true;
                    MyHandleIntersections(solid, polygonsToAdd, selectedOpenings);
                }
            }

            if (hasChanges)
            {
                MyUpdateShapesToAdd(polygonsToAdd);
            }

            return hasChanges;
        }

        /// <summary>
        /// Drops every polygon that lies inside the others and queues it for removal. The
        /// comparison set shrinks as polygons are dropped, so of two identical polygons the first
        /// is dropped and the second, compared without it, is kept.
        /// </summary>
        private List<ShapeModel> MyRemoveCompletelyOverlappedPolygons(IList<ShapeModel> polygons, ShapeType shapesType)
        {
            var iterationPolygons = polygons.ToList();
            var polygonsToRemove = new List<ShapeModel>();
            foreach (var loopPolygon in polygons)
            {
                var otherPolygons = iterationPolygons.Where(item => item != loopPolygon).ToList();
                if (GeometryHelper.IsPolygonInside(loopPolygon.Polygon, otherPolygons.Select(item => item.Polygon)))
                {
                    iterationPolygons.Remove(loopPolygon);
                    polygonsToRemove.Add(loopPolygon);
                }
            }

            MyHandlePolygonsToRemove(polygonsToRemove, shapesType);
            return iterationPolygons;
        }

        /// <summary>
        /// Unions the polygons in place through a PolygonData list. Circles that touch no other
        /// polygon are not unioned and are returned unchanged next to the union result.
        /// </summary>
        private IEnumerable<ShapeModel> PerformUnion(IList<ShapeModel> polygons, bool strictlySimple, bool preserveCollinear)
        {
            var polygonsToAdd = new List<ShapeModel>();
            var cuttingCircles = new List<ShapeModel>();
            var iterationPolygons = polygons.ToList();
            foreach (var loopPolygon in polygons)
            {
                // Compared against iterationPolygons, so circles already set aside no longer count
                // as intersecting partners.
                var otherPolygons = iterationPolygons.Where(item => item != loopPolygon).Select(item => item.Polygon);
                var polygonHasIntersections = BooleanOperationsHelper.Intersects(ShapeData.AsShape(otherPolygons), loopPolygon.Polygon);
                if (loopPolygon.PolygonType == PolygonType.Circle && !polygonHasIntersections)
                {
                    cuttingCircles.Add(loopPolygon);
                    iterationPolygons.Remove(loopPolygon);
                    continue;
                }

                polygonsToAdd.Add(loopPolygon);
            }

            if (polygonsToAdd.Any() == false)
            {
                // Every polygon was a free-standing circle, so there is nothing to union and the
                // circles are returned as they are.
                return cuttingCircles;
            }

            var data = new List<PolygonData>(polygonsToAdd.Select(item => item.Polygon).ToList());
            var unionResult = BooleanOperationsHelper.Union(data, strictlySimple, preserveCollinear);

            // BooleanOperationsHelper.Union reports failure with false and leaves its result in
            // data. The caller treats null as failure.
            if (unionResult == false)
            {
                return null;
            }

            //Remove extra collinear points. Cleanup must be done before finding interior polygons
            if (!preserveCollinear)
            {
                RemoveCollinearPoints(data);
            }

            var combinedShapes = new List<ShapeModel>();
            data.ForEachItem(item => { combinedShapes.Add(new ShapeModel(item)); });
            // The union results are wrapped as new ShapeModels. The set-aside circles are kept as
            // the original objects.
            return combinedShapes.Union(cuttingCircles);
        }

        private static void RemoveCollinearPoints(List<PolygonData> polygons)
        {
            foreach (var polygon in polygons)
            {
                var cleanedUpPoints = polygon.Points2D.ToList();
                cleanedUpPoints = PointsConverter.RemoveClosingDuplicate(cleanedUpPoints);
                // Points closer to collinear than the 0.001 tolerance are dropped by
                // SimplifyPolygon.
                var pointsWithoutCollinear = GeometryHelper.SimplifyPolygon(cleanedUpPoints, 0.001);

                // A polygon is rebuilt only if something was removed and at least three points
                // remain. Otherwise it is left as it was.
                if (pointsWithoutCollinear.Count > 2 && pointsWithoutCollinear.Count != cleanedUpPoints.Count)
                {
                    polygon.Reconstruct(pointsWithoutCollinear);
                }
            }
        }

        /// <summary>
        /// Returns each combined polygon that GeometryHelper.IsPolygonInside reports as inside the
        /// other combined polygons.
        /// </summary>
        private static List<ShapeModel> MyGetInteriorPolygons(List<ShapeModel> combinedPolygons)
        {
            var interiorPolygons = new List<ShapeModel>();
            foreach (var loopPolygon in combinedPolygons)
            {
                var otherPolygons = combinedPolygons.Where(item => item != loopPolygon).Select(item => item.Polygon).ToList();
                if (GeometryHelper.IsPolygonInside(loopPolygon.Polygon, otherPolygons))
                {
                    interiorPolygons.Add(loopPolygon);
                }
            }

            return interiorPolygons;
        }

        /// <summary>
        /// Reports a change whenever the number of shapes differs before and after combining.
        /// </summary>
        private static bool MyCheckIfModelHasChanged(int polygonsToCombineCount, int combinedPolygonsCount)
        {
            return !(polygonsToCombineCount == combinedPolygonsCount);
        }

        private static void MyCleanUpPolygonsLists(IList<ShapeModel> polygonsToCombine, List<ShapeModel> combinedPolygons)
        {
            // Iterates a copy so that items can be removed from polygonsToCombine during the loop.
            foreach (var loopPolygon in polygonsToCombine.ToList())
            {
                // Only the first output whose polygon equals the input is removed, so duplicate
                // outputs are each matched to a separate input.
                var polygonToRemove =
                    combinedPolygons.FirstOrDefault(item => item.Polygon.Equals(loopPolygon.Polygon));
                if (polygonToRemove == null)
                {
                    continue;
                }

                combinedPolygons.Remove(polygonToRemove);
                polygonsToCombine.Remove(loopPolygon);
            }
        }

        /// <summary>
        /// Queues shapes for deletion and takes them out of the working set, so later steps no
        /// longer process them.
        /// </summary>
        private void MyHandlePolygonsToRemove(IReadOnlyList<ShapeModel> polygons, ShapeType shapesType)
        {
            if (polygons.Any() == false)
            {
                return;
            }

            if (shapesType == ShapeType.Solid)
            {
                solidsToRemove.AddRange(polygons);
                selectedSolids = selectedSolids.Except(polygons).ToList();
            }
            else
            {
                openingsToRemove.AddRange(polygons);
                selectedOpenings = selectedOpenings.Except(polygons).ToList();
            }
        }

        private void MyHandlePolygonsToAdd(List<ShapeModel> combinedPolygons, ShapeType shapesType)
        {
            // Validation runs before the shapes are queued, so an invalid polygon aborts the merge
            // without leaving partial results.
            MyValidatePolygons(combinedPolygons);
            if (shapesType == ShapeType.Solid)
            {
                solidsToAdd.AddRange(combinedPolygons);
                selectedSolids.AddRange(combinedPolygons);
            }
            else
            {
                openingsToAdd.AddRange(combinedPolygons);
                selectedOpenings.AddRange(combinedPolygons);
            }
        }

        private void MyHandleInteriorPolygons(List<ShapeModel> interiorPolygons, ShapeType shapesType)
        {
            // Interior polygons are turned into openings only when solids are combined. Holes left
            // by combining openings are discarded.
            if (shapesType == ShapeType.Solid)
            {
                MyValidatePolygons(interiorPolygons);
                openingsToAdd.AddRange(interiorPolygons);
                selectedOpenings.AddRange(interiorPolygons);

                interiorPolygons.ForEachElement(item => item.Assignments.Type == ShapeType.Opening);
            }
        }

        private void MyValidatePolygons(List<ShapeModel> polygons)
        {
            // Each polygon loses consecutive points within 1e-05, is rebuilt, and must then be
            // free of self-intersections, or the merge throws.
            for (var i = polygons.Count - 1; i >= 0; i--)
            {
                var polygon = polygons[i];
                var points = polygon.Polygon.Points2D.ToList();
                PointsConverter.RemoveConsecutiveDuplicates(points, 1e-05);
                polygon.Polygon.Reconstruct(points);

                if (BooleanOperationsHelper.HasNoSelfIntersections(polygon.Polygon) == false)
                {
                    throw new InvalidGeometryOperationResultException("{E95AE2A0-6183-4A6E-BCA9-B490A3FEDC9B}", Component.GUI);
                }
            }
        }

        /// <summary>
        /// Returns true for the first solid that contains the opening and, once the opening is
        /// subtracted from a copy, has exactly one opening node in its polygon hierarchy. A failed
        /// subtraction moves on to the next solid.
        /// </summary>
        private static bool MyIsOpeningCompletelyInside(ShapeModel opening, IList<ShapeModel> solids)
        {
            foreach (var item in solids)
            {
                if (!GeometryHelper.IsPolygonInside(opening.Polygon, item.Polygon))
                {
                    continue;
                }

                // A copy is used so that the test subtraction does not change the real solid.
                var temp = new ShapeModel(item);
                if (!BooleanOperationsHelper.Subtract(temp, opening.Polygon))
                {
                    continue;
                }

                var nodes = temp.Polygons.AsHierarchy(item => item, item => item.ParentPolygon).Flatten().ToList();

                if (nodes.Count(item => item.Entity.IsOpening) == 1)
                {
                    return true;
                }
            }

            return false;
        }

        private void MyHandleIntersections(ShapeModel solid, List<ShapeModel> newSolids, IList<ShapeModel> openings)
        {
            // Each opening that overlaps this solid is queued for removal, because its area is
            // absorbed into the cut.
            foreach (var item in openings)
            {
                var splittedOpenings =
                    BooleanOperationsHelper.Intersection(item, solid);
                if (splittedOpenings != null && splittedOpenings.Any())
                {
                    openingsToRemove.Add(item);
                }
            }

            solidsToRemove.Add(solid);

            // The solid is replaced by a copy with all remaining openings subtracted. Each
            // resulting polygon becomes a separate new solid.
            var clone = new ShapeModel(solid);
            if (
                !BooleanOperationsHelper.Subtract(clone,
                    openings.Select(item => item.Polygon)))
            {
                throw new InvalidGeometryOperationResultException("{223F73C5-ED26-4D13-B4B8-E7EED9D4CA2A}", Component.GUI);
            }

            newSolids.AddRange(clone.Polygons.Select(item => new ShapeModel(item)));
        }

        private void MyUpdateShapesToAdd(List<ShapeModel> newSolids)
        {
            // Combined shapes that have since been cut or removed are taken out of the add lists,
            // matched by equal polygons, before the cut pieces are added.
            MyRemoveEqualPolygonsFromList(solidsToAdd, solidsToRemove);
            MyRemoveEqualPolygonsFromList(openingsToAdd, openingsToRemove);
            solidsToAdd.AddRange(newSolids);
        }

        private static void MyRemoveEqualPolygonsFromList(List<ShapeModel> polygons, List<ShapeModel> polygonsToRemove)
        {
            // For each removed shape, at most one add-list entry with an equal polygon is dropped.
            foreach (var loopPolygonToRemove in polygonsToRemove)
            {
                var polygonToRemove = polygons.FirstOrDefault(item => item.Polygon.Equals(loopPolygonToRemove.Polygon));
                if (polygonToRemove != null)
                {
                    polygons.Remove(polygonToRemove);
                }
            }
        }

        #endregion
    }
}
