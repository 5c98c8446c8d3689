/*
 * Copies the selected nodes, piles, columns and slabs by a translation the user picks with two
 * points: a base point, then a destination. The tool is a two-state machine: mouse presses, mouse
 * releases and committed dynamic-input coordinates all go through HandleInputPoint or
 * HandlePuttingObjectsAtFinalPosition, which capture the base point first and attempt the copy
 * second. While the tool waits for the end point, overlay drawing previews the translated
 * selection and draws a move indicator from the stored base point. A successful copy runs inside
 * Services.Editor.Edit, then invalidates select state, redraws the renderers, publishes
 * message-bus notifications and resets the tool, which also toggles it off. The insertionPoint
 * field is shared between dynamic-input changes and overlay drawing, and mouse moves clear it.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Tools;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.ModelDisplay;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using Point3D = devDept.Geometry.Point3D;
using Point = System.Drawing.Point;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
	internal sealed class CopyModelTool : MatsEditorTool, ICopyModelTool
	{
		#region Fields

		/// <summary>
		/// Called after a successful paste to invalidate the select state of the current
		/// EditorContext.
		/// </summary>
		private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
		/// <summary>
		/// Asked before copying whether the count of distinct selected nodes, piles and columns can
		/// be added; a refusal cancels and exits the tool.
		/// </summary>
		private readonly IMatsLimitsService matsLimitsService;
		private bool isEnabled;
		/// <summary>
		/// Base point captured by the first accepted input; the copy offset is the destination
		/// minus this point.
		/// </summary>
		private Point3D selectedStartPoint;
		/// <summary>
		/// Coordinate from dynamic input, set on coordinate change and cleared by mouse moves and
		/// DoCancel; when it is non-null, the overlay uses it instead of the mouse position.
		/// </summary>
		private Point3D insertionPoint;
		/// <summary>
		/// Defaults to SelectStartPoint, the first enum value, so a new tool waits for a base
		/// point.
		/// </summary>
		private ToolState state;

		#endregion

		#region Constructors

		public CopyModelTool(IToolServices viewports, IContextsSelectStateInvalidator contextsSelectStateInvalidator, IMatsLimitsService matsLimitsService)
			: base(viewports)
		{
			this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
			this.matsLimitsService = matsLimitsService;
		}

		#endregion

		#region Properties

		public bool IsEnabled
		{
			get
			{
				return isEnabled;
			}

			set
			{
				// Acts only on a real change; disabling resets the state without exiting the tool
				// (DoCancel(false)) and turns off dynamic input.
				if (isEnabled != value)
				{
					isEnabled = value;
					if (isEnabled)
					{
						// updating the status bar instruction
						this.Services.GuiController.UpdateStatusBarMessage(Strings.StringMoveToolSpecifyStartPoint);
						this.SetupDynamicInputRegular(Strings.StringSpecifyBasePoint);
					}
					else
					{
						DoCancel(false);
						this.DeactivateDynamicInput();
					}
				}
			}
		}

		#endregion

		#region Methods

		#region Public methods

		/// <summary>
		/// Rejects the move when it is too small, then copies with offset destination minus
		/// startPos; e.g. start (0,0) and snapped destination (5,2) copy with change (5,2). It
		/// returns false before any redraw or notification when the move is too small or the edit
		/// fails.
		/// </summary>
		public bool PerformCopyPasteObjects(
			Point3D startPos,
			Point3D destination,
			List<NodeModel> nodes,
			List<NodeModel> piles,
			List<NodeModel> columns,
			List<ShapeModel> slabs,
			bool isPreciseInput)
		{
			destination = this.PerformSnap(SnapItemType.All, destination);

			if (!CheckIfCanPutObjectsAtFinalPosition(startPos, destination, isPreciseInput))
			{
				return false;
			}
			// make sure no input is in edit mode
			this.Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();

			// which operations should be undoable
			var change = MatsSlabsHelper.ConvertToIPoint(destination - startPos);
			var movingSucceded = this.Services.Editor.Edit(() => { CopyObjectsHelper.CopyObjects(this.Services.StorageModelConverter, this.EditorContext, nodes, piles, columns, slabs, change); }, Strings.StringCouldNotPasteTheObjects.Dot());

			if (!movingSucceded)
			{
				return false;
			}

			// The refreshes and notifications below run only after the edit succeeds.
			this.contextsSelectStateInvalidator.Invalidate(this.EditorContext);

			this.Project.Model.PostModelChangeAction(this.Services.Renderer);
			this.Services.MessageBus.NotifyEditorNodeMoved();
			this.Services.MessageBus.NotifyEditorPileMoved();
			this.Services.MessageBus.NotifyEditorColumnMoved();

			this.Renderer.RedrawSlabsAndDependencies();
			this.Renderer.RedrawNodesAndAssignments();
			this.ActiveViewport.Renderer.ColumnsRenderer.InvalidateSelection();
			this.ActiveViewport.Renderer.PilesRenderer.InvalidateSelection();
			this.ActiveViewport.Renderer.SlabsRenderer.InvalidateSlabMaterial();
			this.ActiveViewport.Renderer.Invalidate();


			this.Services.MessageBus.NotifyEditorNodesSelectionChanged();
			this.Services.MessageBus.NotifyEditorPilesSelectionChanged();
			this.Services.MessageBus.NotifyEditorColumnsSelectionChanged();
			this.Services.MessageBus.NotifyEditorSlabsSelectionChanged();

			return true;
		}

		public override void Cancel()
		{
			base.Cancel();
			// Canceling during base-point selection exits the tool; canceling while waiting for
			// the end point only returns to base-point selection.
			var exitTool = (this.state == ToolState.SelectStartPoint);
			DoCancel(exitTool);
		}

		public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
		{
			// Returns false when input can't be handled or nothing is selected, so dynamic-input
			// callers get Handled set to false.
			if (!this.CanHandleUserInput(true) || !this.AnyObjectSelected())
			{
				return false;
			}
			if (this.state == ToolState.SelectStartPoint)
			{
				selectedStartPoint = point;
				state = ToolState.SelectEndPoint;

				this.Services.GuiController.UpdateStatusBarMessage(Strings.StringMoveToolSpecifyEndPoint);
				base.HandleInputPoint(point, isPreciseInput);
				this.SetupDynamicInputRelative(Strings.StringSpecifyTranslation);
				Editor.DynamicInput.HandleEditorMousePositionChanged(point);

				return true;
			}
			else
			{
				// The second point attempts the copy; on success the tool resets and toggles
				// itself off.
				return HandlePuttingObjectsAtFinalPosition(point, isPreciseInput);
			}
		}

		public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
		{
			base.HandleDynamicInputCoordinateCommited(args);

			// Typed coordinates count as precise, so the movement check uses a zero snap distance.
			args.Handled = HandleInputPoint(args.Point, true);
		}

		public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
		{
			// The dynamic input follows the typed insertion point until the next mouse move resets
			// this flag.
			this.Editor.DynamicInput.ShouldFollowInsertionPoint = true;
			base.HandleDynamicInputCoordinateChange(args);

			insertionPoint = args.Point;
			this.Editor.Invalidate();

			this.HandleInputPointChange();
		}

		public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseDown(args, screenPosition, planePosition);

			if (TryCancel(args))
			{
				return;
			}

			// Snapping happens before state handling, so both the base point and the destination
			// land on snap items.
			planePosition = PerformSnap(SnapItemType.All, planePosition);
			this.HandleInputPoint(planePosition);
		}

		public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseUp(args, screenPosition, planePosition);
			
			// After the press sets the base point, the release of the same click also tries to
			// place the objects. A click released on the same spot fails the movement check and
			// leaves the tool waiting, while a drag that ends beyond the snap distance copies at
			// once.
			if (this.CanHandleUserInput(true) && this.AnyObjectSelected())
			{
				planePosition = PerformSnap(SnapItemType.All, planePosition);
				HandlePuttingObjectsAtFinalPosition(planePosition, isPreciseInput: false);
			}
		}

		public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseMove(args, screenPosition, planePosition);

			// Mouse movement takes over from any typed coordinate.
			this.insertionPoint = null;
			this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;

			if (!this.CanHandleUserInput(false))
			{
				return;
			}

			planePosition = PerformSnap(SnapItemType.All, planePosition);
			this.HandleInputPointChange();
		}

		public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
		{
			// The snapped point is set before the base handler runs, so the base handler sees it.
			args.SnappedPoint = this.PerformSnap(SnapItemType.All, args.InputPoint);
			base.HandleDynamicInputCoordinateSnapRequested(args);
		}

		public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
		{
			base.HandleDrawOverlay(data, screenPosition, planePosition);

			planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);
			this.Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);
			
			if (state == ToolState.SelectEndPoint)
			{
				// Preview vector from base point to current end; e.g. base (1,1) and end (4,3)
				// give (3,2).
				var end = insertionPoint ?? planePosition;
				var vec = end - selectedStartPoint;
				MatsModelDisplayHelper.DrawOverlay(this.EditorContext, Editor, vec);
				DrawMoveIndicator(selectedStartPoint, insertionPoint ?? planePosition);
			}

			// Before a base point is chosen, only the typed insertion point is marked.
			if (insertionPoint != null && state == ToolState.SelectStartPoint)
			{
				DrawInsertionPoint(insertionPoint);
			}
		}

		#endregion

		#region Private methods

		#region Overridden methods

		protected override bool TryCancel(MouseButtonEventArgs args)
		{
			var result = base.TryCancel(args);

			// For some reason and only in this tool, the base behavior is making
			// the context menu appear after canceling the tool. Here we just make sure
			// that it doesn't happen.
			args.Handled = true;

			return result;
		}
		#endregion

		private void DoCancel(bool exitTool)
		{
			// Always rearms regular dynamic input for a new base point; exitTool additionally asks
			// the message bus to toggle this tool off.
			state = ToolState.SelectStartPoint;

			this.insertionPoint = null;
			this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;
			this.SetupDynamicInputRegular(Strings.StringSpecifyBasePoint);
			if (exitTool)
			{
				this.Services.MessageBus.RequestToggleTool(this);
			}

			this.Editor.Invalidate();
		}

		private void HandleInputPointChange()
		{
			if (state == ToolState.SelectEndPoint)
			{
				// The slabs that are being moved can't be seen by any selection passes
				// because their layer is under the slab selection layer. We need to make sure
				// that we call renderer.Invalidate() so that they are redrawn with a new
				// tranformation matrix.
				Renderer.InvalidateLight();
			}
		}

		private bool CheckIfCanPutObjectsAtFinalPosition(Point3D startPos, Point3D destination, bool isPreciseInput)
		{
			// Precise input uses zero tolerance, so any nonzero move passes; mouse input uses the
			// editor's snap distance as the tolerance passed to HasUserMovedMouseOnXYPlane.
			var snapDistance = isPreciseInput ? 0 : this.EditorContext.Snapping.GetDistance();
			return this.HasUserMovedMouseOnXYPlane(startPos, destination, snapDistance);
		}

		private bool HandlePuttingObjectsAtFinalPosition(Point3D destination, bool isPreciseInput)
		{
			if (this.state != ToolState.SelectEndPoint)
			{
				return false;
			}

			// Distinct counts an object only once even if it appears in several selections; slabs
			// are not counted against the limit.
			var objectsToCopy = this.EditorContext.Selection.Nodes.SelectedObjects
				.Concat(this.EditorContext.Selection.Piles.SelectedObjects)
				.Concat(this.EditorContext.Selection.Columns.SelectedObjects)
				.Distinct()
				.Count();
			if (!this.matsLimitsService.CanAddNodes(objectsToCopy))
			{
				DoCancel(true);
				return false;
			}

			if (!PerformCopyPasteObjects(
				selectedStartPoint,
				destination,
				this.EditorContext.Selection.Nodes.SelectedObjects.ToList(),
				this.EditorContext.Selection.Piles.SelectedObjects.ToList(),
				this.EditorContext.Selection.Columns.SelectedObjects.ToList(),
				this.EditorContext.Selection.Slabs.SelectedObjects.ToList(),
				isPreciseInput))
			{
				return false;
			}

			// updating the status bar instruction
			this.state = ToolState.SelectStartPoint;
			this.Services.GuiController.UpdateStatusBarMessage(string.Empty);
			this.DoCancel(true);

			return true;
		}

		/// <summary>
		/// True when at least one of the four selections (nodes, piles, columns, slabs) is
		/// non-empty.
		/// </summary>
		private bool AnyObjectSelected()
		{
			var selectedNodes = this.EditorContext.Selection.Nodes.SelectedObjects;
			var selectedPiles = this.EditorContext.Selection.Piles.SelectedObjects;
			var selectedColumns = EditorContext.Selection.Columns.SelectedObjects;
			var selectedSlabs = this.EditorContext.Selection.Slabs.SelectedObjects;

			return Enumerable.Any(selectedNodes) ||
			       Enumerable.Any(selectedPiles) ||
			       Enumerable.Any(selectedColumns) ||
			       Enumerable.Any(selectedSlabs);
		}

		#endregion

		#endregion

		/// <summary>
		/// SelectStartPoint waits for the base point; SelectEndPoint waits for the destination and
		/// enables preview drawing.
		/// </summary>
		private enum ToolState
		{
			#region Constants

			SelectStartPoint,
			SelectEndPoint,

			#endregion
		}
	}
}
