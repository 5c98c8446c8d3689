/*
 * Lets the user place free nodes in the main model by clicking, either one node per click or a row
 * of evenly spaced nodes between a pressed start point and a released end point. Mouse clicks and
 * completed precise input both reach HandleInputPoint. In row mode the first point is stored and
 * the tool moves to its end point step. Otherwise the tool computes the locations, drops any that
 * already hold a node and adds the rest inside one composite undo action. Row mode follows
 * NumberOfNodesToInsertInARow, which the options view edits because the constructor makes the tool
 * its data context. Cancel resets the step, the stored start point and the preview line, and runs
 * after each insertion, after an empty one and on deactivation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.GUI.SharedResources.Icons.Tools;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using Component = MeldaZa.CoreAssets.Infrastructure.Exceptions.Component;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.InsertCustomNode
{
	/// <summary>
	///     Tool for inserting node.
	/// </summary>
	public sealed class InsertCustomNodeTool : EditionToolBase, IInsertCustomNodeTool
	{
		/// <summary>
		/// Cross cursor created in the constructor, shown while the tool is active and disposed in
		/// Dispose(bool).
		/// </summary>
		private readonly Cursor cursor;
		/// <summary>
		/// Cross marker placed at the point typed into precise input; it is rescaled on activation,
		/// on each precise input request and on camera distance changes.
		/// </summary>
		private readonly ICrossIndicatorDrawingResult crossIndicatorDrawingResult;
		private readonly IAssignmentsFactory assignmentsFactory;
		/// <summary>
		/// Backing field for NumberOfNodesToInsertInARow; it starts at 1, which means single node
		/// mode.
		/// </summary>
		private int numberOfNodesToInsertInRow;

		/// <summary>
		///     Initializes a new instance of the <see cref="InsertCustomNodeTool" /> class.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///     toolContext or
		///     insertCustomNodeOptionsView is null.
		/// </exception>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by IoC.")]
		public InsertCustomNodeTool (IToolContext toolContext, IAssignmentsFactory assignmentsFactory,
		                             IInsertCustomNodeOptionsView insertCustomNodeOptionsView)
			: base(toolContext)
		{
			// The options view must exist because the constructor assigns this tool as its data
			// context below.
			ValidationHelper.IsNotNull(toolContext, nameof(toolContext), Component.GUIFramework, "{B71BB0A8-BDE6-4E45-A0C3-4A674382513B}");
			ValidationHelper.IsNotNull(insertCustomNodeOptionsView, nameof(insertCustomNodeOptionsView),
			                           Component.GUIFramework, "{75F2BB84-0E68-46E9-A539-98856DBF625D}");

			this.assignmentsFactory = assignmentsFactory;
			Header = Strings.StringInsertNode;
			IconImage = ToolContext.ResourcesHelper.ImageFromResourceBitmap(ToolsIcons.InsertCustomNode);
			cursor = ToolContext.ResourcesHelper.CreateCursor(SharedResources.CustomCursors.Cursors.Cross);
			crossIndicatorDrawingResult = toolContext.DrawingResultsFactory.CreateCrossIndicatorDrawingResult();

			numberOfNodesToInsertInRow = 1;
			InsertNodesInRow = false;
			editionState = InsertNodeToolEditionState.SelectStartPoint;

			// Binding the view to the tool lets it read and write NumberOfNodesToInsertInARow,
			// whose setter switches row mode on or off.
			insertCustomNodeOptionsView.DataContext = this;
			ToolOptionsEditor = insertCustomNodeOptionsView;

			polylineDrawingResult = ToolContext.DrawingResultsFactory.CreatePolylineDrawingResult();

			// Prompts for the two row steps. MyPrepareParameters looks them up by editionState,
			// which only ever holds one of these two values, so the lookup always finds an entry.
			stateMessages = new Dictionary<InsertNodeToolEditionState, string>();
			stateMessages.Add(InsertNodeToolEditionState.SelectStartPoint, Strings.StringSelectStartPoint);
			stateMessages.Add(InsertNodeToolEditionState.SelectEndPoint, Strings.StringSelectEndPoint);
			HelpId = HelpIdentifiers.ToolInsertCustomNode;
		}

		#region Enums

		/// <summary>
		/// The two steps of a row insertion. Single node mode stays in SelectStartPoint because
		/// each click is inserted at once.
		/// </summary>
		private enum InsertNodeToolEditionState
		{
			SelectStartPoint,

			SelectEndPoint
		}

		#endregion

		#region IInsertCustomNodeTool Members

		/// <summary>
		///     Gets or sets the number of nodes to insert in a row.
		/// </summary>
		public int NumberOfNodesToInsertInARow
		{
			get
			{
				return numberOfNodesToInsertInRow;
			}

			set
			{
				// Assigning the current value raises no notifications and leaves row mode as it
				// is.
				if (numberOfNodesToInsertInRow != value)
				{
					RaisePropertyChanging(nameof(NumberOfNodesToInsertInARow));

					numberOfNodesToInsertInRow = value;
					// Keeps InsertNodesInRow equal to value > 1. For example, 4 turns row mode on,
					// while 1 or 0 turns it off. MyGetNodeLocations relies on this because it
					// divides by the count minus one only in row mode.
					InsertNodesInRow = value > 1;

					RaisePropertyChanged(nameof(NumberOfNodesToInsertInARow));
				}
			}
		}

		#endregion

		#region Fields

		/// <summary>
		/// Current step of the tool; Cancel resets it to SelectStartPoint.
		/// </summary>
		private InsertNodeToolEditionState editionState;
		/// <summary>
		/// Preview line from the row start to the cursor. MyUpdateLine adds and removes it, and
		/// Cancel removes it.
		/// </summary>
		private readonly IPolylineDrawingResult polylineDrawingResult;
		private readonly Dictionary<InsertNodeToolEditionState, string> stateMessages;
		/// <summary>
		/// Row start recorded by HandleInputPoint in the start step; null in single node mode and
		/// after Cancel.
		/// </summary>
		private Point3D? startPoint3D;

		#endregion

		#region Properties

		/// <summary>
		///     Gets or sets a value indicating whether [insert nodes in row].
		/// </summary>
		protected bool InsertNodesInRow { get; set; }

		#endregion

		#region IDisposable implementation

		/// <summary>
		///     Releases the unmanaged resources used by the <see cref="InsertCustomNodeTool" /> and optionally releases the managed
		///     resources.
		/// </summary>
		protected void Dispose (bool disposing)
		{
			// Disposes the cursor created in the constructor.
			cursor.Dispose();
		}

		#endregion

		#region EditionToolBase Overridden Members

		/// <summary>
		///     Performs custom logic when the <see cref="IEditionTool" /> is activated.
		/// </summary>
		public override void Activate ()
		{
			base.Activate();

			// Left button down picks the row start or a single node, left button up finishes a
			// row, and mouse move drives the snap marker and the preview line.
			RegisterEvents(ModelEditorControlEventType.MouseLeftButtonUp,
			               ModelEditorControlEventType.MouseLeftButtonDown,
			               ModelEditorControlEventType.MouseMove);

			ToolsHelper.ConfigureSnapPointsMarker(SnapPointsMarker, SettingsProvider);

			// The preview line takes its colour and thickness from the settings on every
			// activation, so changed settings apply the next time the tool is used.
			polylineDrawingResult.LineColor = SettingsProvider.VisualizationDrawingToolNewFigureEdgeColor;
			polylineDrawingResult.LineThickness =
				SettingsProvider.VisualizationDrawingToolNewFigureEdgeThickness;

			ModelEditorControl.SetCursor(cursor, false);

			SetCurrentScale(crossIndicatorDrawingResult);
		}

		/// <summary>
		///     Performs custom logic when the <see cref="IEditionTool" /> is deactivated.
		/// </summary>
		public override void Deactivate ()
		{
			// Events are unregistered first, so no mouse handler runs while the view is being
			// cleaned up.
			UnregisterEvents();

			SnapPointsMarker.Mark(null);
			ModelEditorControl.SetCursor(Cursors.Arrow, false);

			ModelEditorControl.RemoveFromView(crossIndicatorDrawingResult);

			// Drops any unfinished row and its preview before the base deactivation runs.
			Cancel();

			base.Deactivate();
		}

		/// <summary>
		///     Performs custom logic when the edition tool is canceled.
		/// </summary>
		public override void Cancel ()
		{
			base.Cancel();

			// With the start step restored and no start point stored, the next click begins a
			// fresh row or a fresh single insertion.
			editionState = InsertNodeToolEditionState.SelectStartPoint;

			ModelEditorControl.RemoveFromView(polylineDrawingResult);

			startPoint3D = null;
		}

		/// <summary>
		///     Called when [editor mouse left button down].
		/// </summary>
		/// <param name="mouseButtonEventArgs">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
		protected override void OnEditorMouseLeftButtonDown (MouseButtonEventArgs mouseButtonEventArgs)
		{
			// Presses matter only in the start step; in the end step a row waits for the button
			// release instead.
			if (editionState != InsertNodeToolEditionState.SelectStartPoint)
			{
				return;
			}

			// Commits any value still being edited in a focused input element before the click is
			// processed.
			ToolContext.MouseAndKeyboardService.CommitEditionOfFocusedInputElement();

			Point3D? mousePosition = GetMousePosition(mouseButtonEventArgs);
			if (mousePosition == null)
			{
				return;
			}

			// The point is limited to the workspace and then snapped; a null at any stage drops
			// the click without changing state.
			mousePosition = ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(mousePosition.Value);
			if (mousePosition == null)
			{
				return;
			}

			Point3D? editedPoint =
				SnappingProvider.PerformSnap(ProjectContext.SnappingModes, mousePosition.Value)
				                .ToNullablePoint3D();
			if (editedPoint == null)
			{
				return;
			}

			// IsWorking stays true through a row until the release. For a single node, the
			// insertion path resets it before this method returns.
			IsWorking = true;
			HandleInputPoint(editedPoint.Value, false);
		}

		/// <summary>
		///     Called when [editor mouse left button up].
		/// </summary>
		/// <param name="mouseButtonEventArgs">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
		protected override void OnEditorMouseLeftButtonUp (MouseButtonEventArgs mouseButtonEventArgs)
		{
			// Releases matter only in the end step set by a row start. In single node mode the
			// tool is already back at the start step when the release arrives.
			if (editionState != InsertNodeToolEditionState.SelectEndPoint)
			{
				return;
			}

			ToolContext.MouseAndKeyboardService.CommitEditionOfFocusedInputElement();

			// Returns before HandleInputPoint leave the tool in the end step, so a later release
			// can still finish the row.
			Point3D? mousePosition = GetMousePosition(mouseButtonEventArgs);
			if (mousePosition == null)
			{
				return;
			}

			// With a row start, the point is narrowed relative to that start, the same call the
			// mouse move preview uses, so the released point agrees with the drawn line.
			mousePosition = startPoint3D != null
				? ToolOperationsHelper.NarrowVisualPointToWorkspace(startPoint3D.Value, mousePosition.Value)
				: ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(mousePosition.Value);

			if (mousePosition == null)
			{
				return;
			}

			Point3D? editedPoint =
				SnappingProvider.PerformSnap(ProjectContext.SnappingModes, mousePosition.Value)
				                .ToNullablePoint3D();
			if (editedPoint == null)
			{
				return;
			}

			HandleInputPoint(editedPoint.Value, false);
			// Cleared after HandleInputPoint even when that method returned early.
			IsWorking = false;
		}

		/// <summary>
		///     Called when [editor mouse position changed].
		/// </summary>
		/// <param name="previousPosition">The previous position.</param>
		/// <param name="currentPosition">The current position.</param>
		protected override void OnEditorMousePositionChanged (Point3D previousPosition, Point3D currentPosition)
		{
			base.OnEditorMousePositionChanged(previousPosition, currentPosition);

			// In the start step only the snap marker follows the cursor.
			if (editionState == InsertNodeToolEditionState.SelectStartPoint)
			{
				Point3D? pointToSnap = ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(currentPosition);

				if (pointToSnap == null)
				{
					return;
				}

				SnapResult snappingResult =
					SnappingProvider.PerformSnap(ProjectContext.SnappingModes, pointToSnap.Value);
				SnapPointsMarker.Mark(snappingResult);

				return;
			}

			// In the end step the snapped cursor also moves the end of the preview line.
			if (startPoint3D != null)
			{
				Point3D? pointToSnap = ToolOperationsHelper.NarrowVisualPointToWorkspace(startPoint3D.Value, currentPosition);

				if (pointToSnap == null)
				{
					return;
				}

				SnapResult snappingResult =
					SnappingProvider.PerformSnap(ProjectContext.SnappingModes, pointToSnap.Value);
				SnapPointsMarker.Mark(snappingResult);

				// A null snap result leaves the previous preview line where it was.
				if (snappingResult != null)
				{
					MyUpdateLine(snappingResult.Point);
				}
			}
		}

		/// <summary>
		///     Handles the input point.
		/// </summary>
		/// <param name="point3D">The point3 d.</param>
		/// <param name="isPreciseInput">if set to <c>true</c> [is precise input].</param>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "Unexpected errors catch.")]
		public override void HandleInputPoint (Point3D point3D, bool isPreciseInput)
		{
			// Typed points arrive here without narrowing, so the point is constrained to the
			// workspace again even when a mouse handler already did so.
			Point3D? constrainedByWorkspacePoint = ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(point3D);
			if (constrainedByWorkspacePoint == null)
			{
				return;
			}

			point3D = constrainedByWorkspacePoint.Value;

			// First point in row mode: the start is stored and the tool waits for the end point
			// instead of inserting.
			if (editionState == InsertNodeToolEditionState.SelectStartPoint && InsertNodesInRow)
			{
				startPoint3D = point3D;
				editionState = InsertNodeToolEditionState.SelectEndPoint;
				base.HandleInputPoint(point3D, isPreciseInput);
				// For typed input, the precise input dialog is refreshed with the end step prompt,
				// using this point.
				if (isPreciseInput)
				{
					PreciseInputProvider.Update(MyPrepareParameters(false, point3D));
				}
			}
			else
			{
				IList<Point> nodesToInsert;
				// A failure while computing locations is reported and ends the input without
				// touching the model or the current step.
				try
				{
					nodesToInsert = MyGetNodesToInsert(point3D);
				}
				catch (Exception exception)
				{
					ErrorsHandlingService.HandleUnexpectedException(exception, "{613F5F15-69F0-4FB1-9E9C-908D04999A04}",
					                                                ToolInfo);
					return;
				}

				// If every location already holds a node nothing is inserted and no undo step is
				// opened; the tool still returns to the start point step.
				if (nodesToInsert.Any())
				{
					MyHandleEditingAction(nodesToInsert, isPreciseInput, point3D);
				}
				else
				{
					// Nothing to insert: the tool resets its step just as a finished insertion
					// would.
					Cancel();
					if (isPreciseInput)
					{
						PreciseInputProvider.Update(MyPrepareParameters(false, point3D));
					}

					IsWorking = false;
				}
			}
		}

		/// <summary>
		///     Requests the precise input.
		/// </summary>
		protected override void RequestPreciseInput ()
		{
			SetCurrentScale(crossIndicatorDrawingResult);
			// Opens precise input with reset values; because no point is passed, the default
			// initial coordinates are used.
			PreciseInputProvider.Show(MyPrepareParameters(true, null));
		}

		/// <summary>
		///     Called when [precise input closed].
		/// </summary>
		protected override void OnPreciseInputClosed ()
		{
			ModelEditorControl.RemoveFromView(crossIndicatorDrawingResult);
		}

		/// <summary>
		///     Called when [precise input changed].
		/// </summary>
		/// <param name="preciseInputChangedEventArgs">The <see cref="PreciseInputChangedEventArgs" /> instance containing the event data.</param>
		protected override void OnPreciseInputChanged (PreciseInputChangedEventArgs preciseInputChangedEventArgs)
		{
			Point3D? currentPoint =
				PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputChangedEventArgs);
			if (currentPoint == null)
			{
				return;
			}

			// Each change moves the cross to the typed point before the input is completed.
			ModelEditorControl.AddToView(crossIndicatorDrawingResult);
			crossIndicatorDrawingResult.CenterPoint = currentPoint.Value;
		}

		/// <summary>
		///     Called when [precise input completed].
		/// </summary>
		/// <param name="preciseInputCompletedEventArgs">The <see cref="PreciseInputCompletedEventArgs" /> instance containing the event data.</param>
		protected override void OnPreciseInputCompleted (PreciseInputCompletedEventArgs preciseInputCompletedEventArgs)
		{
			Point3D? currentPoint =
				PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputCompletedEventArgs);

			if (currentPoint == null)
			{
				return;
			}

			// A completed typed point follows the same path as a click; the precise flag makes the
			// dialog refresh afterwards.
			HandleInputPoint(currentPoint.Value, true);
			base.OnPreciseInputCompleted(preciseInputCompletedEventArgs);
		}

		/// <summary>
		///     Called when camera distance is changed.
		/// </summary>
		/// <param name="cameraDistanceChangedEventArgs">
		///     A <see cref="CameraDistanceChangedEventArgs" /> that contains the event data.
		/// </param>
		protected override void OnCameraDistanceChanged (CameraDistanceChangedEventArgs cameraDistanceChangedEventArgs)
		{
			if (cameraDistanceChangedEventArgs == null)
			{
				return;
			}

			SetCurrentScale(crossIndicatorDrawingResult);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Builds the settings for the precise input dialog and returns null when there is no main
		/// model. A start coordinate is snapped to a wall segment. If segments through that point
		/// give a restricted move mode, the first segment's angle and direction limit the dialog.
		/// </summary>
		private PreciseInput.PreciseInputParameters MyPrepareParameters (bool resetCurrentValues, Point3D? initialCoordinate)
		{
			IMainModel structuralModel = ProjectContext.MainModel;
			if (structuralModel == null)
			{
				return null;
			}

			// Without a given point, the base class supplies the initial coordinates.
			initialCoordinate = initialCoordinate ?? GetInitialCoordinatesForPreciseInput();

			PreciseInput.MoveMode moveMode = PreciseInput.MoveMode.FreeDefault;

			Point? relativeCoordinate = null;
			PreciseInput.EnabledPreciseInputSwitches enabledSwitches = PreciseInput.EnabledPreciseInputSwitches.All;

			double? angle = null;

			if (initialCoordinate != null)
			{
				Point startPoint = initialCoordinate.Value.ToPoint2D();

				// Snapping may move the start onto a wall segment; when it yields nothing, the
				// unsnapped 2D point is kept.
				SnapResult snappingResult =
					SnappingProvider.PerformSnap(SnappingModes.SnapPoint2DToWallSegment, initialCoordinate.Value);
				if (snappingResult != null)
				{
					startPoint = snappingResult.Point.ToPoint2D();
				}

				IList<SegmentData> segmentsWithCollinearPoint =
					StructuralModel.GetSegmentsWithCollinearPoint(startPoint);
				// The move mode comes from the segments that pass through the start point.
				// FreeDefault keeps the angle null and all switches enabled.
				moveMode = CoordinatesHelper.GetMoveMode(segmentsWithCollinearPoint);

				if (moveMode != PreciseInput.MoveMode.FreeDefault)
				{
					SegmentData segment = segmentsWithCollinearPoint[0];

					angle = GeometryHelper.AngleBetweenDegrees(segment.StartPoint.X, segment.StartPoint.Y, segment.EndPoint.X, segment.EndPoint.Y);
					// The angle is in degrees, and negative values are shifted into the range 0 to
					// 360; for example, -90 becomes 270.
					if (angle < 0)
					{
						const double Offset = 360f;
						angle += Offset;
					}

					// A horizontal segment limits input to the X switches and the radius, and a
					// vertical one to the Y switches and the radius; any other direction keeps
					// All.
					if (segment.IsHorizontal())
					{
						enabledSwitches = PreciseInput.EnabledPreciseInputSwitches.XGlobalRadioButton |
						                  PreciseInput.EnabledPreciseInputSwitches.XLocalRadioButton |
						                  PreciseInput.EnabledPreciseInputSwitches.Radius;
					}

					if (segment.IsVertical())
					{
						enabledSwitches = PreciseInput.EnabledPreciseInputSwitches.YGlobalRadioButton |
						                  PreciseInput.EnabledPreciseInputSwitches.YLocalRadioButton |
						                  PreciseInput.EnabledPreciseInputSwitches.Radius;
					}
				}

				initialCoordinate = startPoint.ToPoint3D();
				// In the end step, typed offsets are measured from the last handled point when one
				// exists; otherwise they are measured from the snapped start itself.
				Point lastHandledPoint3D = editionState == InsertNodeToolEditionState.SelectEndPoint && LastHandledPoint != null
					                           ? LastHandledPoint.Value.ToPoint2D()
					                           : startPoint;

				relativeCoordinate = lastHandledPoint3D;
			}

			// When no coordinate could be set, the base class supplies the relative origin.
			if (relativeCoordinate == null)
			{
				relativeCoordinate = GetInitialLogicalRelativeCoordinateForPreciseInput();
			}

			return PreciseInputProviderParametersHelper.PrepareInitializeInputParameters(
				new PrepareInitializeInputParametersData
				{
					WorkspaceSize = structuralModel.WorkspaceBoundingBoxData,
					OwnerControl = ModelEditorViewModel.View.ParentControl,
					CoordinateValidator = null,
					VisualCoordinate = initialCoordinate,
					IsInitialCoordinate = true,
					ResetCurrentValues = resetCurrentValues,
					EnableXCoordinate = true,
					EnableYCoordinate = true,
					Message =
						InsertNodesInRow ? stateMessages[editionState] : Strings.StringSelectPoint,
					RelativeCoordinate = relativeCoordinate,
					Angle = angle,
					MoveMode = moveMode,
					EnabledPreciseInputSwitches = enabledSwitches,
					ProjectContext = ProjectContext
				});
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "Unexpected errors catch.")]
		private void MyHandleEditingAction (IList<Point> nodesToInsert, bool isPreciseInput, Point3D point3D)
		{
			// All nodes of one insertion are added inside a single composite undo action, so a
			// whole row is undone in one step.
			try
			{
				UndoManager.BeginCompositeMementoAction();

				// Each location becomes a free NodeModel that shares this tool's undo manager and
				// assignments factory.
				ProjectContext.MainModel.AddNodes(nodesToInsert.Select(
				                                                       item => new NodeModel(UndoManager, assignmentsFactory, item,
				                                                                             NodeType.Free)));

				// Redrawing, refinement and the snapping point refresh follow the change, so new
				// nodes show up and can be snapped to at once.
				ModelEditorViewModel.DrawCustomNodes(ProjectContext.MainModel.Nodes);

				ToolOperationsHelper.RefineModel();

				UpdateStructuralModelSnappingPoints();

				OnModelEditionCompleted();
			}
			catch (InvalidGeometryOperationResultException geometryOperationResultException)
			{
				// Geometry failures and validation failures go to the base class handlers.
				HandleInvalidGeometryResultException(geometryOperationResultException);
			}
			catch (ModelValidationException modelValidationException)
			{
				HandleModelValidationException(modelValidationException);
			}
			catch (Exception exception)
			{
				// Any other failure is reported and is followed by Undo(false) on the undo
				// manager.
				ErrorsHandlingService.HandleUnexpectedException(exception, "{613F5F15-69F0-4FB1-9E9C-908D04999A04}",
				                                                ToolInfo);
				UndoManager.Undo(false);
			}

			finally
			{
				// Runs on success and on failure: it closes the composite action, resets the tool
				// to the start step, refreshes precise input for typed points and clears
				// IsWorking.
				UndoManager.CompleteCompositeMementoAction();
				Cancel();

				if (isPreciseInput)
				{
					PreciseInputProvider.Update(MyPrepareParameters(false, point3D));
				}

				IsWorking = false;
			}
		}

		private void MyUpdateLine (Point3D endPoint)
		{
			// The preview is drawn only when a row start exists, the HasUserMovedMouse check
			// passes and more than one node is requested; otherwise it is removed.
			if (startPoint3D != null && HasUserMovedMouse(startPoint3D, endPoint) && NumberOfNodesToInsertInARow > 1)
			{
				// Both ends are passed through SetZ(0.032) before display.
				polylineDrawingResult.Positions = new List<Point3D> {startPoint3D.Value, endPoint}.SetZ(0.032);
				ModelEditorControl.AddToView(polylineDrawingResult);
			}
			else
			{
				ModelEditorControl.RemoveFromView(polylineDrawingResult);
			}
		}

		/// <summary>
		/// Row mode spreads NumberOfNodesToInsertInARow points evenly from start to end, both ends
		/// included. For example, start (0,0), end (10,0) and count 3 give a step of (10,0)/2 =
		/// (5,0) and the points (0,0), (5,0) and (10,0).
		/// </summary>
		private IList<Point> MyGetNodeLocations (Point3D endPoint3D)
		{
			var locations = new List<Point>();

			Point endPoint = endPoint3D.ToPoint2D();

			if (InsertNodesInRow && startPoint3D != null && HasUserMovedMouse(startPoint3D, endPoint3D))
			{
				Point startPoint = startPoint3D.Value.ToPoint2D();

				// The divisor is at least 1 here, because the setter makes InsertNodesInRow true
				// only for counts above 1.
				Vector dxdy = (endPoint - startPoint) / (NumberOfNodesToInsertInARow - 1);

				for (int index = 0; index < NumberOfNodesToInsertInARow; index++)
				{
					locations.Add(startPoint);

					startPoint += dxdy;
				}

				return locations;
			}

			// Single node mode, or a row whose end fails the movement check, yields only the end
			// point.
			locations.Add(endPoint);

			return locations;
		}

		/// <summary>
		/// Drops the locations where the main model already holds a node; an empty result makes
		/// HandleInputPoint skip the insertion.
		/// </summary>
		private IList<Point> MyGetNodesToInsert (Point3D point3D)
		{
			IList<Point> locations = MyGetNodeLocations(point3D);
			var result = new List<Point>();

			foreach (Point location in locations)
			{
				if (!ProjectContext.MainModel.ContainsNode(location))
				{
					result.Add(location);
				}
			}

			return result;
		}

		#endregion

		#region IDisposable Implementation

		/// <summary>
		///     Releases all resources used by this <see cref="InsertCustomNodeTool" /> class.
		/// </summary>
		public void Dispose ()
		{
			// Passes true to the overload that disposes the cursor, then tells the garbage
			// collector that no finalizer needs to run.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
