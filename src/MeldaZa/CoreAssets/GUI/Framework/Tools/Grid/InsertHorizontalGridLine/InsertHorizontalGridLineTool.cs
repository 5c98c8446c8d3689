/*
 * Lets the user add a horizontal grid line to the main model, either by clicking in the model
 * editor or by typing a Y coordinate through the precise input provider. A mouse press moves the
 * private state to WaitForRelease, and the matching release passes the cursor point to
 * HandleInputPoint. Completed precise input calls the two-argument override directly, and that
 * override runs MyHandleInputPoint. MyHandleInputPoint snaps mouse points, clamps Y into the
 * editor workspace and skips duplicates. It then labels, adds and redraws the line inside one
 * composite undo action. Between clicks, mouse moves and typed values redraw a preview line across
 * the workspace width, and Deactivate removes the preview and unregisters the events that Activate
 * set up.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Grid.InsertHorizontalGridLine;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers;
using MeldaZa.CoreAssets.GUI.SharedResources;
using MeldaZa.CoreAssets.GUI.SharedResources.Icons.Tools;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using GridLineDefinition = MeldaZa.CoreAssets.Geometry.Data.GridLineData;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Cursors = MeldaZa.CoreAssets.GUI.SharedResources.CustomCursors.Cursors;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Grid.InsertHorizontalGridLine
{
    /// <summary>
    /// The click state field starts at WaitForHold because that is the enum's first member and so
    /// its default value.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Used by IoC.")]
    public sealed class InsertHorizontalGridLineTool : EditionToolBase, IInsertHorizontalGridLineTool
    {
        #region Fields

        /// <summary>
        /// Preview line, created once here, styled again on each Activate and taken out of the view
        /// on Deactivate.
        /// </summary>
        private readonly IMultilineDrawingResult multilineDrawingResult;
        private InsertHorizontalGridLineToolState insertHorizontalGridLineToolState;

        /// <summary>
        /// Cross cursor created in the constructor and released only in Dispose, so it lives across
        /// activations.
        /// </summary>
        private readonly Cursor cursor;

        #endregion

        #region Constructors

        /// <summary>
        /// ValidationHelper checks resourcesHelper before it is used for the icon, while the cursor
        /// comes from ToolContext.ResourcesHelper instead.
        /// </summary>
        public InsertHorizontalGridLineTool(IToolContext toolContext, IResourcesHelper resourcesHelper)
            : base(toolContext)
        {
            ValidationHelper.IsNotNull(resourcesHelper, "resourcesHelper", Component.GUIFramework,
                "{ECE7FF27-5C5E-41EB-A3C1-62C19DDB80D4}");

            Header = Strings.StringInsertHorizontalGridLine;
            IconImage = resourcesHelper.ImageFromResourceBitmap(ToolsIcons.InsertHorizontalGridLine);

            multilineDrawingResult = ToolContext.DrawingResultsFactory.CreateMultilineDrawingResult();

            cursor = ToolContext.ResourcesHelper.CreateCursor(Cursors.Cross);
            HelpId = HelpIdentifiers.ToolInsertHorizontalGridLine;
        }
        #endregion

        #region Overrides of EditionToolBase

        public override void Activate()
        {
            // Color and thickness are read from settings at every activation, so a changed setting
            // shows the next time the tool is activated.
            multilineDrawingResult.LineColor = SettingsProvider.VisualizationNewGridLineColor;
            multilineDrawingResult.LineThickness = SettingsProvider.VisualizationNewGridLineThickness;

            ToolsHelper.ConfigureSnapPointsMarker(SnapPointsMarker, SettingsProvider);
            ModelEditorControl.SetCursor(cursor);

            // Only these three editor events reach the handlers below, and Deactivate unregisters
            // them.
            RegisterEvents(ModelEditorControlEventType.MouseLeftButtonDown, ModelEditorControlEventType.MouseLeftButtonUp,
                ModelEditorControlEventType.MouseMove);
            base.Activate();
        }

        public override void Deactivate()
        {
            // Removes the preview that MyUpdateVisual added, so no stray line stays on screen
            // after switching tools.
            ModelEditorControl.RemoveFromView(multilineDrawingResult);
            // Resets the click state, so a press that never got its release does not carry into
            // the next activation.
            Cancel();
            SnapPointsMarker.Mark(null);
            ModelEditorControl.SetCursor(System.Windows.Input.Cursors.Arrow);
            UnregisterEvents();
            base.Deactivate();
        }

        /// <summary>
        /// Forgets any pending press; MyHandleInputPoint also calls this after every attempt that
        /// reaches the add step.
        /// </summary>
        public override void Cancel()
        {
            insertHorizontalGridLineToolState = InsertHorizontalGridLineToolState.WaitForHold;
            base.Cancel();
        }

        /// <summary>
        /// A press only arms the tool; nothing is created until the matching release.
        /// </summary>
        protected override void OnEditorMouseLeftButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
            switch (insertHorizontalGridLineToolState)
            {
                case InsertHorizontalGridLineToolState.WaitForHold:
                    insertHorizontalGridLineToolState = InsertHorizontalGridLineToolState.WaitForRelease;
                    break;
            }
        }

        /// <summary>
        /// A release with no earlier press is ignored, and after a press the state returns to
        /// WaitForHold whether or not a point was read.
        /// </summary>
        protected override void OnEditorMouseLeftButtonUp(MouseButtonEventArgs mouseButtonEventArgs)
        {
            switch (insertHorizontalGridLineToolState)
            {
                case InsertHorizontalGridLineToolState.WaitForRelease:
                    var mousePositionData = GetMousePosition(mouseButtonEventArgs);
                    // When GetMousePosition yields no value, the click is dropped without creating
                    // a grid line.
                    if (mousePositionData != null)
                    {
                        var mousePosition = mousePositionData.Value;
                        HandleInputPoint(mousePosition);
                    }
                    insertHorizontalGridLineToolState = InsertHorizontalGridLineToolState.WaitForHold;
                    break;
            }
            base.OnEditorMouseLeftButtonUp(mouseButtonEventArgs);
        }

        /// <summary>
        /// The preview follows the raw cursor while the marker shows the snapped point, and a click
        /// commits the snapped point, so the committed line can differ from the preview.
        /// </summary>
        protected override void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition)
        {
            MyUpdateVisual(currentPosition);

            SnapPointsMarker.Mark(SnappingProvider.PerformSnap(ProjectContext.SnappingModes,
                currentPosition));

            base.OnEditorMousePositionChanged(previousPosition, currentPosition);
        }

        protected override void OnPreciseInputChanged(PreciseInputChangedEventArgs preciseInputChangedEventArgs)
        {
            var parsedPoint = PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputChangedEventArgs);

            // Text that cannot be parsed leaves the previous preview in place.
            if (!parsedPoint.HasValue)
            {
                return;
            }

            MyUpdateVisual(parsedPoint.Value);
        }

        protected override void RequestPreciseInput()
        {
            PreciseInputProvider.Show(MyGetPreciseInputParameters());
        }

        protected override void OnPreciseInputCompleted(PreciseInputCompletedEventArgs preciseInputCompletedEventArgs)
        {
            if (preciseInputCompletedEventArgs == null)
            {
                return;
            }

            // The typed point is handled as precise input, so MyHandleInputPoint does not snap it.
            var point = preciseInputCompletedEventArgs.Point.ToPoint3D();
            HandleInputPoint(point, true);
        }

        /// <summary>
        /// Base handling runs first, then the grid line is built and added.
        /// </summary>
        public override void HandleInputPoint(Point3D point3D, bool isPreciseInput)
        {
            base.HandleInputPoint(point3D, isPreciseInput);
            MyHandleInputPoint(point3D, isPreciseInput);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Only the Y field is enabled and current values are reset, so after each insert the
        /// dialog is ready for the next Y.
        /// </summary>
        private PreciseInputParameters MyGetPreciseInputParameters()
        {
            var mainModel = ProjectContext.MainModel;
            return PreciseInputProviderParametersHelper.PrepareInitializeInputParameters(new PrepareInitializeInputParametersData
            {
                WorkspaceSize = mainModel.WorkspaceBoundingBoxData, OwnerControl = ModelEditorViewModel.View.ParentControl,
                CoordinateValidator = null, VisualCoordinate = GetInitialCoordinatesForPreciseInput(),
                EnableYCoordinate = true, EnableXCoordinate = false, ResetCurrentValues = true, IsPolarSystemEnabled = false,
                Message = Strings.StringSelectYCoordinate, ProjectContext = ProjectContext
            });
        }

        /// <summary>
        /// Spans the workspace from MinX to MaxX at the clamped Y and a fixed Z of 0.032, and
        /// AddToView is called on every update.
        /// </summary>
        private void MyUpdateVisual(Point3D currentPosition)
        {
            var workspaceBoundingBoxData = ModelEditorControl.EditorWorkspaceBoundingBoxData;
            var yValue = MyGetYValue(currentPosition);
            var positions = new System.Collections.Generic.List<Point3D>
            {
                new Point3D(workspaceBoundingBoxData.MinX, yValue, 0.032),
                new Point3D(workspaceBoundingBoxData.MaxX, yValue, 0.032),
            };
            multilineDrawingResult.Positions = positions;

            ModelEditorControl.AddToView(multilineDrawingResult);
        }

        /// <summary>
        /// Clamps Y into the editor workspace. With MinY 0 and MaxY 100, a Y of 130 gives
        /// Min(130,100)=100 and then Max(100,0)=100, and a Y of -5 gives Min(-5,100)=-5 and then
        /// Max(-5,0)=0.
        /// </summary>
        private double MyGetYValue(Point3D currentPosition)
        {
            var workspaceBoundingBoxData = ModelEditorControl.EditorWorkspaceBoundingBoxData;
            var yValue = Math.Max(Math.Min(currentPosition.Y, workspaceBoundingBoxData.MaxY), workspaceBoundingBoxData.MinY);
            return yValue;
        }

        /// <summary>
        /// Runs in two stages. The first builds the definition and returns early on a duplicate or
        /// an error, before any undo action is opened. The second adds the definition inside a
        /// composite undo action.
        /// </summary>
        [SuppressMessage("Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void MyHandleInputPoint(Point3D point, bool isPreciseUnput)
        {
            GridLineDefinitionModel gridLineDefinition;

            try
            {
                // Mouse points take the snapped position when a snap is found and keep the raw
                // point otherwise; typed points keep their exact value.
                if (!isPreciseUnput)
                {
                    var snapPoint = SnappingProvider.PerformSnap(ProjectContext.SnappingModes, point);
                    if (snapPoint != null)
                    {
                        point = snapPoint.Point;
                    }
                }

                var yValue = MyGetYValue(point);
                // Only Y is clamped, and X is taken from the point as it is; the vertical tool
                // passes 90 where this one passes 0.
                gridLineDefinition =
                    new GridLineDefinitionModel(
                        new GridLineDefinition(new Point(point.X, yValue), 0,
                             ModelEditorControl.EditorWorkspaceSize));
                // A definition the model already holds ends the method silently, with no label, no
                // undo entry and no Cancel call.
                if (ProjectContext.MainModel.ContainsGridLineDefinition(gridLineDefinition))
                {
                    return;
                }
            }
            catch (Exception e)
            {
                ErrorsHandlingService.HandleUnexpectedException(e, "{9E7520CF-145D-4A76-A4CB-945B4C8B18C0}", ToolInfo);
                return;
            }

            try
            {
                // IsWorking stays set for the whole edit and is cleared in the finally block.
                IsWorking = true;
                UndoManager.BeginCompositeMementoAction();
                // The next label is chosen from the non-null labels already in use, for the
                // horizontal type.
                string label = GridLinesHelper.GetNextGridLabel(StructuralModel.GridLines.Where(row => row.Label != null)
                    .Select(row => row.Label).ToList(), GridLineType.Horizontal);
                gridLineDefinition.Label = label;
                ProjectContext.MainModel.AddGridLineDefinition(gridLineDefinition);

                // Snap points and the drawn grid are rebuilt from the full list after the add, so
                // the new line can be snapped to at once.
                MyRedrawGrid(ProjectContext.MainModel.GridLines.ToList());
                OnModelEditionCompleted();
            }
            catch (ModelValidationException e)
            {
                // Validation failures go to the base handler without an undo here.
                HandleModelValidationException(e);
            }
            catch (Exception e)
            {
                // Any other failure undoes the changes while the composite action is still open,
                // then reports the error.
                UndoManager.Undo();
                ToolContext.ErrorsHandlingService.HandleUnexpectedException(e, "{5514184B-BF78-433E-B79E-5B4C23736DF1}",
                    ToolInfo);
            }
            finally
            {
                // Closes the composite action on every exit from this block, then resets the click
                // state.
                UndoManager.CompleteCompositeMementoAction();
                Cancel();
                IsWorking = false;
            }

            // After a typed insert the dialog is refreshed with new parameters, so another Y can
            // be entered.
            if (isPreciseUnput)
            {
                PreciseInputProvider.Update(MyGetPreciseInputParameters());
            }
        }

        /// <summary>
        /// Passes one list to both the snap point update and the redraw, so they show the same grid
        /// lines.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void MyRedrawGrid(System.Collections.Generic.IList<GridLineDefinitionModel> gridlineDefinitions)
        {
            ToolContext.SnappingPointsUpdater.UpdateGridSnappingPoints(SnappingProvider, gridlineDefinitions);
            ModelEditorViewModel.DrawGrid(gridlineDefinitions, false);
        }
        #endregion

        /// <summary>
        /// Two-step click state: WaitForHold expects a press, and WaitForRelease expects the
        /// release that commits the line.
        /// </summary>
        private enum InsertHorizontalGridLineToolState
        {
            WaitForHold,
            WaitForRelease
        }

        /// <summary>
        /// Releases the cursor made in the constructor.
        /// </summary>
        protected void Dispose(bool disposing)
		{
			cursor.Dispose();
		}

        /// <summary>
        /// Public entry that releases the cursor and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
			System.GC.SuppressFinalize(this);
        }

    }
}
