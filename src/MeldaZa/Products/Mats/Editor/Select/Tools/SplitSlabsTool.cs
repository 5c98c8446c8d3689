/*
 * Lets the user draw a two-point line in the viewport and splits each selected slab that has
 * exactly one polygon and is crossed by the line into the pieces that Splitter returns. Mouse
 * clicks and committed dynamic-input coordinates both go through HandleInputPoint. The first point
 * is stored in startPoint, and from then on the overlay draws a preview line from it to the
 * snapped cursor. The second point runs SplitSlabs and then Cancel, which clears startPoint and
 * passes this tool to RequestToggleTool. The model change runs inside one editor edit, after which
 * the selection, snapping cache and rendering are refreshed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using static devDept.Eyeshot.Environment;
using Point = System.Drawing.Point;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    /// <summary>
    /// Splits the selected slabs along a line given by its start and end points: each slab the
    /// line crosses is replaced by its pieces, which keep the slab's assignments.
    /// </summary>
    internal sealed class SplitSlabsTool : MatsEditorTool, ISplitSlabsTool
    {
        /// <summary>
        /// Used only after a successful split, to invalidate the select state of the editor
        /// contexts.
        /// </summary>
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        private bool isEnabled;
        /// <summary>
        /// Null means no first point has been given yet; IsEnabled, Cancel and HandleInputPoint all
        /// use null as the state of waiting for a start point.
        /// </summary>
        private Point3D startPoint;
        private Point3D currentPoint;

        public SplitSlabsTool(IToolServices services, IContextsSelectStateInvalidator contextsSelectStateInvalidator)
            : base(services)
        {
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                // Setting the same value again returns here, so it neither discards a started line
                // nor restarts the dynamic input.
                if (isEnabled == value)
                {
                    return;
                }

                isEnabled = value;
                // Switching the tool on or off drops any half-drawn line.
                startPoint = null;
                if (value)
                {
                    SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true, false, true);
                }
                else
                {
                    DeactivateDynamicInput();
                }
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            startPoint = null;
            Editor?.Invalidate();
            // Runs both when the user cancels and after a finished split, so each case clears the
            // first point and passes this tool to the message bus.
            Services.MessageBus.RequestToggleTool(this);
        }

        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);
            // TryCancel gets the event first, and only left-button presses add points.
            if (TryCancel(args) || args.ChangedButton != MouseButton.Left || !CanHandleUserInput())
            {
                return;
            }

            // The point is snapped to every snap kind before use, so the split line can start and
            // end on existing geometry.
            HandleInputPoint(PerformSnap(SnapItemType.All, planePosition));
        }

        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            currentPoint = PerformSnap(SnapItemType.All, planePosition);
            Viewports.InvalidateCurrent();
        }

        public override void HandleDrawOverlay(DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);
            // Nothing is drawn while the cursor has no position on the plane.
            if (planePosition == null || !CanHandleUserInput(false))
            {
                return;
            }

            var end = PerformSnapOverlay(SnapItemType.All, planePosition);
            if (startPoint != null)
            {
                RenderContext.SetColorWireframe(RendererConstants.AddColumnBorderColor, false);
                // The line is drawn in screen coordinates, so both world points are converted
                // first.
                RenderContext.DrawLine(Editor.WorldToScreen(startPoint), Editor.WorldToScreen(end));
            }
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);
            // Typed coordinates take the same path as clicks, flagged as precise input, and the
            // event is marked as handled.
            HandleInputPoint(args.Point, true);
            args.Handled = true;
        }

        /// <summary>
        /// The first point starts the line; the second one splits the slabs and ends the tool.
        /// </summary>
        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            if (point == null)
            {
                return false;
            }

            if (startPoint == null)
            {
                startPoint = point;
                currentPoint = point;
                SetupDynamicInputRegular(Strings.StringSpecifyEndPoint, true, false, true);
                Editor.DynamicInput.Config.LastInputPoint = point;
                return true;
            }

            // A second point that HasUserMovedMouse does not accept as having moved from the start
            // is ignored, and the tool keeps waiting for an end point.
            if (!HasUserMovedMouse(startPoint, point))
            {
                return false;
            }

            // Converts both points to the infrastructure point type that SplitSlabs passes to
            // Splitter.
            SplitSlabs(startPoint.ConvertToIPoint(), point.ConvertToIPoint());
            Cancel();
            return true;
        }

        private void SplitSlabs(CoreAssets.Infrastructure.Data.Point first, CoreAssets.Infrastructure.Data.Point second)
        {
            var pieces = new Dictionary<ShapeModel, IList<CoreAssets.Geometry.Data.PolygonData>>();
            // Slabs with more than one polygon are skipped, so only a slab's single polygon is
            // ever cut.
            foreach (var slab in EditorContext.Selection.Slabs.SelectedObjects.Where(item => item.PolygonsCount == 1))
            {
                var split = Splitter.SplitPolygon(slab.Polygons[0], first, second);
                // A null result, or a result with only one piece, leaves that slab out of the
                // split and unchanged.
                if (split != null && split.Count > 1)
                {
                    pieces[slab] = split;
                }
            }

            // The warning appears only when no selected slab was cut; if at least one slab was
            // cut, the others are left as they are without a message.
            if (pieces.Count == 0)
            {
                Services.DialogService.Show(Strings.StringCouldNotPerformSplitOperation, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }

            var added = new List<ShapeModel>();
            // Pending edits in the application are committed or cancelled before the model is
            // changed.
            Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
            Services.Editor.Edit(() =>
            {
                foreach (var pair in pieces)
                {
                    foreach (var polygon in pair.Value)
                    {
                        var shape = new ShapeModel(polygon);
                        // Each piece gets a copy of its original slab's assignments, and that
                        // slab's definition and type are also passed when it is added.
                        shape.Assignments.CopyFrom(pair.Key.Assignments);
                        MatsSlabsHelper.AddNewSlabToEditor(Project.Model, shape, pair.Key.Assignments.SlabDefinition, pair.Key.Assignments.Type);
                        added.Add(shape);
                    }
                }

                // The originals are removed only after all pieces have been added. For example,
                // two slabs each cut in two give four added shapes, two removed keys and a
                // selection of the four new pieces.
                MatsSlabsHelper.RemoveSlabs(EditorContext, pieces.Keys.ToList());
                EditorContext.ModelContext.Geometry.Update(added, pieces.Keys);
                EditorContext.Selection.Slabs.AddSelected(added);
            });

            Services.MessageBus.NotifyEditorSlabsSelectionChanged();
            contextsSelectStateInvalidator.Invalidate(EditorContext, false);
            // The snapping cache is rebuilt from the project, so the edges of the new pieces can
            // be snapped to.
            EditorContext.SnappingCache.UpdateSnappingCache(Project);
            Renderer.RedrawNodesAndAssignments();
            Renderer.RedrawSlabsAndDependencies();
        }
    }
}
