/*
 * Offsets the outline of the single selected slab through a point the user clicks or types.
 * IsEnabled switches the tool on and off, clearing the tracked point and starting or stopping
 * dynamic input for that point. While the tool is on, the overlay previews the offset outline
 * through the snapped cursor. A left click or a committed typed coordinate goes to
 * HandleInputPoint, which applies the offset in one editor edit and then calls Cancel. The slab is
 * read from the editor selection each time it is needed, so a change of selection takes effect at
 * once.
 */
using System.Linq;
using System.Windows.Input;
using devDept.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using static devDept.Eyeshot.Environment;
using Point = System.Drawing.Point;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    /// <summary>
    /// Offsets the outline of the one selected slab through a given point: a point outside the
    /// slab grows it by its distance to the outline, a point inside shrinks it.
    /// </summary>
    internal sealed class OffsetSlabsTool : MatsEditorTool, IOffsetSlabsTool
    {
        private bool isEnabled;
        private Point3D currentPoint;

        public OffsetSlabsTool(IToolServices services)
            : base(services)
        {
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                // Setting the same value again returns early, so dynamic input is not set up or
                // torn down twice.
                if (isEnabled == value)
                {
                    return;
                }

                isEnabled = value;
                // Any point kept from an earlier run is dropped when the tool is switched either
                // way.
                currentPoint = null;
                if (value)
                {
                    SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint, true, false, true);
                }
                else
                {
                    DeactivateDynamicInput();
                }
            }
        }

        /// <summary>
        /// Gives null unless exactly one slab is selected and that slab has a single polygon, so a
        /// slab with openings cannot be offset; with no editor context the lifted comparison is
        /// false and the result is also null.
        /// </summary>
        private ShapeModel Slab => EditorContext?.Selection.Slabs.NoOfSelectedObjects == 1
            ? EditorContext.Selection.Slabs.SelectedObjects.FirstOrDefault(item => item.PolygonsCount == 1)
            : null;

        public override void Cancel()
        {
            base.Cancel();
            currentPoint = null;
            Editor?.Invalidate();
            // Cancel also runs after every successful offset, so the tool is toggled through the
            // message bus once the edit is done.
            Services.MessageBus.RequestToggleTool(this);
        }

        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);
            // TryCancel is checked first so a cancelling press is never taken as an input point;
            // buttons other than left are ignored.
            if (TryCancel(args) || args.ChangedButton != MouseButton.Left || !CanHandleUserInput())
            {
                return;
            }

            HandleInputPoint(PerformSnap(SnapItemType.All, planePosition));
        }

        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            // The snapped cursor is stored and the viewport is invalidated so the overlay is
            // redrawn for the new position.
            currentPoint = PerformSnap(SnapItemType.All, planePosition);
            Viewports.InvalidateCurrent();
        }

        public override void HandleDrawOverlay(DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);
            var slab = Slab;
            if (slab == null || planePosition == null || !CanHandleUserInput(false))
            {
                return;
            }

            var point = PerformSnapOverlay(SnapItemType.All, planePosition).ConvertToIPoint();
            // Example: for a 10 by 10 square from (0,0), a cursor at (12,5) gives an offset of +2
            // and a grown outline, while a cursor at (5,3) gives -3 and a shrunk one.
            var outline = SlabOffsetHelper.GetOffsetOutline(slab.Polygons[0], SlabOffsetHelper.GetOffset(slab.Polygons[0], point));
            if (outline != null)
            {
                var points = outline.Select(item => item.Convert()).ToList();
                // An outline that fails validation is still previewed, but in the error style, so
                // the user sees why a click would be refused.
                MatsSlabsHelper.DrawSlab(points, EditorContext, MatsModelHelper.ValidatePolygon(points) ? ObjectDrawContext.View : ObjectDrawContext.Error);
            }
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);
            // Typed coordinates are passed as precise input and marked handled so no other handler
            // takes them.
            HandleInputPoint(args.Point, true);
            args.Handled = true;
        }

        /// <summary>
        /// Offsets the slab through the point and ends the tool; an outline the offset breaks is refused.
        /// </summary>
        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            var slab = Slab;
            if (point == null || slab == null)
            {
                return false;
            }

            var polygon = slab.Polygons[0];
            var offset = SlabOffsetHelper.GetOffset(polygon, point.ConvertToIPoint());
            var outline = SlabOffsetHelper.GetOffsetOutline(polygon, offset);
            // A zero offset is refused because the point lies on the outline and nothing would
            // change; an outline that collapses, or one that fails validation, is also refused.
            if (GeometryUtilities.Tolerance.AreEqualFine(offset, 0) || outline == null || !MatsModelHelper.ValidatePolygon(outline.Select(item => item.Convert())))
            {
                return false;
            }

            Services.Editor.Edit(() =>
            {
                // A circular slab keeps its circle by changing the radius and rebuilding the slab;
                // for example, a radius of 5 with an offset of -2 becomes 3.
                if (slab.PolygonType == PolygonType.Circle && slab.CircleRadius != null)
                {
                    slab.UpdateCircleRadius(slab.CircleRadius.Value + offset);
                    MatsSlabsHelper.RebuildSlab(Project, default, slab);
                }
                else
                {
                    polygon.Reconstruct(outline);
                }

                // The snapping cache is refreshed first so the new corners can be snapped to; then
                // the slab geometry is updated and the slabs are redrawn.
                Services.SnappingCache.UpdateSnappingCache(Project);
                EditorContext.ModelContext.Geometry.Update(slab);
                Services.Viewports.Renderer.RedrawSlabsAndDependencies();
                return true;
            });

            Cancel();
            return true;
        }
    }
}
