/*
 * Adds a diagonal grid line to the main model from two picked points, using a two-state cycle: the
 * first input stores the start point and the second input creates the line. Mouse moves and
 * precise-input edits only snap the point and redraw a preview line. Mouse clicks and completed
 * precise input both go through HandleInputPoint. A committed line becomes a definition placed at
 * the midpoint of the two points, with the angle between them. It is labelled, added inside one
 * composite undo action, and redrawn with the grid snapping points, then Cancel resets the tool
 * for the next line. Activate must run first, because it registers the mouse events and sets the
 * starting state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers;
using MeldaZa.CoreAssets.GUI.SharedResources.Icons.Tools;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Grid.InsertDiagonalGridLine {
	/// <summary>
	///     Represents a tool for inserting diagonal grid lines into the workspace.
	/// </summary>
	public sealed class InsertDiagonalGridLineTool : EditionToolBase, IInsertDiagonalGridLineTool {
		/// <summary>
		///     Drawing for the line with two editable bounding points.
		/// </summary>
		private readonly IMultilineDrawingResult multilineDrawingResult;

		/// <summary>
		///     Cursor associated with the current instance.
		/// </summary>
		private readonly Cursor cursor;

		/// <summary>
		///     Current state of the tool in edition process.
		/// </summary>
		private ToolEditionState toolEditionState;

		/// <summary>
		/// Start point held between the first and second input; Cancel clears it, so it is null
		/// whenever a new line begins.
		/// </summary>
		private Point3D? selectedFirstPoint;
		/// <summary>
		/// Prompt shown in the precise-input dialog for each state; MyGetParameters indexes it by
		/// the current state, so each enum value needs an entry here.
		/// </summary>
		private readonly Dictionary<ToolEditionState, string> statesMessages;

		/// <summary>
		///     Initializes a new instance of the <see cref="InsertDiagonalGridLineTool" /> class.
		/// </summary>
		/// <param name="toolContext">
		///     Tool context which contains required services for tools.
		/// </param>
		public InsertDiagonalGridLineTool(IToolContext toolContext)
			: base(toolContext) {
			ValidationHelper.IsNotNull(toolContext, "toolContext", Component.GUIFramework, "{EB3AE351-6EA8-494B-B220-DA947B19E7D9}");
			Header = Strings.StringInsertDiagonalGridLine;
			IconImage = toolContext.ResourcesHelper.ImageFromResourceBitmap(ToolsIcons.InsertDiagonalGridLine);
			// A single preview drawing is reused for every line: mouse moves add it to the view
			// and Cancel removes it.
			multilineDrawingResult = toolContext.DrawingResultsFactory.CreateMultilineDrawingResult();
			cursor = ToolContext.ResourcesHelper.CreateCursor(SharedResources.CustomCursors.Cursors.Cross);
			statesMessages = new Dictionary<ToolEditionState, string>();
			statesMessages.Add(ToolEditionState.SelectFirstPoint, Strings.StringSelectStartPoint);
			statesMessages.Add(ToolEditionState.SelectSecondPoint, Strings.StringSelectEndPoint);

			HelpId = HelpIdentifiers.ToolInsertDiagonalGridLine;
		}

		/// <summary>
		/// Settings are read on every activation, so changes to line colour or thickness made after
		/// construction still apply; the state is reset so input always starts at the first point.
		/// </summary>
		public override void Activate() {
			RegisterEvents(ModelEditorControlEventType.MouseLeftButtonUp, ModelEditorControlEventType.MouseMove);
			multilineDrawingResult.LineColor = SettingsProvider.VisualizationNewGridLineColor;
			multilineDrawingResult.LineThickness = SettingsProvider.VisualizationNewGridLineThickness;
			ToolsHelper.ConfigureSnapPointsMarker(SnapPointsMarker, SettingsProvider);
			ModelEditorControl.SetCursor(cursor);
			toolEditionState = ToolEditionState.SelectFirstPoint;
			base.Activate();
		}

		/// <summary>
		/// Cancel runs before the events are unregistered, so the preview, the snap marker and the
		/// stored point are all cleared on leaving the tool.
		/// </summary>
		public override void Deactivate() {
			Cancel();
			UnregisterEvents();
			ModelEditorControl.SetCursor(Cursors.Arrow);
			base.Deactivate();
		}

		/// <summary>
		/// Called after every committed or rejected line as well as on user cancel, which keeps the
		/// tool active and ready for a new first point.
		/// </summary>
		public override void Cancel() {
			ModelEditorControl.RemoveFromView(multilineDrawingResult);
			SnapPointsMarker.Mark(null);

			selectedFirstPoint = null;
			toolEditionState = ToolEditionState.SelectFirstPoint;

			base.Cancel();
		}

		/// <summary>
		/// Example: click A stores A and moves to SelectSecondPoint; click B builds line A–B, and
		/// the Cancel inside MyHandleEditingAction returns the state to SelectFirstPoint.
		/// </summary>
		public override void HandleInputPoint(Point3D point3D, bool isPreciseInput) {
			if (toolEditionState == ToolEditionState.SelectFirstPoint) {
				selectedFirstPoint = point3D;
				toolEditionState = ToolEditionState.SelectSecondPoint;
			} else if (toolEditionState == ToolEditionState.SelectSecondPoint && selectedFirstPoint != null) {
				MyHandleEditingAction(selectedFirstPoint.Value, point3D);
			}

			base.HandleInputPoint(point3D, isPreciseInput);

			// Runs after the state change, so the refreshed dialog shows the prompt for the next
			// point the user must give.
			if (isPreciseInput)
				PreciseInputProvider.Update(MyGetParameters());
		}

		/// <summary>
		/// The click is limited to the workspace and snapped; a click outside the workspace, or one
		/// that gives no snap result, is ignored.
		/// </summary>
		protected override void OnEditorMouseLeftButtonUp(MouseButtonEventArgs mouseButtonEventArgs) {
			base.OnEditorMouseLeftButtonUp(mouseButtonEventArgs);
			var mousePos = GetMousePosition(mouseButtonEventArgs);
			mousePos = MyPrepareAndMarkInputPoint(mousePos);

			if (mousePos != null)
				HandleInputPoint((Point3D)mousePos, false);
		}

		/// <summary>
		/// Same snapping as a click, but the result only moves the marker and the preview line, and
		/// nothing is committed.
		/// </summary>
		protected override void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition) {
			base.OnEditorMousePositionChanged(previousPosition, currentPosition);
			var curPt = MyPrepareAndMarkInputPoint(currentPosition);

			if (curPt != null)
				MyUpdateVisual((Point3D)curPt);
		}

		/// <summary>
		/// Live edits in the precise dialog update only the preview; the point is committed in
		/// OnPreciseInputCompleted.
		/// </summary>
		protected override void OnPreciseInputChanged(PreciseInputChangedEventArgs preciseInputChangedEventArgs) {
			if (preciseInputChangedEventArgs == null)
				return;

			var curPt = preciseInputChangedEventArgs.Point.ToPoint3D();
			MyUpdateVisual(curPt);
		}

		protected override void RequestPreciseInput() {
			PreciseInputProvider.Show(MyGetParameters());
		}

		protected override void OnPreciseInputCompleted(PreciseInputCompletedEventArgs preciseInputCompletedEventArgs) {
			if (preciseInputCompletedEventArgs == null)
				return;

			var targetPoint = preciseInputCompletedEventArgs.Point.ToPoint3D();
			// Passing true makes HandleInputPoint refresh the dialog for the next point.
			HandleInputPoint(targetPoint, true);
		}

		private PreciseInputParameters MyGetParameters() {
			IMainModel mainModel = ProjectContext.MainModel;
			return PreciseInputProviderParametersHelper.PrepareInitializeInputParameters(new PrepareInitializeInputParametersData() {
				WorkspaceSize = mainModel.WorkspaceBoundingBoxData,
				OwnerControl = ModelEditorViewModel.View.ParentControl,
				CoordinateValidator = null,
				VisualCoordinate = GetInitialCoordinatesForPreciseInput(),
				ResetCurrentValues = true,
				Message = statesMessages[toolEditionState],
				ProjectContext = ProjectContext
			});
		}

		/// <summary>
		/// The preview is drawn only while waiting for the second point, as a segment from the
		/// stored start to the current point.
		/// </summary>
		private void MyUpdateVisual(Point3D point3D) {
			var firstPt = selectedFirstPoint;

			if (toolEditionState == ToolEditionState.SelectSecondPoint && firstPt != null) {
				var line = PointsConverter.SetZ(new[] { (Point3D)firstPt, point3D }, 0.032);
				ModelEditorControl.AddToView(multilineDrawingResult);
				line = PointsConverter.SetZ(line, 0.064);
				multilineDrawingResult.Positions = line;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Unexpected exceptions catch.")]
		private void MyHandleEditingAction(Point3D firstPoint, Point3D secondPoint) {
			// The line is built in 2D, so any Z from the input points is dropped.
			var firstPt2D = firstPoint.ToPoint2D();
			var secondPt2D = secondPoint.ToPoint2D();
			GridLineData newGridLineData = null;

			try {
				double angle = GeometryHelper.AngleBetweenDegrees(secondPt2D.X, secondPt2D.Y, firstPt2D.X, firstPt2D.Y);
				// The grid line is defined by its midpoint and angle, not by its ends. Example:
				// points (0,0) and (10,4) give the midpoint (0,0) + (10,4)/2 = (5,2). The editor
				// workspace box is passed with them.
				newGridLineData = new GridLineData(firstPt2D + (secondPt2D - firstPt2D) / 2, angle, ToolContext.ModelEditorControl.EditorWorkspaceBoundingBoxData);
			} catch (Exception ex) {
				Cancel();
				ErrorsHandlingService.HandleUnexpectedException(ex, "{5D7F2E2D-3BE6-46AC-9A57-9A0A7AEAC88F}", ToolInfo);
			}

			if (newGridLineData == null)
				return;

			var newGridLineDefinition = new GridLineDefinitionModel(newGridLineData);

			// A definition the model already holds is dropped without a message, and the tool is
			// reset.
			if (ProjectContext.MainModel.ContainsGridLineDefinition(newGridLineDefinition)) {
				Cancel();
				return;
			}

			try {
				IsWorking = true;
				// Labelling and adding are grouped into one undo step. The general catch undoes
				// partial changes, while finally closes the group and resets the tool on every
				// path.
				UndoManager.BeginCompositeMementoAction();
				// Labels already in use, with nulls left out, let the helper choose the next free
				// diagonal label.
				IList<string> existingLabels = StructuralModel.GridLines.Where(row => row.Label != null).Select(row => row.Label).ToList();
				var gridLabel = GridLinesHelper.GetNextGridLabel(existingLabels, GridLineType.Diagonal);
				newGridLineDefinition.Label = gridLabel;
				ProjectContext.MainModel.AddGridLineDefinition(newGridLineDefinition);
				// Redraws from the model's full list, which now includes the new line.
				MyRedrawGrid(ProjectContext.MainModel.GridLines.ToList());
				OnModelEditionCompleted();
			} catch (ModelValidationException modelValidationException) {
				HandleModelValidationException(modelValidationException);
			} catch (Exception exception) {
				UndoManager.Undo();
				ToolContext.ErrorsHandlingService.HandleUnexpectedException(exception, "{5514184B-BF78-433E-B79E-5B4C23736DF1}", ToolInfo);
			} finally {
				UndoManager.CompleteCompositeMementoAction();
				Cancel();
				IsWorking = false;
			}
		}

		/// <summary>
		/// Snapping points are refreshed before drawing, so the ends of the new line can be snapped
		/// to at once.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private void MyRedrawGrid(IList<GridLineDefinitionModel> gridlineDefinitions) {
			ToolContext.SnappingPointsUpdater.UpdateGridSnappingPoints(SnappingProvider, gridlineDefinitions);
			ModelEditorViewModel.DrawGrid(gridlineDefinitions, false);
		}

		/// <summary>
		/// Returns null for null input, for a point outside the workspace, or when snapping gives
		/// nothing; the marker is updated with the snap result even when it is null.
		/// </summary>
		private Point3D? MyPrepareAndMarkInputPoint(Point3D? rawPoint) {
			if (rawPoint == null)
				return null;

			var narrowedPoint = ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained((Point3D)rawPoint);

			if (narrowedPoint == null)
				return null;

			var snaps = SnappingProvider.PerformSnap(ProjectContext.SnappingModes, (Point3D)narrowedPoint);
			SnapPointsMarker.Mark(snaps);

			return snaps == null ? null : snaps.Point;
		}

		/// <summary>
		///     Enumerator for determining the state of current tool in editing process
		/// </summary>
		private enum ToolEditionState {
			/// <summary>
			///     State in which first point of the tool is selected.
			/// </summary>
			SelectFirstPoint,

			/// <summary>
			///     State in which second point of the tool is selected.
			///     This is also last point so after click the editing action should be performed.
			/// </summary>
			SelectSecondPoint
		}

		#region IDisposable

		/// <summary>
		/// Releases the cursor created in the constructor.
		/// </summary>
		protected void Dispose(bool disposing) {
			cursor.Dispose();
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
