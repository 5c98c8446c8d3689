/*
 * Lets the user assign the restraints chosen in the restraint context to nodes in the viewport. A
 * left click on an existing node assigns to that node. A click on empty space snaps the point and
 * creates a node there if none exists. Pressing and moving past the move threshold switches to box
 * selection, which assigns to every node whose screen position falls inside the drawn rectangle.
 * With Control held, a new pick is merged with the previous one. A typed dynamic-input point takes
 * the same path as a click on empty space, and springs replace piles only after the user confirms.
 */
using System.Collections.Generic;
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
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Resources;
using MeldaZa.Products.Mats.Viewports.API;
using Point = System.Drawing.Point;
using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Restraints.Tools
{
	internal sealed class RestraintTool : BaseToolWithCustomCursor, IMatsEditorTool, IRestraintTool
	{
		private readonly IRestraintsEditorContextAddMode restraintContext;
		/// <summary>
		/// This is the plane position of the pending left press, or null when there is none.
		/// HandleMouseMove compares the cursor with it to decide whether a drag has started.
		/// </summary>
		private Point3D firstPoint;
		/// <summary>
		/// Screen position of the same press, used as the fixed corner of the selection rectangle.
		/// </summary>
		private Point firstScreenPoint;
		/// <summary>
		/// Point last reported while typing in dynamic input. When set, the overlay previews the
		/// node there instead of under the cursor, and any mouse move clears it.
		/// </summary>
		private Point3D insertionPoint;
		/// <summary>
		/// Screen-space rectangle last drawn during a drag. Each press resets it to empty, and
		/// GetNodesInBox tests node screen positions against it.
		/// </summary>
		private RectangleF selectionBox;
		private ToolState state;
		private readonly IMatsLimitsService matsLimitsService;
		/// <summary>
		/// Nodes picked by the last completed left release, kept so a Control pick can be merged
		/// with them.
		/// </summary>
		private readonly List<NodeModel> previouslySelectedNodes = new List<NodeModel>();

		public RestraintTool(IToolServices services, IRestraintsEditorContextAddMode restraintContext, IMatsLimitsService matsLimitsService) :
			base(services)
		{
			this.restraintContext = restraintContext;
			this.matsLimitsService = matsLimitsService;
		}

		protected override void ChangeCursor()
		{
			SetCursor(MatsResources.Black_Arrow_Add_CursorData);
		}

		public override void Cancel()
		{
			base.Cancel();
			DoCancel();
			insertionPoint = null;
		}

		public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseDown(args, screenPosition, planePosition);

			// In Iddle a left press records the drag anchor in both world and screen space. In
			// FirstPointSelected it turns dynamic input off instead.
			if (CanHandleUserInput() && !TryCancel(args) && args.ChangedButton == MouseButton.Left)
			{
				selectionBox = new RectangleF();
				switch (state)
				{
					case ToolState.Iddle:
						firstPoint = planePosition;
						firstScreenPoint = screenPosition;
						break;
					case ToolState.FirstPointSelected:
						DeactivateDynamicInput();
						break;
				}
			}
		}



		public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
		{
			base.HandleDynamicInputCoordinateCommited(args);

			// Handled is false only when HandleInputPoint returns false, for example when the node
			// limit blocks a new node.
			args.Handled = HandleInputPoint(args.Point, true);
		}

		public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
		{
			Editor.DynamicInput.ShouldFollowInsertionPoint = true;

			base.HandleDynamicInputCoordinateChange(args);

			// Storing the typed point makes HandleDrawOverlay draw the preview node and insertion
			// marker there until the mouse moves.
			insertionPoint = args.Point;

			Editor.Invalidate();
		}

		public override void OnActivated()
		{
			base.OnActivated();

			if (EditorContext.Settings.DynamicInput.Enabled)
			{
				SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint, true, false, true);
			}
		}

		public override void OnDeactivated()
		{
			base.OnDeactivated();

			insertionPoint = null;
			Editor.DynamicInput.ShouldFollowInsertionPoint = false;


			DeactivateDynamicInput();

			Cancel();
		}



		public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseUp(args, screenPosition, planePosition);

			if (CanHandleUserInput() && !TryCancel(args) && args.ChangedButton == MouseButton.Left)
			{
				// Without a drag, only a node under the cursor counts. After a drag, the box
				// contents count, even when the box catches no node.
				var listWithSelectedNode = state == ToolState.Iddle ? GetListWithClickedNode(planePosition) : GetNodesInBox();
				var newlySelectedNodes = new List<NodeModel>();

				// A click on empty space goes to HandleInputPoint, which may create a node.
				// newlySelectedNodes stays empty, so the remembered selection ends up cleared.
				if (!listWithSelectedNode.Any() && state == ToolState.Iddle)
				{
					HandleInputPoint(planePosition);
				}
				else
				{
					newlySelectedNodes = (IsControlKeyPressed())
						? GetNodesFromMergedSelections(previouslySelectedNodes, listWithSelectedNode)
						: listWithSelectedNode;

					ApplyRestraintsToSelectedNodes(newlySelectedNodes);
				}

				firstPoint = null;

				DoCancel();

				// The remembered selection is replaced, not extended, on every left release.
				previouslySelectedNodes.Clear();
				previouslySelectedNodes.AddRange(newlySelectedNodes);
			}
		}

		public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseMove(args, screenPosition, planePosition);

			insertionPoint = null;
			Editor.DynamicInput.ShouldFollowInsertionPoint = false;

			if (!CanHandleUserInput(false))
			{
				return;
			}

			// While idle, dynamic input is set up again if it is enabled in both the settings and
			// the editor but not currently active.
			if (EditorContext.Settings.DynamicInput.Enabled && Editor.DynamicInput.Config.Enabled &&
			    !Editor.DynamicInput.Config.Active && state == ToolState.Iddle)
			{
				SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint, true, false, true);
			}

			switch (state)
			{
				case ToolState.Iddle:
					// A drag starts only after a press has recorded firstPoint and the cursor has
					// moved past HasUserMovedMouse's threshold.
					if (firstPoint != null && HasUserMovedMouse(firstPoint, planePosition))
					{
						state = ToolState.FirstPointSelected;
					}

					HoverNode(planePosition);
					Viewports.InvalidateCurrent();
					break;

				case ToolState.FirstPointSelected:
					if (HasUserMovedMouse(firstPoint, planePosition))
					{
						Viewports.InvalidateCurrent();
					}

					break;
			}
		}

		public override void HandleDrawOverlay(Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
		{
			base.HandleDrawOverlay(data, screenPosition, planePosition);

			if (planePosition != null && CanHandleUserInput(false))
			{
				switch (state)
				{
					case ToolState.Iddle:
						// The snapped position, not the raw cursor, drives the status-bar
						// coordinates and the preview node.
						planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);
						Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);
						DrawSingleNode(insertionPoint ?? planePosition);
						if (insertionPoint != null)
						{
							DrawInsertionPoint(insertionPoint);
						}

						break;

					case ToolState.FirstPointSelected:
						Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);
						// The rectangle drawn here is stored, so the release tests nodes against
						// the box as last drawn.
						selectionBox = ToolsHelper.DrawSelectionBox(firstScreenPoint, screenPosition, Editor, Editor.renderContext, Renderer);
						break;
				}
			}
		}

		public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
		{
			args.SnappedPoint = PerformSnap(SnapItemType.All, args.InputPoint);
			base.HandleDynamicInputCoordinateSnapRequested(args);
		}

		public override void HandleKeyUp(KeyEventArgs args)
		{
			base.HandleKeyUp(args);

			// Escape only hands control back to selection mode while idle, not during a drag.
			if (args.Key == Key.Escape && state == ToolState.Iddle)
			{
				Services.MessageBus.RequestEnableSelectionMode();
			}
		}

		public override bool HandleInputPoint(Point3D point, bool isPreciseInput = default)
		{
			// A node snap comes first, and a grid snap is tried only when the grid is shown.
			// Otherwise the general snap is used, falling back to the raw point.
			var nodePoint = SnapToNodePoint(point);
			if (nodePoint == null)
			{
				nodePoint = PerformSnap(SnapItemType.All, point) ?? point;
			}

			// Nothing is applied unless a spring or at least one restraint component is chosen and
			// the context reports itself valid. In that case the method still returns true.
			if ((restraintContext.SelectedNodalSpring != null || restraintContext.FixedDz ||
			     restraintContext.FixedRx || restraintContext.FixedRy || restraintContext.Dz != null ||
			     restraintContext.Ry != null || restraintContext.Rx != null) && nodePoint != null && restraintContext.IsValid)
			{
				// Node lookup, node creation and the assignment run inside one
				// Services.Editor.Edit call, whose lambda result comes back as result.
				var result = Services.Editor.Edit(() =>
				{
					var node = Project.Model.FindNode(nodePoint);
					if (node == null)
					{
						// The limits service must allow one more node. If it refuses, nothing is
						// created and the edit reports false.
						if (!matsLimitsService.CanAddNodes(1))
						{
							return false;
						}

						node = Project.Model.CreateNewNodeWithId();
						node.Location = new DataPoint(nodePoint.X, nodePoint.Y);
						Project.Model.Nodes.Add(node);
						// The snapping cache is rebuilt so the new node can be snapped to at once.
						EditorContext.SnappingCache.UpdateSnappingCache(Project);
					}

					ApplyRestraintsToSelectedNodes(new List<NodeModel> { node });
					return true;
				});
				// Both branches cancel the tool, and only the returned value differs.
				if (!result)
				{
					Cancel();
					return false;
				}
				else
				{
					Cancel();
					return true;
				}
			}

			return true;
		}

		public override void HandleChangedState()
		{
			base.HandleChangedState();

			firstPoint = null;
			state = ToolState.Iddle;
			Renderer.Invalidate();
		}

		#region Helper Methods

		private void DoCancel()
		{
			firstPoint = null;
			state = ToolState.Iddle;
		}

		private void HoverNode(Point3D planePosition)
		{
			SnapToAssignedNode(planePosition);
		}

		private List<NodeModel> GetNodesInBox()
		{
			return Project.Model.Nodes.Where(item => selectionBox.Contains(ConvertPoint(item.Location))).ToList();
		}

		private List<NodeModel> GetListWithClickedNode(Point3D inputPoint)
		{
			var list = new List<NodeModel>();
			var nodeFromSnapping = SnapToAssignedNode(inputPoint);
			if (nodeFromSnapping != null)
			{
				list.Add(nodeFromSnapping);
			}

			return list;
		}

		/// <summary>
		/// Merges a Control pick with the previous selection. With previous {A,B}, a single pick of
		/// {B} gives {A}, which toggles B off, and a single pick of {C} gives {A,B,C}. A box pick
		/// of {B,C} also gives {A,B,C}, because with more than one node nothing is removed.
		/// </summary>
		private List<NodeModel> GetNodesFromMergedSelections(List<NodeModel> previousSelected, List<NodeModel> currentSelected)
		{
			var intersectionList = previousSelected.Intersect(currentSelected).ToList();
			var exceptList = currentSelected.Except(intersectionList);

			IEnumerable<NodeModel> list = currentSelected.Count == 1
				? previousSelected.Except(intersectionList).Concat(exceptList)
				: previousSelected.Concat(exceptList);

			return list.ToList();
		}

		private Point3D SnapToNodePoint(Point3D inputPoint)
		{
			var snapPoint = EditorContext.Snapping.SnapToNode(inputPoint);
			if (snapPoint != null)
			{
				return snapPoint;
			}

			// With the grid hidden there is no grid snap. With no active viewport, a grid snap is
			// still tried.
			if (ActiveViewport != null && !ActiveViewport.EditorContext.RenderOptions.ShowGrid)
			{
				return null;
			}

			return EditorContext.Snapping.SnapToStructuralGrid(inputPoint);
		}

		/// <summary>
		/// Returns a node only when the node snap hits and the model holds a node at that point,
		/// and null otherwise.
		/// </summary>
		private NodeModel SnapToAssignedNode(Point3D inputPoint)
		{
			var snapPoint = EditorContext.Snapping.SnapToNode(inputPoint);
			if (snapPoint != null)
			{
				var node = Project.Model.FindNode(snapPoint);
				if (node != null)
				{
					return node;
				}
			}

			return null;
		}


		private void RenderNodes()
		{
			Renderer.NodesRenderer.Render();
			Renderer.RestraintsRenderer.Render();
			Renderer.PilesRenderer.Render();
			Renderer.Invalidate();
		}

		private PointF ConvertPoint(DataPoint point)
		{
			// Node locations are turned into screen coordinates so they can be compared with the
			// screen-space selection box.
			var convertedPoint = Editor.WorldToScreen(new Point3D(point.X, point.Y));
			return new PointF((float) convertedPoint.X, (float) convertedPoint.Y);
		}

		#endregion

		#region Restraints Methods

		private void ApplyRestraintsToSelectedNodes(List<NodeModel> nodes)
		{
			// When springs would replace piles, the assignment waits for the user's answer. That
			// answer is requested through a callback posted to the application thread, so the
			// assignment runs after this method has returned.
			if (WillOverwritePiles(nodes))
			{
				PerformActionWhenOverwriteAllowed(() =>
				{
					restraintContext.ApplyRestraintTo(nodes);
					RenderNodes();
				});

				return;
			}

			restraintContext.ApplyRestraintTo(nodes);
			RenderNodes();
		}

		/// <summary>
		/// True only when a spring is chosen and at least one node has a non-empty PileLabel.
		/// </summary>
		private bool WillOverwritePiles(IEnumerable<NodeModel> nodes)
		{
			var isAddingSprings = restraintContext.SelectedNodalSpring != null;
			var areAnyPilesSelected = nodes.Any(node => !string.IsNullOrEmpty(node.Assignments.PileLabel));

			return isAddingSprings && areAnyPilesSelected;
		}

		private void PerformActionWhenOverwriteAllowed(System.Action action)
		{
			LayoutHelper.BeginInvokeOnApplicationThread(() =>
			{
				if (AskForPileOverwrite())
				{
					action();
				}
			});
		}

		private bool AskForPileOverwrite()
		{
			Window window = Services.WindowLocator.FindMainWindow() as Window;
			var result = Services.DialogService.Show(window, Strings.StringThereArePilesAssignedToTheSelectedNodesDoYouWantToOverwriteThemWithSprings,
				MatsGlobalInfo.ShortName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes,
				MessageBoxOptions.None);

			// Yes is the default button, and any other answer skips the assignment.
			return result == MessageBoxResult.Yes;
		}

		#endregion

		private enum ToolState
		{
			FirstPointSelected = 1,
			/// <summary>
			/// Iddle is the zero value, so a new tool starts idle.
			/// </summary>
			Iddle = 0
		}
	}
}
