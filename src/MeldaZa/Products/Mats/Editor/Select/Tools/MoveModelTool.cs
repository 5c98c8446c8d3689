/*
 * An editor tool that moves the selected nodes, piles, columns and slabs by a vector picked as two
 * points. Snapped mouse clicks and committed dynamic-input coordinates both go through
 * HandleInputPoint. The first point becomes the base and switches the state to SelectEndPoint. A
 * second point, or a mouse release far enough from the base, applies the move. Mouse moves and
 * typed coordinates update the preview drawn in HandleDrawOverlay. After a move the renderers are
 * redrawn, move notifications are sent, and the tool resets and asks the message bus to toggle
 * itself.
 */
using devDept.Eyeshot;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.ModelDisplay;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    internal sealed class MoveModelTool : MatsEditorTool, IMoveModelTool
    {
        /// <summary>
        /// Two-step state machine: SelectStartPoint waits for the base point, and SelectEndPoint
        /// waits for the destination while a preview follows the input.
        /// </summary>
        private enum ToolState
        {
            SelectStartPoint,
            SelectEndPoint
        }

        private bool isEnabled = false;

        private Point3D selectedStartPoint;
        private Point3D selectedEndPoint;
        /// <summary>
        /// Last coordinate typed into dynamic input. While it is set, the preview uses it instead
        /// of the cursor position. Mouse moves and cancelling clear it.
        /// </summary>
        private Point3D insertionPoint;
        private ToolState state = ToolState.SelectStartPoint;

        public MoveModelTool(IToolServices viewports) : base(viewports) { }

        public bool IsEnabled
        {
            get => isEnabled;
            // Setting the same value again does nothing. Enabling shows the start prompt.
            // Disabling resets to SelectStartPoint without toggling the tool off.
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;

                    if (isEnabled)
                    {
                        this.Services.GuiController.UpdateStatusBarMessage(Strings.StringMoveToolSpecifyStartPoint);
                        SetupDynamicInputRegular(Strings.StringSpecifyBasePoint, value);
                    }
                    else
                    {
                        DoCancel();
                        DeactivateDynamicInput();
                    }
                }
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            // In SelectEndPoint, a cancel only drops the picked base point. A second cancel, made
            // from SelectStartPoint, also exits the tool.
            var exitTool = state == ToolState.SelectStartPoint;

            DoCancel(exitTool);
        }

        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            // Input is ignored, and false is returned, when nothing is selected in any of the four
            // selection sets.
            if (CanHandleUserInput() && AnyObjectSelected())
            {
                if (state == ToolState.SelectStartPoint)
                {
                    // The end point starts equal to the base point, so the stored translation is
                    // zero until HandleInputPointChange records a newer position.
                    selectedStartPoint = selectedEndPoint = point;
                    state = ToolState.SelectEndPoint;
                    this.Services.GuiController.UpdateStatusBarMessage(Strings.StringMoveToolSpecifyEndPoint);

                    base.HandleInputPoint(point, isPreciseInput);

                    // Dynamic input switches to relative mode, so typed values are read against
                    // the new base point.
                    SetupDynamicInputRelative(Strings.StringSpecifyTranslation);

                    Editor.DynamicInput.HandleEditorMousePositionChanged(point);

                    return true;
                }
                else
                {
                    return HandlePuttingObjectsAtFinalPosition(point, isPreciseInput);
                }
            }
            else
            {
                return false;
            }
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);

            // Committed coordinates count as precise input, so the minimum-movement tolerance in
            // CheckIfCanPutObjectsAtFinalPosition becomes zero.
            args.Handled = HandleInputPoint(args.Point, true);
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            // A typed coordinate takes over from the mouse: dynamic input follows it, and the
            // overlay uses insertionPoint.
            Editor.DynamicInput.ShouldFollowInsertionPoint = true;

            base.HandleDynamicInputCoordinateChange(args);

            this.insertionPoint = args.Point;
            Editor.Invalidate();

            HandleInputPointChange(args.Point);
        }

        public override void HandleMouseDown(MouseButtonEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            // When TryCancel reports a cancel, no point is recorded. The event is marked handled
            // in either case.
            if (TryCancel(args))
            {
                return;
            }

            planePosition = PerformSnap(SnapItemType.All, planePosition);

            HandleInputPoint(planePosition);
        }

        public override void HandleMouseUp(MouseButtonEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            // A release in SelectEndPoint can finish a drag. The snapped release point still has
            // to pass CheckIfCanPutObjectsAtFinalPosition, which uses the snapping distance as its
            // tolerance.
            if (CanHandleUserInput() && AnyObjectSelected())
            {
                planePosition = PerformSnap(SnapItemType.All, planePosition);
                HandlePuttingObjectsAtFinalPosition(planePosition, false);

                return;
            }
        }

        public override void HandleMouseMove(MouseEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);

            // Moving the mouse hands control back from typed input, so the overlay follows the
            // cursor again.
            insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;

            if (!CanHandleUserInput(allowWhenAnotherPointIsBeingInput: false))
            {
                return;
            }

            planePosition = PerformSnap(SnapItemType.All, planePosition);

            HandleInputPointChange(planePosition);
        }

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            args.SnappedPoint = PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        public override void HandleDrawOverlay(Environment.DrawSceneParams data, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);

            Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

            if (state == ToolState.SelectEndPoint)
            {
                // Example: base (1,2,0) and cursor (4,6,0) give a preview translation of (3,4,0),
                // applied to the selected objects' overlay.
                var translation = (insertionPoint ?? planePosition) - selectedStartPoint;

                MatsModelDisplayHelper.DrawOverlay(EditorContext, Editor, translation);

                DrawMoveIndicator(selectedStartPoint, insertionPoint ?? planePosition);
            }

            // Before a base point is picked, a typed coordinate is shown as a marker only.
            if (insertionPoint != null && state == ToolState.SelectStartPoint)
            {
                DrawInsertionPoint(insertionPoint);
            }
        }

        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            var isCanceled = base.TryCancel(args);
            args.Handled = true;

            return isCanceled;
        }

        /// <summary>
        /// Returns to SelectStartPoint, clears typed input and restores the base-point prompt. Only
        /// exitTool also requests the tool toggle.
        /// </summary>
        private void DoCancel(bool exitTool = false)
        {
            state = ToolState.SelectStartPoint;
            insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            SetupDynamicInputRegular(Strings.StringSpecifyBasePoint);

            if (exitTool)
            {
                this.Services.MessageBus.RequestToggleTool(this);
            }

            Editor.Invalidate();
        }

        private void HandleInputPointChange(Point3D point)
        {
            if (state == ToolState.SelectEndPoint)
            {
                selectedEndPoint = point;
                this.Renderer.InvalidateLight();
            }
        }

        private bool CheckIfCanPutObjectsAtFinalPosition(Point3D point, bool isPreciseInput)
        {
            // Mouse input must move at least the snapping distance from the base point. Precise
            // input allows any distance.
            var deltaDistance = isPreciseInput ? 0 : this.EditorContext.Snapping.GetDistance();

            return state == ToolState.SelectEndPoint &&
                HasUserMovedMouseOnXYPlane(selectedStartPoint, point, deltaDistance);
        }

        private bool HandlePuttingObjectsAtFinalPosition(Point3D point, bool isPreciseInput)
        {
            if (!CheckIfCanPutObjectsAtFinalPosition(point, isPreciseInput))
            {
                return false;
            }

            Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();

            // The translation comes from the end point last recorded by HandleInputPointChange,
            // read before the incoming point is stored.
            var change = (selectedEndPoint - selectedStartPoint).ConvertToIPoint();

            selectedEndPoint = point;

            MatsModelHelper.EnsureDefinitionsConsistency(Project);

            // The overwrite check gets the selected nodes, piles and columns, but not the slabs.
            if (MoveObjectsHelper.CheckIfMoveWillOverwriteSpringsOrPiles(EditorContext,
                Selection.Nodes.SelectedObjects.ToList(), Selection.Piles.SelectedObjects.ToList(), Selection.Columns.SelectedObjects.ToList(),
                change))
            {
                // The move is deferred until the user confirms. This method goes on immediately,
                // resets the state and returns true before the answer is known.
                PerformActionWhenOverwriteAllowed(() => MoveSelectedObjectBy(change));
            }
            else
            {
                MoveSelectedObjectBy(change);
            }

            // Resets the state so a repeated click or release cannot apply the same move again
            // while the move or its confirmation is pending.
            state = ToolState.SelectStartPoint;

            this.Services.GuiController.UpdateStatusBarMessage(string.Empty);

            return true;
        }

        private void MoveSelectedObjectBy(CoreAssets.Infrastructure.Data.Point change)
        {
            // Runs the move inside Services.Editor.Edit with a failure message. A false result
            // skips the post-change work below.
            var editResult = Services.Editor.Edit(() =>
            {
                MoveObjectsHelper.MoveObjects(EditorContext,
                    Selection.Nodes.SelectedObjects.ToList(),
                    Selection.Piles.SelectedObjects.ToList(),
                    Selection.Columns.SelectedObjects.ToList(),
                    Selection.Slabs.SelectedObjects.ToList(),
                    change);

            }, Strings.StringCouldNotMoveObjects.Dot());

            if (!editResult)
            {
                // On a failed edit the tool still resets and exits, with no redraw or
                // notifications.
                DoCancel(exitTool: true);
                return;
            }

            // Post-change processing runs before the redraw, so the renderers draw the updated
            // model.
            MatsModelHelper.PostModelChangeAction(Project.Model, Services.Renderer);

            RedrawObjects();

            // Node, pile and column notifications are sent on every successful move, whichever
            // kinds were actually selected.
            Services.MessageBus.NotifyEditorNodeMoved();
            Services.MessageBus.NotifyEditorPileMoved();
            Services.MessageBus.NotifyEditorColumnMoved();

            DoCancel(exitTool: true);
        }

        /// <summary>
        /// Rebuilds slab and node geometry, then invalidates the column and pile selections, slab
        /// material and the viewport so the moved objects are drawn in place.
        /// </summary>
        private void RedrawObjects()
        {
            this.Renderer.RedrawSlabsAndDependencies();
            this.Renderer.RedrawNodesAndAssignments();
            this.ActiveViewport.Renderer.ColumnsRenderer.InvalidateSelection();
            this.ActiveViewport.Renderer.PilesRenderer.InvalidateSelection();
            this.ActiveViewport.Renderer.SlabsRenderer.InvalidateSlabMaterial();
            this.ActiveViewport.Renderer.Invalidate();
        }

        private bool AnyObjectSelected()
        {
            var nodes = EditorContext.Selection.Nodes.SelectedObjects;
            var piles = EditorContext.Selection.Piles.SelectedObjects;
            var columns = EditorContext.Selection.Columns.SelectedObjects;
            var slabs = EditorContext.Selection.Slabs.SelectedObjects;

            return nodes.Any() || piles.Any() || columns.Any() || slabs.Any();
        }

        private void PerformActionWhenOverwriteAllowed(System.Action action)
        {
            // Asks the question from the application thread. When the user answers No, the action
            // is skipped and the tool stays active in SelectStartPoint.
            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                if (AskForPileOrSpringOverwrite())
                {
                    action();
                }
            });
        }

        private bool AskForPileOrSpringOverwrite()
        {
            var parentWindow = Services.WindowLocator.FindMainWindow() as Window;

            var result = this.Services.DialogService.Show(parentWindow,
                Strings.StringThereArePilesOrSpringsAssignedToTheDestinationNodesDoYouWantToOverwriteThemWithSpringsOrPiles,
                CoreAssets.AppManager.Mats.Core.MatsGlobalInfo.ShortName, MessageBoxButton.YesNo, MessageBoxImage.Question,
                MessageBoxResult.Yes, MessageBoxOptions.None);

            // Only an explicit Yes allows the overwrite. Any other result, including closing the
            // dialog, counts as a refusal.
            return result == MessageBoxResult.Yes;
        }
    }
}
