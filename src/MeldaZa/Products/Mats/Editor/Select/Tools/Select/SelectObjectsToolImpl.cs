/*
 * Runs the default select tool of the mats editor. It shows hover highlights, does rubber-band box
 * selection and drags already selected nodes, piles, columns and slabs to a new place. It also
 * handles select all, copy, paste, cut and delete from the keyboard. Most input handlers first
 * offer the event to the registered child tools and stop when a child handles it. The `state`
 * field drives the mouse gesture: mouse down chooses drag or box, mouse move hovers or previews,
 * and mouse up commits and returns to Iddle. A finished drag, from the mouse or from dynamic
 * input, goes through HandlePuttingObjectsAtFinalPosition, which may ask before overwriting piles
 * or springs.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using devDept.Eyeshot;
using devDept.Geometry;

using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Columns;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Editor.ModelDisplay;
using MeldaZa.Products.Mats.Editor.Piles;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;

using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Environment = devDept.Eyeshot.Environment;
using Point = System.Drawing.Point;
using Point3D = devDept.Geometry.Point3D;

#endregion

namespace MeldaZa.Products.Mats.Editor.Select.Tools.Select
{
    /// <summary>
    /// Editor tool that owns a list of child tools (move, copy, merge, split, offset, node
    /// alignment) and falls back to its own selection and drag logic when none of them takes an
    /// event.
    /// </summary>
    internal sealed class SelectObjectsToolImpl : BaseToolWithChildren, IMatsEditorTool, IMultiToolChild
    {
        #region Fields

        /// <summary>
        /// Passed to the deletion helper and to SelectionRenderHelper so that contexts depending on
        /// the selection are refreshed after it changes.
        /// </summary>
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;

        /// <summary>
        /// Screen rectangle returned by the last overlay draw of the box; HandleMouseMove queries
        /// the selector with this stored rectangle, not with the raw mouse positions.
        /// </summary>
        private RectangleF selectionBox = new RectangleF(0, 0, 0, 0);
        /// <summary>
        /// Gesture state; mouse up, Cancel, HandleChangedState, OnActivated and a committed dynamic
        /// input coordinate all set it back to Iddle.
        /// </summary>
        private ToolState state = ToolState.Iddle;

        /// <summary>
        /// Set only by a mouse down that starts a box selection and cleared on left mouse up or
        /// HandleChangedState; the overlay draws the box only while it is set.
        /// </summary>
        private bool buttonIsPressed;
        /// <summary>
        /// Screen position where the box started; the box spans from here to currentPosition.
        /// </summary>
        private Point initialPosition;
        /// <summary>
        /// Updated on every mouse move, even when input is not handled, so the box always ends at
        /// the latest cursor.
        /// </summary>
        private Point currentPosition;
        /// <summary>
        /// Snapped world point of the last handled left mouse down; the box branch of
        /// HandleMouseMove requires it to be non-null.
        /// </summary>
        private Point3D selectionStart;

        /// <summary>
        /// Last cursor position on the XY plane with Z dropped; Ctrl+V pastes here.
        /// </summary>
        private Point3D currentWorldPos;

        /// <summary>
        /// Drag anchor: the location of the hovered pile, column or node, or the clicked point for
        /// a slab. The move offset is measured from it.
        /// </summary>
        private Point3D dragInitialCursorPosition;
        /// <summary>
        /// End of the drag, from the snapped mouse-up point or from a committed dynamic input
        /// point.
        /// </summary>
        private Point3D dragFinalCursorPosition;
        /// <summary>
        /// Reference point for the "has the mouse really moved" threshold. Mouse down sets it, and
        /// it is replaced by LastInputPoint once the drag starts moving.
        /// </summary>
        private Point3D dragOriginPosition;

        /// <summary>
        /// Holds the copied items between Ctrl+C or Ctrl+X and Ctrl+V; copying clears it first.
        /// </summary>
        private readonly IModelClipboardService clipboardService;
        /// <summary>
        /// Checked before pasting so a paste cannot go past the allowed number of nodes.
        /// </summary>
        private readonly IMatsLimitsService matsLimitsService;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Registers the seven child tools in ChildTools and keeps the copy tool separately,
        /// because Ctrl+V pastes through it directly.
        /// </summary>
        public SelectObjectsToolImpl(
            IToolServices services,
            IMergeSlabsTool mergeSlabsTool,
            ISplitSlabsTool splitSlabsTool,
            IOffsetSlabsTool offsetSlabsTool,
            IVerticalNodesAlignmentTool verticalNodesAlignmentTool,
            IHorizontalNodesAlignmentTool horizontalNodesAlignmentTool,
            ICopyModelTool copyModelTool,
            IMoveModelTool moveModelTool,
            IContextsSelectStateInvalidator contextsSelectStateInvalidator,
            IModelClipboardService clipboardService,
            IMatsLimitsService matsLimitsService)
            : base(services)
        {
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            this.ChildTools.AddRange(
                new IChildMatsEditorTool[]
                    {
                        moveModelTool,
                        copyModelTool,
                        mergeSlabsTool,
                        splitSlabsTool,
                        offsetSlabsTool,
                        verticalNodesAlignmentTool,
                        horizontalNodesAlignmentTool
                    });

            this.CopyModelTool = copyModelTool;
            this.clipboardService = clipboardService;
            this.matsLimitsService = matsLimitsService;
        }

        #endregion

        #region Enums

        /// <summary>
        /// Iddle means no gesture. MultiSelectBoxEnabled means the left button went down away from
        /// a selected object, or with Ctrl. ObjectsSelectedForDrag means it went down on an already
        /// selected object without Ctrl.
        /// </summary>
        private enum ToolState
        {
            Iddle, 
            MultiSelectBoxEnabled, 
            ObjectsSelectedForDrag
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// True while a gesture is in progress, or while Iddle if any child tool is enabled.
        /// </summary>
        public bool IsWorking
        {
            get
            {
                if (state == ToolState.Iddle && this.ChildTools.Any(item => item.IsEnabled))
                {
                    return true;
                }

                return state != ToolState.Iddle;
            }
        }

        #endregion

        #region Properties

        protected ICopyModelTool CopyModelTool { get; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Base and child tools cancel first, and a child that handles the cancel ends it here.
        /// Otherwise a cancel during a gesture only ends the gesture, and a cancel while already
        /// Iddle clears the whole selection.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();
            if (this.HandleChildToolCancel())
            {
                return;
            }

            ToolState previousState = this.state;

            this.state = ToolState.Iddle;
            this.DeactivateDynamicInput();

            if (previousState == ToolState.Iddle)
            {
                this.Selection.ClearAll();
                this.RenderAfterSelectionChanged();
                this.HandleChildToolCancel();
            }

            this.Editor.Invalidate();
        }

        /// <summary>
        /// Snaps the cursor and shows its coordinates in the status bar, then lets a child tool
        /// draw. Otherwise it draws either the drag preview or the hover highlights, and finally
        /// the box.
        /// </summary>
        public override void HandleDrawOverlay(Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            if (!this.CanHandleUserInput())
            {
                return;
            }

            planePosition = this.PerformSnap(SnapItemType.All, planePosition);
            this.Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

            if (this.HandleChildToolDrawOverlay(data, screenPosition, planePosition))
            {
                return;
            }

            // The drag preview appears only once the cursor is more than the snapping distance
            // from dragOriginPosition. The translation is XY only: an anchor of (2,3) and a cursor
            // of (5,7) give (3,4).
            if (this.state == ToolState.ObjectsSelectedForDrag && this.Selection.AnyLastSelected()
                && this.HasUserMovedMouseOnXYPlane(this.dragOriginPosition, planePosition, this.EditorContext.Snapping.GetDistance()))
            {
                var translation = new Point3D(planePosition.X - this.dragInitialCursorPosition.X, planePosition.Y - this.dragInitialCursorPosition.Y);
                MatsModelDisplayHelper.DrawOverlay(this.EditorContext, this.Editor, translation);
                this.DrawMoveIndicator(this.dragInitialCursorPosition, planePosition);
                this.PerformSnapOverlay(SnapItemType.All, planePosition);
            }
            else
            {
                // Each kind is highlighted only when exactly one object of it is hovered; a node,
                // a slab, a column and a pile can all be highlighted in the same frame.
                if (this.Selection.Nodes.Hovered.Count == 1)
                {
                    this.DrawSinglePoint(this.Selection.Nodes.Hovered.Last().Point, RendererConstants.HoveredNodeColor, RendererConstants.HoveredNodeSize);
                }

                if (this.Selection.Slabs.Hovered.Count == 1)
                {
                    var hoveredSlab = this.Selection.Slabs.Hovered.Last();
                    var points = MatsSlabsHelper.GetRenderPoints(this.Settings, hoveredSlab, null);
                    MatsSlabsHelper.DrawSlab(points, this.EditorContext, ObjectDrawContext.Hover, hoveredSlab.Assignments.Type);
                }

                if (this.Selection.Columns.Hovered.Count == 1)
                {
                    var hoveredColumn = this.Selection.Columns.Hovered.Last();
                    // The column is drawn with its temporary assignment from the project, not only
                    // its location.
                    var column = this.Project.TemporaryAssignments.GetColumn(hoveredColumn);
                    MatsColumnsHelper.DrawColumn(new Point3D(hoveredColumn.Location.X, hoveredColumn.Location.Y), column, this.EditorContext, this.Editor, this.RenderContext, ObjectDrawContext.Hover);
                }

                if (this.Selection.Piles.Hovered.Count == 1)
                {
                    var hoveredPile = this.Selection.Piles.Hovered.Last();
                    var pile = this.Project.TemporaryAssignments.GetPile(hoveredPile);
                    MatsPilesHelper.DrawPile(hoveredPile.Location.Convert(), pile, this.EditorContext, this.Editor, this.RenderContext, ObjectDrawContext.Hover);
                }
            }

            // The rectangle is redrawn and stored on each overlay pass; mouse move then hovers the
            // objects inside this stored rectangle.
            if (this.buttonIsPressed && this.state == ToolState.MultiSelectBoxEnabled)
            {
                this.selectionBox = ToolsHelper.DrawSelectionBox(this.initialPosition, this.currentPosition, this.Editor, this.RenderContext, this.Renderer);
            }
        }

        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            if (this.HandleChildToolMouseDown(args, screenPosition, planePosition))
            {
                return;
            }

            // Only a left press that does not cancel goes on. TryCancel lets a right press through
            // as "not cancelled" only while Iddle.
            if (!this.TryCancel(args) && this.CanHandleUserInput(true) && args.ChangedButton == MouseButton.Left)
            {
                planePosition = this.PerformSnap(SnapItemType.All, planePosition);
                this.selectionStart = planePosition;
                // Records the current selection as the "last selected" set before the gesture. A
                // Ctrl box selection reselects it on each move, and a plain box clears it below.
                this.UpdateLastSelectedObjects();

                // Pressing on an object that is already selected starts a drag. With Ctrl held, a
                // box gesture always starts instead, so Ctrl-clicks change the selection rather
                // than move it.
                if (this.ObjectWasPreviouslySelected() && !this.IsControlKeyPressed())
                {
                    this.state = ToolState.ObjectsSelectedForDrag;
                    this.dragOriginPosition = planePosition;
                    // The anchor comes from the hovered object's own location, so the move offset
                    // is measured from that object and not from the click point; it is then handed
                    // to HandleInputPoint.
                    this.dragInitialCursorPosition = this.GetCenterOfSelectedObject(planePosition);
                    this.HandleInputPoint(this.dragInitialCursorPosition);
                    if (!this.IsControlKeyPressed())
                    {
                        // Re-adds the hovered objects that are already selected; if none is found,
                        // the selection is updated from the hover instead.
                        this.AddToOrClearSelection();
                    }
                }
                else
                {
                    this.state = ToolState.MultiSelectBoxEnabled;
                    this.buttonIsPressed = true;
                    // The box starts at the press position and ends at the last mouse-move
                    // position.
                    this.initialPosition = screenPosition;
                    this.selectionBox = ToolsHelper.DrawSelectionBox(this.initialPosition, this.currentPosition, this.Editor, this.RenderContext, this.Renderer);

                    if (!this.IsControlKeyPressed())
                    {
                        this.Selection.ClearLastSelectedObjects();
                    }
                }
            }
        }

        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);

            // Stored before the input check so the box end and the paste target follow the cursor
            // even while input is not handled.
            this.currentPosition = screenPosition;
            this.currentWorldPos = new Point3D(planePosition.X, planePosition.Y);

            if (!this.CanHandleUserInput())
            {
                return;
            }

            if (this.HandleChildToolMouseMove(args, screenPosition, planePosition))
            {
                return;
            }

            planePosition = new Point3D(planePosition.X, planePosition.Y);

            // Hover is rebuilt from scratch on every handled move according to the current state.
            this.Selection.ClearHover();

            if (this.state == ToolState.Iddle)
            {
                // While Iddle, hovers whatever lies under the cursor; the selected columns or
                // piles are passed to the selector along with the point.
                ObjectsSelection objectsInPoint =
                    this.Selection.Selector.GetBy(planePosition, this.Selection.GetSelectedColumnsOrPiles());
                this.Selection.Hover(objectsInPoint);
                this.Renderer.InvalidateLight();
            }
            else if (this.state == ToolState.MultiSelectBoxEnabled && this.selectionStart != null)
            {
                // With Ctrl, the objects recorded at mouse down are reselected so the box adds to
                // them instead of replacing them.
                if (this.IsControlKeyPressed())
                {
                    this.Selection.SelectLastSelectedObjects();
                }

                // Objects inside the box are only hovered here; the selection changes on mouse up.
                ObjectsSelection objects = this.Selection.Selector.GetBy(this.selectionBox);
                this.Selection.Hover(objects);
                this.Renderer.InvalidateLight();
            }
            else if (this.state == ToolState.ObjectsSelectedForDrag
                && this.HasUserMovedMouseOnXYPlane(this.dragOriginPosition, planePosition, this.EditorContext.Snapping.GetDistance()))
            {
                // Once the move passes the threshold, the origin moves to the last input point and
                // dynamic input opens for typing a relative translation. The viewport is
                // invalidated directly only when dynamic input is disabled.
                this.dragOriginPosition = this.LastInputPoint;
                if (!this.EditorContext.Settings.DynamicInput.Enabled)
                {
                    this.Viewports.InvalidateCurrent();
                }

                this.SetupDynamicInputRelative(Strings.StringSpecifyTranslation);
            }
        }

        public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            // Child tools see only left button releases that can be handled; every other release
            // leaves the state untouched.
            if (this.CanHandleUserInput(true) && args.ChangedButton == MouseButton.Left)
            {
                if (this.HandleChildToolMouseUp(args, screenPosition, planePosition))
                {
                    return;
                }

                if (this.state == ToolState.MultiSelectBoxEnabled)
                {
                    // Runs while state is still MultiSelectBoxEnabled, because
                    // UpdateSelectedObjects reads the state to tell box selection apart. The reset
                    // below must come after it.
                    this.UpdateSelectedObjects();
                }
                else if (this.state == ToolState.ObjectsSelectedForDrag && this.Selection.AnyLastSelected())
                {
                    // A release beyond the threshold moves the selection to the snapped point; a
                    // release close to the press counts as a click and only redraws.
                    if (this.HasUserMovedMouseOnXYPlane(this.dragOriginPosition, planePosition, this.EditorContext.Snapping.GetDistance()))
                    {
                        planePosition = this.PerformSnap(SnapItemType.All, planePosition);
                        this.dragFinalCursorPosition = planePosition;

                        this.HandlePuttingObjectsAtFinalPosition();
                    }
                    else
                    {
                        this.Renderer.Invalidate();
                    }

                    this.DeactivateDynamicInput();
                }

                // Every handled left release ends the gesture, whatever branch ran.
                this.buttonIsPressed = false;
                this.state = ToolState.Iddle;
            }
        }

        /// <summary>
        /// A committed dynamic input point becomes the drag end, taking the same move path as a
        /// mouse release, and the event is marked handled.
        /// </summary>
        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);

            if (this.HandleChildToolDynamicInputCoordinateCommited(args))
            {
                return;
            }

            this.dragFinalCursorPosition = args.Point;

            this.HandlePuttingObjectsAtFinalPosition();
            this.DeactivateDynamicInput();
            this.state = ToolState.Iddle;

            args.Handled = true;
        }

        /// <summary>
        /// Base key handling runs only when no child tool took the key. Delete sends a delete
        /// request over the message bus instead of deleting directly.
        /// </summary>
        public override void HandleKeyUp(KeyEventArgs args)
        {
            if (this.HandleChildToolKeyUp(args))
            {
                return;
            }

            base.HandleKeyUp(args);

            if (args.Key == Key.Delete)
            {
                this.RemoveObjects();
            }
        }

        /// <summary>
        /// Drops any gesture in progress when the editor state changes.
        /// </summary>
        public override void HandleChangedState()
        {
            base.HandleChangedState();

            this.state = ToolState.Iddle;
            this.buttonIsPressed = false;
        }

        /// <summary>
        /// The shortcuts are checked independently. Ctrl+V pastes at the last cursor position, and
        /// Ctrl+X does nothing unless something is selected, then copies and deletes.
        /// </summary>
        public override void HandleKeyDown(KeyEventArgs args)
        {
            base.HandleKeyDown(args);

            if (this.HandleChildToolKeyDown(args))
            {
                return;
            }

            if (this.IsControlKeyPressed() && args.Key == Key.A)
            {
                this.SelectAll();
            }

            if (this.IsControlKeyPressed() && args.Key == Key.C)
            {
                this.PerformCopy();
            }

            if (this.IsControlKeyPressed() && args.Key == Key.V)
            {
                this.PerformPaste(this.currentWorldPos);
            }

            if (this.IsControlKeyPressed() && args.Key == Key.X && this.EditorContext.Selection.AnyObjectSelected())
            {
                this.PerformCopy();
                this.DeleteSelection();
            }
        }

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            // The snapped point is filled in before the base handler runs, so the base sees it.
            args.SnappedPoint = this.PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateChange(args);
            this.HandleChildDynamicInputCoordinateChange(args);
        }

        public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
        {
            base.HandleDynamicInputCoordinateValidation(args);
            this.HandleChildDynamicInputCoordinateValidation(args);
        }

        /// <summary>
        /// Detaching before attaching keeps each handler subscribed once, even if the tool is
        /// activated again without being deactivated.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();
            this.state = ToolState.Iddle;
            this.DetachEventHandlers();
            this.AttachEventHandlers();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // Cancel runs while the event handlers are still attached, so a selection it clears
            // still triggers Selection_Cleared.
            this.Cancel();
            this.DetachEventHandlers();
        }

        public void InvalidateContext()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// A right press while Iddle is not treated as a cancel and the event stays unhandled.
        /// Otherwise the base decides, and its answer also marks the event handled.
        /// </summary>
        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            if (args.ChangedButton == MouseButton.Right && this.state == ToolState.Iddle)
            {
                return false;
            }

            args.Handled = base.TryCancel(args);
            return args.Handled;
        }

        private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Undo or redo changes make the dynamic dimensions render again.
            this.ActiveViewport?.Renderer.DynamicDimensionsRenderer.Invalidate();
        }

        private void Selection_Cleared(object sender, EventArgs e)
        {
            // Refreshes dimensions and selection-dependent rendering whenever any selection is
            // cleared.
            this.ActiveViewport?.Renderer.DynamicDimensionsRenderer.Invalidate();
            this.RenderAfterSelectionChanged();
        }

        #endregion

        /// <summary>
        /// Does nothing with an empty selection. The deletion and the following Cancel run inside
        /// one Editor.Edit call, then everything is redrawn and a selection change is announced.
        /// </summary>
        private void DeleteSelection()
        {
            if (!this.EditorContext.Selection.AnyObjectSelected())
            {
                return;
            }

            this.Services.Editor.Edit(
                () =>
                    {
                        MatsModelHelper.DeleteCurrentSelection(this.EditorContext, this.contextsSelectStateInvalidator);
                        this.Cancel();
                    });
            this.Viewports.Renderer.RedrawAll();
            this.Services.MessageBus.NotifyEditorSelectionChanged();
        }

        private void PerformCopy()
        {
            // Copies only when at least one of the four kinds has a selection, so an empty copy
            // keeps the earlier clipboard content.
            if (!this.Selection.Nodes.Empty || !this.Selection.Columns.Empty || !this.Selection.Piles.Empty || !this.Selection.Slabs.Empty)
            {
                this.clipboardService.Clear();
                this.clipboardService.AppendSelection(this.Selection);
            }
        }

        /// <summary>
        /// Pastes only when the clipboard has items and a cursor position is known.
        /// </summary>
        private void PerformPaste(Point3D destination)
        {
            if (this.clipboardService.ContainsAnyItem && destination != null)
            {
                // Counts distinct nodes, piles and columns together against the node limit; slabs
                // are not part of the count.
                var numberOfNodes = this.clipboardService.Nodes.Concat(this.clipboardService.Piles).Concat(this.clipboardService.Columns).Distinct().Count();
                if (!this.matsLimitsService.CanAddNodes(numberOfNodes))
                {
                    return;
                }

                // The clipboard centre and the destination are both handed to the copy tool.
                Point3D center = this.clipboardService.CalculateCenter();

                this.CopyModelTool.PerformCopyPasteObjects(
                    center,
                    destination,
                    this.clipboardService.Nodes,
                    this.clipboardService.Piles,
                    this.clipboardService.Columns,
                    this.clipboardService.Slabs);
            }
        }

        /// <summary>
        /// Chooses the drag anchor by priority: pile, column, node, then slab. A slab has no single
        /// location, so the click point is used, and null comes back when nothing is hovered.
        /// </summary>
        private Point3D GetCenterOfSelectedObject(Point3D planePosition)
        {
            var lastHoveredPile = this.Selection.Piles.Hovered.LastOrDefault();
            var lastHoveredColumn = this.Selection.Columns.Hovered.LastOrDefault();
            var lastHoveredNode = this.Selection.Nodes.Hovered.LastOrDefault();
            var lastHoveredSlab = this.Selection.Slabs.Hovered.LastOrDefault();

            if (lastHoveredPile != null)
            {
                return lastHoveredPile.Location.Convert();
            }

            if (lastHoveredColumn != null)
            {
                return lastHoveredColumn.Location.Convert();
            }

            if (lastHoveredNode != null)
            {
                return lastHoveredNode.Location.Convert();
            }

            if (lastHoveredSlab != null)
            {
                return planePosition;
            }

            return null;
        }

        private void HandlePuttingObjectsAtFinalPosition()
        {
            // Pending in-place edits are committed first so the move works on the current values.
            this.Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();

            // The offset is the drag end minus the anchor; for example, an anchor of (2,3) and an
            // end of (5,7) give a change of (3,4).
            DataPoint change = (this.dragFinalCursorPosition - this.dragInitialCursorPosition).ConvertToIPoint();
            MatsModelHelper.EnsureDefinitionsConsistency(this.Project);

            // If the move would overwrite springs or piles at the destination, it runs only after
            // the user confirms. That dialog is posted to the application thread, so the move may
            // happen after this method has returned.
            if (MoveObjectsHelper.CheckIfMoveWillOverwriteSpringsOrPiles(
                this.EditorContext, 
                this.Selection.Nodes.SelectedObjects.ToList(), 
                this.Selection.Piles.SelectedObjects.ToList(), 
                this.Selection.Columns.SelectedObjects.ToList(),
                change))
            {
                this.PerformActionWhenOverwriteAllowed(() => this.MoveSelectedObjectBy(change));
            }
            else
            {
                this.MoveSelectedObjectBy(change);
            }

            this.state = ToolState.Iddle;
            this.Services.GuiController.UpdateStatusBarMessage(string.Empty);
        }

        /// <summary>
        /// The move runs inside Editor.Edit with an error message. When Edit reports failure,
        /// nothing is redrawn or announced.
        /// </summary>
        private void MoveSelectedObjectBy(DataPoint change)
        {
            if (!this.Services.Editor.Edit(
                    () => MoveObjectsHelper.MoveObjects(
                        this.EditorContext,
                        this.Selection.Nodes.SelectedObjects.ToList(),
                        this.Selection.Piles.SelectedObjects.ToList(),
                        this.Selection.Columns.SelectedObjects.ToList(),
                        this.Selection.Slabs.SelectedObjects.ToList(),
                        change),
                    Strings.StringCouldNotMoveObjects.Dot()))
            {
                return;
            }

            MatsModelHelper.PostModelChangeAction(this.Project.Model, this.Services.Renderer);
            this.RedrawObjects();
            this.Services.MessageBus.NotifyEditorNodeMoved();
            this.Services.MessageBus.NotifyEditorPileMoved();
            this.Services.MessageBus.NotifyEditorColumnMoved();
            // Hovers the moved selection again so the highlights follow it to its new place.
            this.Selection.HoverSelected();
        }

        /// <summary>
        /// Redraws slabs, nodes, piles and columns, then the grid, and finally invalidates the
        /// view.
        /// </summary>
        private void RedrawObjects()
        {
            this.Renderer.RedrawSlabsAndDependencies();
            this.Renderer.RedrawNodesAndAssignments();
            this.Renderer.RedrawPiles();
            this.Renderer.RedrawColumns();
            this.Services.Renderer.RedrawGridAndDependencies();
            this.Services.Renderer.Invalidate();
        }

        /// <summary>
        /// Each kind contributes its hovered object only if it is already selected, and each one
        /// found is added to the selection. If none is found, the selection is updated from the
        /// hover, with the box flag false because the state is ObjectsSelectedForDrag.
        /// </summary>
        private void AddToOrClearSelection()
        {
            var hoveredNode = this.FindHoveredObject(this.Selection.Nodes);
            NodeModel hoveredPile = this.FindHoveredObject(this.Selection.Piles);
            NodeModel hoveredColumn = this.FindHoveredObject(this.Selection.Columns);
            ShapeModel hoveredSlab = this.FindHoveredObject(this.Selection.Slabs);
            var didObjectsSelectionChanged = hoveredNode == null && hoveredPile == null && hoveredColumn == null && hoveredSlab == null;

            if (hoveredNode != null)
            {
                this.Selection.Nodes.AddSelected(hoveredNode);
            }

            if (hoveredSlab != null)
            {
                this.Selection.Slabs.AddSelected(hoveredSlab);
            }

            if (hoveredColumn != null)
            {
                this.Selection.Columns.AddSelected(hoveredColumn);
            }

            if (hoveredPile != null)
            {
                this.Selection.Piles.AddSelected(hoveredPile);
            }

            if (didObjectsSelectionChanged)
            {
                this.UpdateSelectedObjects();
            }
        }

        /// <summary>
        /// Returns the first hovered object of this kind only when it is also selected. Nothing
        /// hovered or a hovered object that is not selected both give default(T).
        /// </summary>
        private T FindHoveredObject<T>(ObjectsSelectionManager<T> objectSelection)
        {
            T currentlyHovered = objectSelection.Hovered.FirstOrDefault();
            T selectedObject = objectSelection.SelectedObjects.FirstOrDefault(item => item.Equals(currentlyHovered));

            if (currentlyHovered == null)
            {
                return default(T);
            }

            return selectedObject;
        }

        private void UpdateLastSelectedObjects()
        {
            this.Selection.UpdateLastSelectedObjects();
        }

        /// <summary>
        /// Commits pending edits before the selection-change helper runs, then invalidates the
        /// current viewport.
        /// </summary>
        private void RenderAfterSelectionChanged()
        {
            this.Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
            SelectionRenderHelper.HandleSelectionChange(this.Services, this.contextsSelectStateInvalidator);
            this.Services.Renderer.InvalidateCurrent();
        }

        private void UpdateSelectedObjects()
        {
            // The Ctrl key and whether a box gesture is active tell the selection how to merge the
            // hovered objects.
            this.Selection.UpdateSelectedObjects(this.IsControlKeyPressed(), this.state == ToolState.MultiSelectBoxEnabled);
            this.RenderAfterSelectionChanged();
        }

        private void SelectAll()
        {
            this.Selection.SelectAll();
            this.RenderAfterSelectionChanged();
        }

        private void RemoveObjects()
        {
            this.Services.MessageBus.RequestDeleteSelectedObjects();
        }

        /// <summary>
        /// True if the last hovered object of any kind is already selected. For a kind with nothing
        /// hovered, LastOrDefault gives null, and that null is what gets looked up in the
        /// selection.
        /// </summary>
        private bool ObjectWasPreviouslySelected()
        {
            var lastHoveredPile = this.Selection.Piles.Hovered.LastOrDefault();
            var lastHoveredColumn = this.Selection.Columns.Hovered.LastOrDefault();
            var lastHoveredNode = this.Selection.Nodes.Hovered.LastOrDefault();
            var lastHoveredSlab = this.Selection.Slabs.Hovered.LastOrDefault();

            return this.Selection.Piles.SelectedObjects.Contains(lastHoveredPile)
                   || this.Selection.Columns.SelectedObjects.Contains(lastHoveredColumn)
                   || this.Selection.Nodes.SelectedObjects.Contains(lastHoveredNode)
                   || this.Selection.Slabs.SelectedObjects.Contains(lastHoveredSlab);
        }

        /// <summary>
        /// Removing before adding keeps each handler subscribed at most once.
        /// </summary>
        private void AttachEventHandlers()
        {
            this.UndoManager.PropertyChanged -= this.UndoManager_PropertyChanged;
            this.UndoManager.PropertyChanged += this.UndoManager_PropertyChanged;
            this.Selection.AnySelectionCleared -= this.Selection_Cleared;
            this.Selection.AnySelectionCleared += this.Selection_Cleared;
        }

        private void DetachEventHandlers()
        {
            this.UndoManager.PropertyChanged -= this.UndoManager_PropertyChanged;
            this.Selection.AnySelectionCleared -= this.Selection_Cleared;
        }

        /// <summary>
        /// The question is posted to the application thread, and the action runs only if the user
        /// answers Yes.
        /// </summary>
        private void PerformActionWhenOverwriteAllowed(Action action)
        {
            LayoutHelper.BeginInvokeOnApplicationThread(
                () =>
                    {
                        if (this.AskForPileOverwrite())
                        {
                            action();
                        }
                    });
        }

        private bool AskForPileOverwrite()
        {
            // The dialog is owned by the main window when it is a WPF Window, otherwise the owner
            // is null; only a Yes answer returns true.
            var window = this.Services.WindowLocator.FindMainWindow() as Window;
            MessageBoxResult result = this.Services.DialogService.Show(
                window,
                Strings.StringThereArePilesOrSpringsAssignedToTheDestinationNodesDoYouWantToOverwriteThemWithSpringsOrPiles,
                MatsGlobalInfo.ShortName,
                MessageBoxButton.YesNo);
            return result == MessageBoxResult.Yes;
        }
    }
}
