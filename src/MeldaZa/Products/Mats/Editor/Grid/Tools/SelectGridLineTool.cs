/*
 * Handles selecting and dragging grid lines in the editor. Hovering highlights the grid line
 * nearest the cursor within snap distance, and a click selects it. Ctrl-click adds or removes
 * lines, and dragging from empty space draws a screen box. Dragging a selected line shifts every
 * selected line by the same amount in one undo step. Most events go first to the child move tool
 * supplied to the constructor and fall through only when it declines. A three-value state set on
 * mouse down decides what mouse move, overlay drawing and mouse up do. Selection and hover lists
 * live in the shared grid selection manager, and changes are announced on the message bus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Editor.Grid;
using MeldaZa.Products.Mats.Editor.Select;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using static devDept.Eyeshot.Environment;
using devDept.Geometry;
using GeometryUtilities;
using Point = System.Drawing.Point;

namespace MeldaZa.Products.Mats.Editor.Grid.Tools
{
	internal sealed class SelectGridLineTool : BaseToolWithChildren, IMatsEditorTool, ISelectGridLineTool
	{
		#region Fields

		/// <summary>
		/// Snapped plane point where the last hover was accepted in idle state; the drag overlay
		/// uses its other coordinate to place the move indicator's start on the line.
		/// </summary>
		private Point3D snapPosition;

		/// <summary>
		/// True only between a mouse down that starts box selection and the matching mouse up; the
		/// overlay draws the box only while it is set.
		/// </summary>
		private bool buttonIsPressed;
		private Point initialPosition;
		/// <summary>
		/// Updated on every mouse move, even when a child tool consumes the move, so the box always
		/// spans to the latest pointer position.
		/// </summary>
		private Point currentPosition;

		/// <summary>
		/// Plane position of the last mouse down; fed to dynamic input while the pointer has not
		/// left the snap distance of the dragged line.
		/// </summary>
		private Point3D selectedStartPoint;

		/// <summary>
		/// Screen rectangle returned by the last box draw; mouse move tests line ends against it,
		/// so hover follows the most recent overlay pass.
		/// </summary>
		private RectangleF selectionBox;

		/// <summary>
		/// Snapshot of the selection at mouse down; cleared when a box starts without Ctrl, and
		/// re-added on each box mouse move when Ctrl is held.
		/// </summary>
		private List<GridLineModel> lastSelectedGridLines = new List<GridLineModel>();

		private ToolState state;

		/// <summary>
		/// Cached extent that limits hover snapping; null means GetBoundingBox rebuilds it on next
		/// use.
		/// </summary>
		private BoundingBoxData currentBoundingBox;

		#endregion Fields

		#region Constructors

		public SelectGridLineTool(IToolServices services, IMoveGridLineTool moveGridLineTool)
			: base(services)
		{
			// The move tool must also implement IChildMatsEditorTool, otherwise this cast throws
			// InvalidCastException.
			ChildTools.Add((IChildMatsEditorTool)moveGridLineTool);
		}

		#endregion Constructors

		#region Properties

		private GridSelectionManager GridSelection => EditorContext.Selection.Grid;

		/// <summary>
		/// False for an empty selection and for a mixed one; true only when every selected line is
		/// horizontal.
		/// </summary>
		private bool IsHorizontalActive => GridSelection.SelectedObjects.Any() && GridSelection.SelectedObjects.All(item => item.IsHorizontal);

		private ToolState State
		{
			get { return state; }

			set
			{
				// Acts only on a real change, so setting Iddle while already idle does not
				// deactivate dynamic input; callers that need that call DeactivateDynamicInput
				// themselves.
				if (state != value)
				{
					state = value;
					if (value == ToolState.Iddle)
					{
						DeactivateDynamicInput();
					}
				}
			}
		}

		#endregion Properties

		#region Methods

		public override void Cancel()
		{
			base.Cancel();

			// The direction is read before ClearAll empties the selection, so the last selection
			// is cleared for the right orientation.
			if (EditorContext.Selection.Grid.SelectedObjects.Any())
			{
				var horizontal = EditorContext.Selection.Grid.SelectedObjects.All(item => item.IsHorizontal);
				EditorContext.Selection.Grid.ClearLastSelection(horizontal);
			}

			currentBoundingBox = null;

			State = ToolState.Iddle;

			EditorContext.Selection.Grid.ClearAll();
			DeactivateDynamicInput();
			HandleChildToolCancel();

			// Listeners receive whatever remains in the selection after ClearAll.
			Services.MessageBus.NotifyGridSelectionChanged(EditorContext.Selection.Grid.SelectedObjects.ToList());
			Renderer.Invalidate();
		}

		public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
		{
			if (HandlyChildDynamicInputCoordinateSnapRequested(args))
			{
				return;
			}

			// Only reached when no child tool claimed the snap request.
			args.SnappedPoint = PerformSnap(SnapItemType.All, args.InputPoint);
			base.HandleDynamicInputCoordinateSnapRequested(args);
		}

		public override void HandleMouseUp(System.Windows.Input.MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseUp(args, screenPosition, planePosition);

			// Input checks come before child dispatch here, unlike mouse down, which asks the
			// child first.
			if (!CanHandleUserInput(true))
			{
				return;
			}

			if (args.ChangedButton != System.Windows.Input.MouseButton.Left)
			{
				return;
			}

			if (HandleChildToolMouseUp(args, screenPosition, planePosition))
			{
				return;
			}

			// The release point is snapped before measuring how far the line moved.
			planePosition = PerformSnap(SnapItemType.All, planePosition);
			var gridLine = GetLastSelectedGridLine();

			if ((State == ToolState.GridLineSelectedForDrag) && (gridLine != null && IsGridSelectedInOneDirection()))
			{
				// Only the coordinate across the line matters: a horizontal line at Y = 10
				// released at snapped Y = 12.5 gives change 2.5, and every selected line shifts by
				// 2.5.
				var location = gridLine.IsHorizontal ? planePosition.Y : planePosition.X;
				var change = location - gridLine.Location;
				if (!Tolerance.AreEqualCoarse(location, gridLine.Location))
				{
					// A release within snap distance of the line counts as a click, so nothing
					// moves.
					if (!(HasUserMovedMouse(location, gridLine.Location, EditorContext.Snapping.GetDistance())))
					{
						Renderer.Invalidate();
						State = ToolState.Iddle;
						return;
					}

					// Moves that would land any selected line within 0.01 of an unselected line of
					// the same direction are dropped silently; for example, selected at 5, other
					// at 7.5, change 2.5.
					var otherGridLines = Project.Model.GridLines.ToOrderedSet();
					otherGridLines.ExceptWith(EditorContext.Selection.Grid.SelectedObjects);

					var duplicate = otherGridLines.Any(other =>
						EditorContext.Selection.Grid.SelectedObjects.Any(selected => other.IsHorizontal == selected.IsHorizontal &&
						Math.Abs(other.Location - (selected.Location + change)) <= 0.01));

					if (duplicate)
					{
						State = ToolState.Iddle;
						return;
					}

					// Pending edits elsewhere in the application are resolved before the undo
					// action opens.
					Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
					// All shifts, re-positioning and the spacing pass sit in one undo action, so a
					// single undo restores every moved line; spacing is reapplied once after all
					// lines have moved.
					UndoAction.Run(UndoManager, () =>
					{
						foreach (var oldGridLine in EditorContext.Selection.Grid.SelectedObjects)
						{
							oldGridLine.Location = oldGridLine.Location + change;
							MatsModelHelper.PutAtRightPosition(EditorContext.ProjectContext.Model, oldGridLine, true);
						}

						MatsGridHelper.ReApplySpacing(EditorContext.ProjectContext.Model, gridLine.IsHorizontal);
					});
					// The snapping cache is rebuilt after the model changes, so later snaps see
					// the new locations.
					EditorContext.SnappingCache.UpdateSnappingCache(Project);
					Renderer.RedrawGridAndDependencies();
					Renderer.Invalidate();
				}
				else
				{
					Renderer.Invalidate();
				}
				State = ToolState.Iddle;
			}
			else if (State == ToolState.MultiSelectBoxEnabled)
			{
				// The lines hovered during the box drag become the selection, or toggle it when
				// Ctrl is held.
				UpdateSelectedLine();
				buttonIsPressed = false;
				State = ToolState.Iddle;
			}
		}

		public override void HandleMouseDown(System.Windows.Input.MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseDown(args, screenPosition, planePosition);

			// The child tool gets first refusal before the input check and TryCancel.
			if (HandleChildToolMouseDown(args, screenPosition, planePosition))
			{
				return;
			}

			if (!CanHandleUserInput(true) || TryCancel(args))
			{
				return;
			}

			// Rebuilt on every press so hover limits follow the current grid.
			CreateBoundingBox();
			selectedStartPoint = planePosition;
			lastSelectedGridLines = EditorContext.Selection.Grid.SelectedObjects.ToList();

			if (!IsControlKeyPressed())
			{
				// Pressing on an already selected, hovered line keeps the group, so the press can
				// start a drag of all of them; any other press replaces the selection with the
				// hover.
				if (EditorContext.Selection.Grid.SelectedObjects.Contains(EditorContext.Selection.Grid.Hovered.FirstOrDefault()))
				{
					EditorContext.Selection.Grid.AddSelected(EditorContext.Selection.Grid.Hovered.First());
				}
				else
				{
					UpdateSelectedLine();
				}
			}

			var gridline = GetLastSelectedGridLine();

			// Drag mode needs a last selected line whose direction matches IsHorizontalActive and
			// a press within snap distance of that line; otherwise the press ends idle. Ctrl or no
			// line starts box selection instead.
			if (gridline != null && !IsControlKeyPressed() && gridline.IsHorizontal == IsHorizontalActive)
			{
				var location = gridline.IsHorizontal ? planePosition.Y : planePosition.X;
				State = EditorContext.Selection.Grid.SelectedObjects.Any() &&
						  !(HasUserMovedMouse(gridline.Location, location, EditorContext.Snapping.GetDistance())) ? ToolState.GridLineSelectedForDrag : ToolState.Iddle;
			}
			else
			{
				State = ToolState.MultiSelectBoxEnabled;
				buttonIsPressed = true;
				initialPosition = screenPosition;
				selectionBox = ToolsHelper.DrawSelectionBox(initialPosition, currentPosition, this.Editor, RenderContext, Renderer);
				if (!IsControlKeyPressed())
				{
					lastSelectedGridLines.Clear();
				}

				// Starting a box clears the stored last selection for the direction computed from
				// the current selection.
				EditorContext.Selection.Grid.ClearLastSelection(IsHorizontalActive);
			}

			if (State == ToolState.GridLineSelectedForDrag && IsGridSelectedInOneDirection() && gridline != null)
			{
				// Dynamic input is anchored on the line itself, with the other coordinate zero,
				// and only the axis across the line is enabled: X for vertical lines, Y for
				// horizontal ones.
				var aux = gridline.IsHorizontal ? new Point3D(0, gridline.Location) : new Point3D(gridline.Location, 0);
				LastInputPoint = aux;
				SetupDynamicInputRelative(Strings.StringSpecifyTranslation, false, true, true);
				this.Editor.DynamicInput.Config.XValue.Enabled = !gridline.IsHorizontal;
				this.Editor.DynamicInput.Config.YValue.Enabled = gridline.IsHorizontal;

				// Hover is cleared so no highlight lingers during the drag.
				EditorContext.Selection.Grid.Hovered.Clear();

				Renderer.InvalidateLight();
			}
		}

		public override void HandleMouseMove(System.Windows.Input.MouseEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseMove(args, screenPosition, planePosition);

			currentPosition = screenPosition;

			if (HandleChildToolMouseMove(args, screenPosition, planePosition))
			{
				return;
			}

			if (!CanHandleUserInput(false))
			{
				return;
			}

			// Idle hover snaps only to grid lines; dragging and boxing also snap to geometry and
			// plan levels.
			planePosition = PerformSnap(State == ToolState.Iddle ? SnapItemType.AllGridLines : SnapItemType.AllGridLines | SnapItemType.GeometryLevel | SnapItemType.PlanLevel, planePosition);
			Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);
			if (State == ToolState.GridLineSelectedForDrag)
			{
				if (IsGridSelectedInOneDirection())
				{
					this.Editor.DynamicInput.Config.Active = true;

					var gridline = GetLastSelectedGridLine();
					if (gridline == null)
					{
						return;
					}

					var location = gridline.IsHorizontal ? planePosition.Y : planePosition.X;
					if (!(HasUserMovedMouse(gridline.Location, location, EditorContext.Snapping.GetDistance())))
					{
						// Until the pointer leaves snap distance, dynamic input keeps receiving
						// the press point, so its value stays at the start.
						this.Editor.DynamicInput.HandleEditorMousePositionChanged(selectedStartPoint);
					}

					Renderer.InvalidateLight();
				}
			}
			else if (State == ToolState.Iddle)
			{
				var lastHovered = EditorContext.Selection.Grid.Hovered.ToHashSet();
				EditorContext.Selection.Grid.Hovered.Clear();

				var gridLines = SnapToGridLine(planePosition);

				// Booleans sort true first, so when both a horizontal and a vertical line tie, the
				// line hovered on the previous move is kept, which stops flicker.
				var item = gridLines.OrderByDescending(item => lastHovered.Contains(item)).FirstOrDefault();

				if (item != null)
				{
					// Hover is allowed with no selection or a single-direction one; with Ctrl and
					// a selection, only lines matching the first selected line's direction
					// qualify.
					var canAdd = !this.GridSelection.Any || this.IsGridSelectedInOneDirection();
					if (this.GridSelection.Any && this.IsControlKeyPressed())
					{
						canAdd = this.GridSelection.SelectedObjects[0].IsHorizontal == item.IsHorizontal;
					}

					if (canAdd)
					{
						this.snapPosition = planePosition;
						EditorContext.Selection.Grid.Hovered.Add(item);
					}
				}

				Renderer.InvalidateLight();
			}
			else
			{
				if (IsControlKeyPressed())
				{
					// With Ctrl the snapshot taken at mouse down is re-added on each move, so
					// boxing extends the earlier selection.
					EditorContext.Selection.Grid.AddSelected(lastSelectedGridLines);
				}

				EditorContext.Selection.Grid.Hovered.Clear();
				var gridLine = new List<GridLineModel>();

				foreach (var item in EditorContext.ProjectContext.Model.GridLines)
				{
					var gridElement = Renderer.Grid.GetGridSegment(item);
					if (gridElement == null)
					{
						continue;
					}

					// A line is boxed only when both of its visible screen ends lie inside the
					// rectangle; lines without a rendered segment or ends are skipped.
					var vertices = this.Editor.GetVisualLineEnds(gridElement);
					if (vertices == null)
					{
						continue;
					}

					if (selectionBox.Contains((float)vertices.Item1.X, (float)vertices.Item1.Y)
						&& selectionBox.Contains((float)vertices.Item2.X, (float)vertices.Item2.Y))
					{
						gridLine.Add(item);
					}
				}

				var directions = gridLine.Select(item => item.IsHorizontal).Distinct().ToList();

				// Avoid cross selection
				if (directions.Count == 2 && gridLine.Count != EditorContext.ProjectContext.Model.GridLines.Count)
				{
					gridLine.Clear();
				}

				EditorContext.Selection.Grid.Hovered.AddRange(gridLine);
			}
		}

		public override void HandleDrawOverlay(DrawSceneParams data, Point screenPosition, Point3D planePosition)
		{
			base.HandleDrawOverlay(data, screenPosition, planePosition);

			if (!CanHandleUserInput(false))
			{
				return;
			}

			if (HandleChildToolDrawOverlay(data, screenPosition, planePosition))
			{
				return;
			}

			var gridLine = EditorContext.Selection.Grid.GetLastSelectedObject();
			// Uses the same snap set as mouse move so the preview matches where a release would
			// land.
			planePosition = PerformSnapOverlay(State == ToolState.Iddle ? SnapItemType.AllGridLines : SnapItemType.AllGridLines | SnapItemType.PlanLevel | SnapItemType.GeometryLevel, planePosition);
			if ((State == ToolState.GridLineSelectedForDrag) && (gridLine != null && IsGridSelectedInOneDirection()))
			{
				var location = gridLine.IsHorizontal ? planePosition.Y : planePosition.X;
				if (!(HasUserMovedMouse(gridLine.Location, location, EditorContext.Snapping.GetDistance())))
				{
					return;
				}

				var change = location - gridLine.Location;
				// Start of the move indicator: on the unmoved line at the hover point's other
				// coordinate.
				var point = gridLine.IsHorizontal ? new Point3D(snapPosition.X, gridLine.Location) : new Point3D(gridLine.Location, snapPosition.Y);

				var items = EditorContext.Selection.Grid.SelectedObjects.ToList();

				for (int index = 0; index < items.Count; index++)
				{
					var item = items[index];

					// Previews are drawn from model copies so the real lines stay put until mouse
					// up; a missing segment or end returns early and skips the indicator and box.
					item = (GridLineModel)item.ModelCopy();
					item.Location = item.Location + change;

					var element = Renderer.Grid.GetGridSegment(item);
					if (element == null)
					{
						return;
					}

					var vertices = this.Editor.GetVisualLineEnds(element);

					if (vertices == null)
					{
						return;
					}

					RenderContext.SetColorWireframe(CoreGridRenderer.SelectionColor, false);
					RenderContext.SetLineSizeExt(2);
					RenderContext.DrawLine(vertices.Item1, vertices.Item2);
				}

				DrawGridMoveIndicator(point, planePosition, change);
			}

			if (!buttonIsPressed || State != ToolState.MultiSelectBoxEnabled)
			{
				return;
			}

			// Redrawn and stored on each overlay pass while the button is held, which is what
			// mouse move later tests lines against.
			selectionBox = ToolsHelper.DrawSelectionBox(initialPosition, currentPosition, this.Editor, RenderContext, Renderer);
		}

		public override void HandleKeyUp(System.Windows.Input.KeyEventArgs args)
		{
			// Captured before any handling, so Escape decides by the selection as it was when the
			// key came up.
			var wasAnySelected = EditorContext.Selection.Grid.Any;

			if (HandleChildToolKeyUp(args))
			{
				return;
			}

			// Delete removes every selected line and returns before base handling, then refreshes
			// snapping and redraws dependent geometry.
			if (args.Key == System.Windows.Input.Key.Delete && EditorContext.Selection.Grid.SelectedObjects.Any())
			{
				var gridLines = EditorContext.Selection.Grid.SelectedObjects.ToList();
				MatsGridHelper.RemoveGridLines(EditorContext, Services.MessageBus, gridLines);
				EditorContext.SnappingCache.UpdateSnappingCache(Project);
				DeactivateDynamicInput();
				Renderer.RedrawGridAndDependencies();
				Renderer.Invalidate();

				return;
			}

			base.HandleKeyUp(args);

			if (args.Key != System.Windows.Input.Key.Escape)
			{
				return;
			}

			// Allow select tool to remain in use if active in current state; otherwise, switch to select tool
			if (!wasAnySelected)
			{
				Services.MessageBus.RequestEnableSelectionMode();
			}
		}

		public override void HandleKeyDown(System.Windows.Input.KeyEventArgs args)
		{
			if (HandleChildToolKeyDown(args))
			{
				return;
			}

			// Ctrl+A selects all; the key still goes on to base handling.
			if (IsControlKeyPressed() && args.Key == System.Windows.Input.Key.A)
			{
				// Selects lines of both directions, which IsInOneDirection-based checks elsewhere
				// then treat as a mixed selection.
				SelectAll();
			}

			base.HandleKeyDown(args);
		}

		public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
		{
			base.HandleDynamicInputCoordinateChange(args);
			HandleChildDynamicInputCoordinateChange(args);
		}

		public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
		{
			base.HandleDynamicInputCoordinateCommited(args);
			HandleChildToolDynamicInputCoordinateCommited(args);
		}

		public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
		{
			base.HandleDynamicInputCoordinateValidation(args);
			HandleChildDynamicInputCoordinateValidation(args);
		}

		protected override bool TryCancel(System.Windows.Input.MouseButtonEventArgs args)
		{
			// Read before base cancels so the empty notification is sent only when something was
			// actually selected.
			var itemsSelected = EditorContext.Selection.Grid.SelectedObjects.Any();
			var various = base.TryCancel(args);

			if (various)
			{
				if (itemsSelected)
				{
					Services.MessageBus.NotifyGridSelectionChanged(new List<GridLineModel>());
				}

				return true;
			}

			return false;
		}

		public override void OnDeactivated()
		{
			base.OnDeactivated();
			Services.MessageBus.IsSelectToolEnabled = false;

			// Selection is cleared before Cancel runs, so Cancel works on an empty selection.
			EditorContext.Selection.Grid.ClearSelectedObjects();
			this.Viewports.Renderer.Grid.InvalidateSelection();

			HandleChildDeactivate();
			Cancel();
		}

		public override void OnActivated()
		{
			base.OnActivated();

			Services.MessageBus.IsSelectToolEnabled = true;
			Services.MessageBus.NotifySelectGridLineToolEnabled();

			// Restores the stored selection for the direction computed from the current selection.
			EditorContext.Selection.Grid.RestoreLastSelection(IsHorizontalActive);
			Services.MessageBus.NotifyGridSelectionChanged(EditorContext.Selection.Grid.SelectedObjects.ToList());
		}

		public override void HandleChangedState()
		{
			base.HandleChangedState();
			State = ToolState.Iddle;

			// Called directly because the State setter skips deactivation when the tool is already
			// idle.
			DeactivateDynamicInput();

			Renderer.InvalidateLight();
		}

		private void SelectAll()
		{
			this.GridSelection.ClearAll();
			this.GridSelection.AddSelected(this.Project.Model.GridLines);

			this.ActiveViewport?.Renderer.InvalidateLight();
			this.ActiveViewport?.Renderer.Grid.InvalidateSelection();

			Services.MessageBus.NotifyGridSelectionChanged(EditorContext.Selection.Grid.SelectedObjects.ToList());
		}

		private GridLineModel GetLastSelectedGridLine()
		{
			return EditorContext.Selection.Grid.GetLastSelectedObject();
		}

		private bool IsGridSelectedInOneDirection()
		{
			return this.GridSelection.IsInOneDirection;
		}

		private void UpdateSelectedLine()
		{
			if (IsControlKeyPressed())
			{
				bool anySelectionChanged = false;
				foreach (var item in EditorContext.Selection.Grid.Hovered)
				{
					// With Ctrl, hovered lines that are already selected are removed only during
					// box selection and only when not everything is selected; others join if the
					// selection is empty or one-direction and matching.
					if (EditorContext.Selection.Grid.SelectedObjects.Contains(item) && (State == ToolState.MultiSelectBoxEnabled))
					{
						// Remove from selection if gridline is in area of multiselect box, unless all items are selected
						if (!GridSelection.AllSelected)
						{
							EditorContext.Selection.Grid.RemoveSelected(item);
							anySelectionChanged = true;
						}
					}
					else if (!Selection.Grid.Any || (Selection.Grid.IsInOneDirection && GridSelection.IsHorizontal == item.IsHorizontal))
					{
						EditorContext.Selection.Grid.AddSelected(item);
						anySelectionChanged = true;
					}
				}

				if (anySelectionChanged)
				{
					Services.MessageBus.NotifyGridSelectionChanged(EditorContext.Selection.Grid.SelectedObjects.ToList());
				}
			}
			else
			{
				// Without Ctrl the selection is replaced only when the first hovered line differs
				// from the first selected one; clicking empty space gives null against a selected
				// line and clears the selection.
				if (EditorContext.Selection.Grid.Hovered.FirstOrDefault() != EditorContext.Selection.Grid.SelectedObjects.FirstOrDefault())
				{
					EditorContext.Selection.Grid.ClearSelectedObjects();
					EditorContext.Selection.Grid.AddSelected(EditorContext.Selection.Grid.Hovered);

					Services.MessageBus.NotifyGridSelectionChanged(EditorContext.Selection.Grid.SelectedObjects.ToList());
				}
			}

			this.ActiveViewport?.Renderer.Grid.InvalidateSelection();
		}

		/// <summary>
		/// The X extent comes from the first horizontal segment's ends and the Y extent from the
		/// first vertical one, each falling back to the renderer's grid box; for example,
		/// horizontal ends at X = -5 and X = 20 with no vertical lines give X from -5 to 20 and Y
		/// from the grid box.
		/// </summary>
		private void CreateBoundingBox()
		{
			if (!EditorContext.GridSegments.Any())
			{
				this.currentBoundingBox = null;
				return;
			}

			double minX, minY, maxX, maxY;
			var horizontal = EditorContext.GridSegments.FirstOrDefault(line => line.Key.IsHorizontal);
			var vertical = EditorContext.GridSegments.FirstOrDefault(line => !line.Key.IsHorizontal);

			if (horizontal.Key != null && horizontal.Value != null)
			{
				minX = Math.Min(horizontal.Value.StartPoint.X, horizontal.Value.EndPoint.X);
				maxX = Math.Max(horizontal.Value.StartPoint.X, horizontal.Value.EndPoint.X);
			}
			else
			{
				minX = Renderer.Grid.GridBox.MinX;
				maxX = Renderer.Grid.GridBox.MaxX;
			}

			if (vertical.Key != null && vertical.Value != null)
			{
				minY = Math.Min(vertical.Value.StartPoint.Y, vertical.Value.EndPoint.Y);
				maxY = Math.Max(vertical.Value.StartPoint.Y, vertical.Value.EndPoint.Y);
			}
			else
			{
				minY = Renderer.Grid.GridBox.MinY;
				maxY = Renderer.Grid.GridBox.MaxY;
			}

			this.currentBoundingBox = new BoundingBoxData(new MeldaZa.CoreAssets.Infrastructure.Data.Point(minX, minY), new MeldaZa.CoreAssets.Infrastructure.Data.Point(maxX, maxY));
		}

		private List<GridLineModel> SnapToGridLine(Point3D planePosition)
		{
			var result = new List<GridLineModel>(2);

			var gridBoundingBox = this.GetBoundingBox();

			// A cursor outside the grid extent hovers nothing.
			if (planePosition == null || gridBoundingBox == null || !gridBoundingBox.IsInside(planePosition.X, planePosition.Y))
			{
				return result;
			}

			double? shorterXSnap = null;
			double? shorterYSnap = null;
			var x = planePosition.X;
			var y = planePosition.Y;

			GridLineModel finalX = null;
			GridLineModel finalY = null;
			var distance = this.EditorContext.Snapping.GetDistance();

			// Search for the shorter distance between cursor and grid lines
			foreach (var tuple in this.EditorContext.GridSegments)
			{
				var gridLine = tuple.Key;
				var segment = tuple.Value;

				var pointSelected = gridLine.IsHorizontal ? y : x;
				var gridLineLocation = gridLine.IsHorizontal ? segment.StartPoint.Y : segment.StartPoint.X;

				var distanceToSnap = Math.Abs(gridLineLocation - pointSelected);
				// Horizontal lines are measured along Y and tracked in the X-named variables; `<=`
				// lets a later segment at equal distance win, and only distances strictly below
				// the snap distance qualify.
				if (gridLine.IsHorizontal && (distanceToSnap < distance) && (!shorterXSnap.HasValue || (distanceToSnap <= shorterXSnap.Value)))
				{
					shorterXSnap = distanceToSnap;
					finalX = gridLine;
				}

				if (!gridLine.IsHorizontal && (distanceToSnap < distance) && (!shorterYSnap.HasValue || (distanceToSnap <= shorterYSnap.Value)))
				{
					shorterYSnap = distanceToSnap;
					finalY = gridLine;
				}
			}

			// Only one case is possible by lines, but if nothing is found continue with null values.
			if ((finalX != null) && (finalY != null))
			{
				if (shorterXSnap < shorterYSnap)
				{
					finalY = null;
				}
				else if (shorterYSnap < shorterXSnap)
				{
					finalX = null;
				}
			}

			if (finalY != null)
			{
				result.Add(finalY);
			}

			if (finalX != null)
			{
				result.Add(finalX);
			}

			return result;
		}

		private BoundingBoxData GetBoundingBox()
		{
			// Lazily built when hover needs it before any mouse down has created it.
			if (this.currentBoundingBox == null)
			{
				this.CreateBoundingBox();
			}

			return this.currentBoundingBox;
		}

		private enum ToolState
		{
			Iddle,
			GridLineSelectedForDrag,
			MultiSelectBoxEnabled
		}

		#endregion Methods
	}
}
