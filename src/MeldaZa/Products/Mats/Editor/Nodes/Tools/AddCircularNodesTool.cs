/*
 * Implements a two-step tool that adds nodes spaced evenly around a circle. The first accepted
 * point, from a snapped left click or a typed coordinate, is stored as the centre. The second
 * point fixes both the radius and the angle of the first node, and the node count is the last one
 * received from the message bus. While a centre is set, the overlay draws a move indicator and a
 * preview node at every circle point. The new nodes are added in one undo step, after which the
 * snapping cache and the renderer are refreshed.
 */
using System;
using System.Linq;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Model;
using Point = System.Drawing.Point;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Nodes.Tools
{
    /// <summary>
    /// Places nodes evenly on a circle: the first point is the centre, the second a point of the
    /// circle (and of the first node); the number of nodes is the count set in the nodes panel.
    /// </summary>
    internal sealed class AddCircularNodesTool : BaseAddTool, IAddCircularNodesTool
    {
        private readonly IMatsLimitsService matsLimitsService;
        /// <summary>
        /// Null until the first point is given. It holds the centre between the two steps and is
        /// cleared after the second point or on Cancel.
        /// </summary>
        private Point3D center;
        /// <summary>
        /// Starts at 2 and is replaced by every nodes-parameters message; this tool does not read
        /// the message's spacing or input kind.
        /// </summary>
        private int nodesCount = 2;

        public AddCircularNodesTool(IToolServices services, IMatsLimitsService matsLimitsService) : base(services)
        {
            this.matsLimitsService = matsLimitsService;
            services.MessageBus.MultipleNodesParametersChanged += this.MessageBusMultipleNodesParametersChanged;
        }

        public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);
            // The base handling has already run, so a cancelling click, another button or disabled
            // input stops here without placing a point.
            if (!this.CanHandleUserInput() || this.TryCancel(args) || args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            this.HandleInputPoint(this.PerformSnap(SnapItemType.All, planePosition));
        }

        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            // Each mouse move asks for a light redraw, so the overlay preview follows the cursor.
            this.Renderer.InvalidateLight();
        }

        public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);
            if (planePosition == null || !this.CanHandleUserInput(false))
            {
                return;
            }

            planePosition = this.PerformSnapOverlay(SnapItemType.All, planePosition);
            // Until the centre is chosen, only the insertion point is drawn.
            if (this.center == null)
            {
                this.DrawInsertionPoint(planePosition);
                return;
            }

            this.DrawMoveIndicator(this.center, planePosition);
            foreach (var point in GetCirclePoints(this.center, planePosition, this.nodesCount))
            {
                this.DrawSingleNode(point);
            }
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args) =>
            args.Handled = this.HandleInputPoint(args.Point, true);

        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            if (point == null)
            {
                return false;
            }

            if (this.center == null)
            {
                this.center = point;
                return true;
            }

            // Leaves out any point whose snapped position already holds a node; if some circle
            // points land on existing nodes, only the others are added.
            var points = GetCirclePoints(this.center, point, this.nodesCount)
                .Where(p => this.Project.Model.FindNode(this.EditorContext.Snapping.SnapToNode(p)) == null)
                .ToList();
            // The centre is cleared before the checks, so even a refused second point sends the
            // tool back to waiting for a centre.
            this.center = null;
            // Nothing is added when every point is already taken or the limits service refuses the
            // count; the input is then reported as not handled.
            if (points.Count == 0 || !this.matsLimitsService.CanAddNodes(points.Count))
            {
                return false;
            }

            // All the nodes go into one undo action, so a single undo removes the whole circle.
            UndoAction.Run(this.UndoManager, () =>
            {
                foreach (var p in points)
                {
                    var node = this.Project.Model.CreateNewNodeWithId();
                    node.Location = new CoreAssets.Infrastructure.Data.Point(p.X, p.Y);
                    node.UndoEnabled = true;
                    this.Project.Model.Nodes.Add(node);
                }
            });

            // The snapping cache is rebuilt so later snaps can find the new nodes; then the nodes
            // are redrawn and the model's post-change action runs.
            this.EditorContext.Snapping.Cache.UpdateSnappingCache(this.Project);
            this.Renderer.RedrawNodesAndAssignments();
            this.Project.Model.PostModelChangeAction(this.Services.Renderer);
            return true;
        }

        public override void Cancel()
        {
            base.Cancel();
            this.center = null;
        }

        /// <summary>
        /// The count points on the circle through the given point, starting at that point and going
        /// counter-clockwise.
        /// </summary>
        internal static Point3D[] GetCirclePoints(Point3D center, Point3D first, int count)
        {
            // Example: centre (0,0), first point (2,0) and count 4 give radius 2 and start angle
            // 0, so the points are (2,0), (0,2), (-2,0) and (0,-2), up to rounding. A zero radius
            // or a count below 1 gives no points.
            var radius = Math.Sqrt((first.X - center.X) * (first.X - center.X) + (first.Y - center.Y) * (first.Y - center.Y));
            if (count < 1 || radius <= 0)
            {
                return new Point3D[0];
            }

            var start = Math.Atan2(first.Y - center.Y, first.X - center.X);
            return Enumerable.Range(0, count)
                .Select(i => start + 2 * Math.PI * i / count)
                .Select(a => new Point3D(center.X + radius * Math.Cos(a), center.Y + radius * Math.Sin(a)))
                .ToArray();
        }

        private void MessageBusMultipleNodesParametersChanged(object sender, MultipleNodesParametersChangedEventArgs e)
        {
            this.nodesCount = e.NodesCount;
        }
    }
}
