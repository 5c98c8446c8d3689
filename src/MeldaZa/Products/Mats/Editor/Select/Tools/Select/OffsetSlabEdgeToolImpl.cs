/*
 * Lets the user drag one edge of the single selected slab outline, as one of the tools run side by
 * side. A left press within the snap distance of an edge picks that edge, records the press as the
 * base point and starts relative dynamic input. Mouse moves then store the snapped cursor as the
 * final point. A release after movement, or a committed typed coordinate, goes to
 * HandleInputPoint, while a release without movement cancels. The preview and the commit both
 * build their points with GetModifiedPoints, so the committed outline matches what was drawn.
 * PrepareForWork reads the selection again on each event and cancels a drag once the selection no
 * longer qualifies.
 */
namespace MeldaZa.Products.Mats.Editor.Select.Tools.Select
{
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.Geometry.Data;
    using MeldaZa.CoreAssets.Geometry.Helpers;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Slabs;
    using MeldaZa.Products.Mats.Editor.Select.Tools;
    using MeldaZa.Products.Mats.Model;
    using static devDept.Eyeshot.Environment;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Point = System.Drawing.Point;
    using Point3D = devDept.Geometry.Point3D;

    /// <summary>
    /// Drags one edge of the single selected non-circular slab outline along its normal: both
    /// corners of the edge move by the cursor's offset across the edge, and the rebuilt outline is
    /// committed as one editor edit.
    /// </summary>
    internal sealed class OffsetSlabEdgeToolImpl : MatsEditorTool, IMultiToolChild
    {
        /// <summary>
        /// Only its IsEnabled flag is read: edge dragging is off while the model move tool is on.
        /// </summary>
        private readonly IMoveModelTool moveModelTool;
        /// <summary>
        /// The outline corners as 3D points, one edge between each neighbouring pair;
        /// InvalidateContext refills it from the selected polygon.
        /// </summary>
        private readonly List<Point3D> polygonPoints = new List<Point3D>();
        private PolygonData selectedPolygon;
        /// <summary>
        /// -1 means no edge is picked; IsWorking is derived from this field alone, so it also
        /// serves as the drag flag.
        /// </summary>
        private int selectedEdgeIndex = -1;
        /// <summary>
        /// The press position; the offset is the final point minus this one.
        /// </summary>
        private Point3D basePoint;
        private Point3D finalPoint;
        /// <summary>
        /// Set once the cursor has moved during the drag, and used on release to tell a drag from a
        /// plain click.
        /// </summary>
        private bool moving;

        public OffsetSlabEdgeToolImpl(IToolServices services, IMoveModelTool moveModelTool)
            : base(services)
        {
            this.moveModelTool = moveModelTool;
        }

        public bool IsWorking => this.selectedEdgeIndex >= 0;

        public void InvalidateContext()
        {
            // Cleared first so that when no slab qualifies the cache stays empty and no edge can
            // be picked.
            this.polygonPoints.Clear();
            if (this.PrepareForWork())
            {
                this.polygonPoints.AddRange(this.selectedPolygon.Points2D.Select(item => item.Convert()));
            }
        }

        public override void Cancel()
        {
            // Every piece of drag state is reset, so the next press starts clean.
            this.selectedEdgeIndex = -1;
            this.moving = false;
            this.basePoint = null;
            this.finalPoint = null;
            this.Services.Renderer.InvalidateLight();
            base.Cancel();
        }

        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);
            if (this.TryCancel(args) || !this.CanHandleUserInput() || args.ChangedButton != MouseButton.Left || !this.PrepareForWork())
            {
                return;
            }

            // The cache is refilled on each press so the edge search sees the current outline,
            // even after other edits.
            this.InvalidateContext();
            var position = planePosition.ConvertToIPoint();
            var distance = this.EditorContext.Snapping.GetDistance();
            this.selectedEdgeIndex = -1;
            // The first edge within the snap distance wins, not the nearest one: with a distance
            // of 0.5, a press 0.3 from edge 2 and 0.2 from edge 3 picks edge 2.
            for (var i = 0; i + 1 < this.polygonPoints.Count; i++)
            {
                var a = this.polygonPoints[i].ConvertToIPoint();
                var b = this.polygonPoints[i + 1].ConvertToIPoint();
                var projected = GeometryHelper.ProjectPointOnSegment(a, b, position);
                if (projected.HasValue && GeometryHelper.Distance(projected.Value, position) <= distance)
                {
                    this.selectedEdgeIndex = i;
                    // Base and final are both the press, so the first preview shows no move.
                    this.basePoint = this.finalPoint = planePosition;
                    this.SetupDynamicInputRelative(Strings.StringSpecifyTranslation, true, true, true);
                    // Makes typed relative coordinates measure from the point pressed on the edge.
                    this.Editor.DynamicInput.Config.LastInputPoint = planePosition;
                    args.Handled = true;
                    return;
                }
            }
        }

        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            if (!this.IsWorking || !this.CanHandleUserInput(handleDynamicInput: false))
            {
                return;
            }

            this.finalPoint = this.PerformSnap(SnapItemType.All, planePosition);
            // The |= keeps the flag set, so moving back onto the base point still counts as a
            // drag.
            this.moving |= this.HasUserMovedMouse(this.finalPoint, this.basePoint);
            this.Viewports.InvalidateCurrent();
        }

        public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);
            if (!this.IsWorking || !this.CanHandleUserInput() || args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            if (this.moving)
            {
                this.HandleInputPoint(this.PerformSnap(SnapItemType.All, planePosition));
            }
            else
            {
                // A click without a drag leaves the outline as it was and ends the pick.
                this.Cancel();
            }
        }

        public override void HandleDrawOverlay(DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);
            if (!this.IsWorking || this.finalPoint == null || !this.PrepareForWork())
            {
                return;
            }

            var points = this.GetModifiedPoints(this.finalPoint);
            MatsSlabsHelper.DrawSlab(points, this.EditorContext, MatsModelHelper.ValidatePolygon(points) ? ObjectDrawContext.View : ObjectDrawContext.Error);
            this.DrawMoveIndicator(this.basePoint, this.finalPoint);
        }

        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            // The base handler always runs; its result is returned when no drag is active.
            var res = base.HandleInputPoint(point, isPreciseInput);
            if (!this.IsWorking || point == null || !this.PrepareForWork())
            {
                return res;
            }

            var points = this.GetModifiedPoints(point);
            if (!MatsModelHelper.ValidatePolygon(points))
            {
                // Refused: typed offsets stay measured from the picked point of the edge.
                this.LastInputPoint = this.basePoint;
                return false;
            }

            this.Services.Editor.Edit(() =>
            {
                // The validated points are converted back and replace the polygon's outline inside
                // the single editor edit.
                this.selectedPolygon.Reconstruct(points.Select(item => item.ConvertToIPoint()));
                this.Services.SnappingCache.UpdateSnappingCache(this.Project);
                this.EditorContext.ModelContext.Geometry.Update(this.EditorContext.Selection.Slabs.SelectedObjects);
                this.Services.Viewports.Renderer.RedrawSlabsAndDependencies();
                return true;
            });

            // Ending the drag returns the tool to idle, ready for the next press on an edge.
            this.Cancel();
            return true;
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);
            this.HandleInputPoint(args.Point, true);
            args.Handled = true;
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateChange(args);
            if (this.IsWorking)
            {
                // Typed values move only the preview; nothing is committed until the coordinate is
                // committed.
                this.finalPoint = args.Point;
                this.Viewports.InvalidateCurrent();
            }
        }

        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            // Handled is overwritten with the base result, so only a cancelling press is marked
            // handled.
            args.Handled = base.TryCancel(args);
            return args.Handled;
        }

        /// <summary>
        /// Example: for an edge from (0,0) to (10,0) the unit normal is (0,1); a move of (3,2)
        /// gives an offset of 2, so both corners rise by 2 and the move of 3 along the edge is
        /// dropped.
        /// </summary>
        private List<Point3D> GetModifiedPoints(Point3D point) =>
            SlabOffsetHelper.OffsetEdge(this.polygonPoints, this.selectedEdgeIndex, point.X - this.basePoint.X, point.Y - this.basePoint.Y);

        /// <summary>
        /// Valid only when one non-circular slab alone is selected and the model move tool is off;
        /// losing that selection ends a drag.
        /// </summary>
        private bool PrepareForWork()
        {
            var slab = this.EditorContext != null && !this.moveModelTool.IsEnabled &&
                       this.EditorContext.Selection.State.Slabs.OnlySelected &&
                       this.EditorContext.Selection.Slabs.NoOfSelectedObjects == 1
                ? this.EditorContext.Selection.Slabs.SelectedObjects.FirstOrDefault()
                : null;
            // Circular slabs are excluded, and only the first polygon of a slab is ever edited.
            this.selectedPolygon = slab != null && slab.PolygonType != PolygonType.Circle ? slab.Polygons.FirstOrDefault() : null;
            if (this.selectedPolygon == null && this.IsWorking)
            {
                this.Cancel();
            }

            return this.selectedPolygon != null;
        }
    }
}
