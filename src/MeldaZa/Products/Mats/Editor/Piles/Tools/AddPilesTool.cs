/*
 * Places piles on plan nodes, either one at a time or in bulk over structural grid points. A left
 * click while idle snaps the point and adds a pile there. When the structural grid is visible,
 * pressing and then moving the mouse switches to a rubber-band state whose box, drawn in the
 * overlay, selects grid points on release. Dynamic input coordinates take the same single-point
 * path. Every add goes through one shared routine that may first ask before overwriting nodal
 * springs, then creates or reuses nodes inside one undo action, using the pile last announced on
 * the message bus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using devDept.Geometry;
using System.Linq;
using static devDept.Eyeshot.Environment;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Editor.Piles.Tools
{
    internal sealed class AddPilesTool : BaseAddTool, IAddPilesTool
    {
        /// <summary>
        /// Asked before adding whether the number of newly created nodes is allowed.
        /// </summary>
        private readonly IMatsLimitsService matsLimitsService;

        /// <summary>
        /// Pile definition last received through PilesSelectionChanged; it is null until a
        /// selection arrives, and no preview is drawn while it is null.
        /// </summary>
        private PileDefinitionModel currentPile;
        /// <summary>
        /// Plan point of the left press while idle; a non-null value is what lets a later mouse
        /// move start the box selection, and DoCancel clears it.
        /// </summary>
        private Point3D firstPoint;
        /// <summary>
        /// Screen point of the same press, used as the fixed corner of the selection rectangle.
        /// </summary>
        private Point firstScreenPoint;
        /// <summary>
        /// Point typed through dynamic input; every mouse move clears it, so the preview then falls
        /// back to the cursor position.
        /// </summary>
        private Point3D insertionPoint;
        /// <summary>
        /// Screen rectangle stored by the last overlay draw and read on mouse up to collect grid
        /// points; it is reset on each left press.
        /// </summary>
        private RectangleF selectionBox;
        private ToolState state;

        /// <summary>
        /// Iddle covers single placement; FirstPointSelected means a box drag is in progress.
        /// </summary>
        private enum ToolState
        {
            Iddle,
            FirstPointSelected,
        }

        public AddPilesTool(IToolServices services, IMatsLimitsService matsLimitsService)
            : base(services)
        {
            this.matsLimitsService = matsLimitsService;
            // The handler only stores the announced pile, which is then used for previews and for
            // every node the tool touches.
            this.Services.MessageBus.PilesSelectionChanged += MessageBus_ColumnSelectionChanged;
        }

        public override void HandleMouseMove(
            System.Windows.Input.MouseEventArgs args,
            Point screenPosition,
            Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            // Cleared before anything else so that a stale typed point is not previewed once the
            // mouse moves again.
            this.insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            if (!CanHandleUserInput())
            {
                return;
            }

            if (state == ToolState.FirstPointSelected)
            {
                // Dynamic input is switched off for the whole box drag and is set up again below
                // only once the state is back to Iddle.
                DeactivateDynamicInput();
            }

            if (EditorContext.Settings.DynamicInput.Enabled
                && this.Editor.DynamicInput.Config.Enabled
                && !this.Editor.DynamicInput.Config.Active
                && state == ToolState.Iddle)
            {
                SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint, true, false);
            }

            // Switching to box mode needs all four conditions: a visible grid, the idle state, a
            // press recorded by HandleMouseDown, and movement away from that press as judged by
            // HasUserMovedMouse. Otherwise the release is treated as a single click.
            if (IsStructuralGridVisible
                && state == ToolState.Iddle
                && firstPoint != null
                && HasUserMovedMouse(firstPoint, planePosition))
            {
                state = ToolState.FirstPointSelected;
            }

            this.Viewports.InvalidateCurrent();
        }

        public override void HandleDrawOverlay(DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);
            if (planePosition != null && CanHandleUserInput())
            {
                // The snapped position feeds both the status bar coordinates and the pile preview,
                // matching where HandleMouseUp places the pile after its own PerformSnap.
                planePosition = this.PerformSnapOverlay(SnapItemType.All, planePosition);
                this.Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

                if (state == ToolState.Iddle)
                {
                    if (this.currentPile != null)
                    {
                        MatsPilesHelper.DrawPile(
                            this.insertionPoint ?? planePosition,
                            this.currentPile,
                            EditorContext,
                            Editor,
                            this.RenderContext,
                            ObjectDrawContext.Adding);
                    }
                }
                else if (state == ToolState.FirstPointSelected)
                {
                    // The returned rectangle is kept because HandleMouseUp has no other record of
                    // the box, so the release uses whatever was drawn last.
                    selectionBox = ToolsHelper.DrawSelectionBox(
                        firstScreenPoint,
                        screenPosition,
                        this.Editor,
                        this.Editor.renderContext,
                        this.Renderer);
                }

                if (insertionPoint != null
                    && state == ToolState.Iddle)
                {
                    DrawInsertionPoint(this.insertionPoint);
                }
            }
        }

        public override void HandleMouseDown(
            System.Windows.Input.MouseButtonEventArgs args,
            Point screenPosition,
            Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);
            if (CanHandleUserInput(true) && !TryCancel(args))
            {
                switch (args.ChangedButton)
                {
                    case System.Windows.Input.MouseButton.Left:
                        // Cleared on every left press so that a box from an earlier drag is never
                        // reused.
                        selectionBox = default(RectangleF);
                        // Only an idle press records the anchor; a press during a box drag leaves
                        // it where it is.
                        if (state == ToolState.Iddle)
                        {
                            firstPoint = planePosition;
                            firstScreenPoint = screenPosition;
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        public override void HandleMouseUp(
            System.Windows.Input.MouseButtonEventArgs args,
            Point screenPosition,
            Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);
            if (CanHandleUserInput(true) && !TryCancel(args))
            {
                switch (args.ChangedButton)
                {
                    case System.Windows.Input.MouseButton.Left:
                        if (state == ToolState.Iddle)
                        {
                            // Idle release: the snapped point goes through HandleInputPoint, which
                            // adds one pile and returns the tool to Iddle.
                            planePosition = this.PerformSnap(SnapItemType.All, planePosition);
                            this.HandleInputPoint(planePosition);
                        }
                        else
                        {
                            if (state == ToolState.FirstPointSelected
                                && HasUserMovedMouse(firstPoint, planePosition))
                            {
                                // Only points reported for SnapItemType.StructuralGrid inside the
                                // box receive piles. Cancel then resets the state to Iddle and
                                // clears the anchor and the typed point. A release with no
                                // movement leaves the drag state unchanged.
                                IList<Point3D> points = this.EditorContext.Snapping.GetPointsInBox(SnapItemType.StructuralGrid, selectionBox);
                                this.AddPilesAtPoints(points);

                                this.Cancel();
                            }
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            args.SnappedPoint = this.PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);
            // HandleInputPoint always returns true, so every committed coordinate is marked
            // handled.
            args.Handled = this.HandleInputPoint(args.Point, true);
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            // Set before the base call so that dynamic input follows the typed point;
            // HandleMouseMove and OnDeactivated turn it off again.
            Editor.DynamicInput.ShouldFollowInsertionPoint = true;
            base.HandleDynamicInputCoordinateChange(args);
            // Stored for the overlay, which then previews the pile and the marker at this point
            // instead of at the cursor.
            insertionPoint = args.Point;
            this.Editor.Invalidate();
        }

        /// <summary>
        /// Shared by clicks and typed coordinates: it adds one pile at the given point and then
        /// resets the tool to Iddle.
        /// </summary>
        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            this.AddPilesAtPoints(new List<Point3D> { point });

            DoCancel();

            return true;
        }

        public override void HandleKeyUp(System.Windows.Input.KeyEventArgs args)
        {
            base.HandleKeyUp(args);

            if (args.Key == System.Windows.Input.Key.Escape)
            {
                // Escape requests selection mode through the message bus, in addition to whatever
                // the base class does with the key.
                Services.MessageBus.RequestEnableSelectionMode();
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();

            // Dynamic input is prepared on activation only when the editor settings enable it;
            // HandleMouseMove also sets it up later if it is configured but inactive.
            if (EditorContext.Settings.DynamicInput.Enabled)
            {
                SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint, true, false);
            }
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // Leaves nothing pending: the typed point, insertion-point following, dynamic input
            // itself and the box state are all reset.
            this.insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            DeactivateDynamicInput();
            this.DoCancel();
        }

        public override void Cancel()
        {
            base.Cancel();
            DoCancel();
            this.insertionPoint = null;
        }

        protected override bool TryCancel(System.Windows.Input.MouseButtonEventArgs args)
        {
            // Marks the mouse event handled while a box drag is in progress, before the base class
            // decides whether to cancel.
            args.Handled = state == ToolState.FirstPointSelected;
            return base.TryCancel(args);
        }

        private void DoCancel()
        {
            firstPoint = null;
            state = ToolState.Iddle;
        }

        private void RenderNodes()
        {
            this.Renderer.RedrawNodesAndAssignments();
            this.Renderer.Invalidate();
        }

        private void MessageBus_ColumnSelectionChanged(
            object sender,
            MeldaZa.Products.Mats.Core.Application.Misc.PileSelectionChangedEventArgs e)
        {
            this.currentPile = e.Pile;
        }

        private void AddPilesAtPoints(IList<Point3D> nodePoints)
        {
            // Nodes that already carry a nodal spring label would lose it, so the add runs only
            // after a Yes to the confirmation. Without such nodes it runs directly.
            if (WillOverwriteSprings(nodePoints))
            {
                PerformActionWhenOverwriteAllowed(() =>
                    PerformAddingNewPilesAtPoints(nodePoints));
            }
            else
            {
                PerformAddingNewPilesAtPoints(nodePoints);
            }
        }
        
        private void PerformAddingNewPilesAtPoints(IList<Point3D> nodePoints)
        {
            // Only points with no existing node create nodes, so just those count toward the
            // limit; an empty list adds nothing.
            int newNodesCount = nodePoints.Count(node => this.EditorContext.Snapping.GetExistingNode(node) == null);
            if (nodePoints.Any() && this.matsLimitsService.CanAddNodes(newNodesCount))
            {
                // All changes form one undo step. The lambda's return value decides whether
                // PostModelChangeAction runs afterwards, while RenderNodes runs in either case.
                bool modelHasBeenModified = UndoAction.Run(this.UndoManager, () =>
                {
                    bool modelChanged = false;
                    // Ids are fetched once and then incremented locally for each new node and
                    // pile. Example: starting at node 10 and pile 5, with points A (no node), B (a
                    // node that already has a pile label) and C (no node), A gets node 10 with
                    // pile 5, B keeps its pile id, and C gets node 11 with pile 6.
                    int newNodeId = this.Project.Model.GetNewNodeId();
                    int newPileId = this.Project.Model.GetNewPileId();

                    try
                    {
                        // Node notifications are held for the whole batch and resumed in the
                        // finally block even if a step throws.
                        this.Project.Model.Nodes.SuspendNotifications();

                        foreach (Point3D point in nodePoints)
                        {
                            NodeModel node = this.EditorContext.Snapping.GetExistingNode(point);
                            if (node == null)
                            {
                                // Only X and Y are kept; the Z of the plan point is dropped.
                                var location = new CoreAssets.Infrastructure.Data.Point(point.X, point.Y);

                                node = this.Project.Model.CreateNewNode();
                                node.Id = newNodeId++;
                                node.Location = location;
                                node.UndoEnabled = true;

                                MatsPilesHelper.AddNewPileToEditor(
                                    EditorContext.ProjectContext.Model,
                                    currentPile,
                                    node,
                                    newPileId);
                                newPileId++;
                                modelChanged = true;
                            }
                            else
                            {
                                // The pile definition is added to the model on first use, matched
                                // by label with an ordinal comparison. Its spring constant is
                                // recalculated from the model, keeping the current value when the
                                // calculator returns null.
                                if (!Project.Model.PileDefinitions.Any(item => string.Equals(item.Label, currentPile.Label)))
                                {
                                    var pileSpringCalculator = new MeldaZa.Products.Mats.ViewModels.ProjectData.PileSpringConstantCalculator(Project.Model);
                                    currentPile.SpringConstant = pileSpringCalculator.CalculateSpringConstant(currentPile) ?? currentPile.SpringConstant;

                                    Project.Model.PileDefinitions.Add(currentPile);
                                }

                                // Counts as a change only when the label differs, so assigning the
                                // same pile again leaves modelChanged false unless another point
                                // changed it.
                                modelChanged = modelChanged || node.Assignments.PileLabel != currentPile.Label;
                                var assignmentsHaveId = !string.IsNullOrWhiteSpace(node.Assignments.PileLabel);

                                node.Assignments.PileDefinition = currentPile;
                                // Assigning a pile clears any nodal spring label, which is the
                                // overwrite the confirmation asks about.
                                node.Assignments.NodalSpringLabel = null;

                                // Nodes without a pile label get a fresh pile id, while nodes that
                                // already had one keep their id.
                                if (!assignmentsHaveId)
                                {
                                    node.Assignments.PileId = newPileId++;
                                }
                            }
                        }

                        // Refreshed once per batch, after every node has been created or updated.
                        this.EditorContext.SnappingCache.UpdateSnappingCache(Project);
                    }
                    finally
                    {
                        this.Project.Model.Nodes.ResumeNotifications();
                    }

                    return modelChanged;
                });

                if (modelHasBeenModified)
                {
                    MatsModelHelper.PostModelChangeAction(this.Project.Model, this.Services.Renderer);
                }

                RenderNodes();
            }
        }

        private bool WillOverwriteSprings(IList<Point3D> nodePoints)
        {
            // Points with no node are ignored, since only existing nodes can hold a spring to
            // overwrite.
            var listOfNodes = nodePoints.Select(n => EditorContext.Snapping.GetExistingNode(n)).Where(n => n != null);
            return listOfNodes.Any(node => !string.IsNullOrEmpty(node.Assignments.NodalSpringLabel));
        }

        private void PerformActionWhenOverwriteAllowed(Action action)
        {
            CoreAssets.GUI.DesktopControls.Basic.LayoutHelper.BeginInvokeOnApplicationThread(
                () =>
                {
                    if (AskForSpringOverwrite())
                    {
                        action.Invoke();
                    }
                });
        }

        private bool AskForSpringOverwrite()
        {
            // The main window is passed as owner; the as-cast yields null if it is not a WPF
            // Window.
            var ownerWindow = Services.WindowLocator.FindMainWindow() as System.Windows.Window;
            var result = Services.DialogService.Show(
                ownerWindow,
                Strings.StringThereAreSpringsAssignedToTheSelectedNodesDoYouWantToOverwriteThemWithPiles,
                CoreAssets.AppManager.Mats.Core.MatsGlobalInfo.ShortName,
                System.Windows.MessageBoxButton.YesNo,
                System.Windows.MessageBoxImage.Question,
                System.Windows.MessageBoxResult.Yes,
                System.Windows.MessageBoxOptions.None);

            // Only an explicit Yes allows the overwrite; any other result skips the add.
            return result == System.Windows.MessageBoxResult.Yes;
        }
    }
}
