/*
 * Base for editing tools: it keeps the tool context and reads each service through it on every
 * access, tracks whether the tool is active or working, and turns model editor events into virtual
 * hooks that subclasses override. Activate subscribes key-up and camera-distance events, while
 * mouse events are subscribed only through RegisterEvents, and Deactivate removes both kinds.
 * Mouse moves and handled input points are remembered, and precise input starts from them.
 * OnModelEditionCompleted rebuilds the model snapping points before it raises
 * ModelEditionCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    /// <summary>
    /// Base of the editing tools: what the tool works with (from its context), the model editor
    /// events it has registered for, and the points given by the mouse or by precise input.
    /// </summary>
    public abstract class EditionToolBase : NotifyPropertyChangedObjectBase
    {
        /// <summary>
        /// Mouse event types that are subscribed now; HashSet.Add returns false for a type already
        /// present, so each handler is attached at most once.
        /// </summary>
        private readonly HashSet<ModelEditorControlEventType> registeredEvents = new HashSet<ModelEditorControlEventType>();
        /// <summary>
        /// Backing field, so that SetProperty can raise the change notification for IsWorking.
        /// </summary>
        private bool isWorking;

        protected EditionToolBase(IToolContext toolContext)
        {
            // A null context is rejected here because every service shortcut below reads through
            // it.
            ToolContext = toolContext ?? throw new System.ArgumentNullException(nameof(toolContext));
        }

        /// <summary>
        /// Raised when the tool has finished changing the model.
        /// </summary>
        public event EventHandler ModelEditionCompleted;

        public IToolContext ToolContext { get; }

        /// <summary>
        /// Changed only by Activate and Deactivate, whose early returns make repeated calls do
        /// nothing.
        /// </summary>
        public bool IsActive { get; private set; }

        public string Header { get; protected set; }

        public HelpID HelpId { get; protected set; }

        public ImageSource IconImage { get; protected set; }

        public IToolOptionsView ToolOptionsEditor { get; protected set; }

        public bool IsPreciseInputEnabled { get; protected set; }

        /// <summary>
        /// True while an operation of the tool is in progress.
        /// </summary>
        public bool IsWorking
        {
            get => isWorking;
            protected set => SetProperty(ref isWorking, value);
        }

        protected bool IsOrthogonalModeSupported { get; set; }

        /// <summary>
        /// Both conditions are read on each access, so a change to the user setting applies at once
        /// without reactivating the tool.
        /// </summary>
        protected bool IsOrthogonalModeEnabled => IsOrthogonalModeSupported && SettingsProvider.IsOrthogonalModeEnabled;

        /// <summary>
        /// Set by HandleInputPoint; precise input falls back to it for its start point and takes
        /// its relative coordinate from it.
        /// </summary>
        protected Point3D? LastHandledPoint { get; set; }

        /// <summary>
        /// Updated only when OnEditorMousePositionChanged runs, which needs MouseMove to be
        /// registered, so it stays null in a tool that never registers that event.
        /// </summary>
        protected Point3D? LastMousePosition { get; set; }

        /// <summary>
        /// A new object is built on each access from the current Header.
        /// </summary>
        protected OperationSourceInfo ToolInfo => new OperationSourceInfo(Header);

        /// <summary>
        /// These shortcuts are not cached: each one reads ToolContext when it is used.
        /// </summary>
        protected IProjectContext ProjectContext => ToolContext.ProjectContext;

        protected IMainModel StructuralModel => ProjectContext.MainModel;

        protected IUndoManager UndoManager => ToolContext.UndoManager;

        protected IModelEditorViewModel ModelEditorViewModel => ToolContext.ModelEditorViewModel;

        protected IModelEditorControl ModelEditorControl => ToolContext.ModelEditorControl;

        protected IBasicSettingsManager SettingsProvider => ToolContext.SettingsProvider;

        protected ISnappingProvider SnappingProvider => ToolContext.SnappingProvider;

        protected ISnapPointsMarker SnapPointsMarker => ToolContext.SnapPointsMarker;

        protected IPreciseInputProvider PreciseInputProvider => ToolContext.PreciseInputProvider;

        protected IToolOperationsHelper ToolOperationsHelper => ToolContext.ToolOperationsHelper;

        protected IErrorsHandlingService ErrorsHandlingService => ToolContext.ErrorsHandlingService;

        protected INotificationService NotificationService => ToolContext.NotificationService;

        /// <summary>
        /// The early return keeps a second Activate from adding the key-up and camera handlers
        /// again, which would make each hook run twice per event.
        /// </summary>
        public virtual void Activate()
        {
            if (IsActive)
            {
                return;
            }

            IsActive = true;
            var control = ModelEditorControl;
            if (control != null)
            {
                control.EditorKeyUp += Control_KeyUp;
                control.CameraDistanceChanged += Control_CameraDistanceChanged;
            }
        }

        public virtual void Deactivate()
        {
            if (!IsActive)
            {
                return;
            }

            IsActive = false;
            // With no arguments this drops every registered mouse event, so a tool does not need
            // to unregister its own before deactivation.
            UnregisterEvents();
            var control = ModelEditorControl;
            if (control != null)
            {
                control.EditorKeyUp -= Control_KeyUp;
                control.CameraDistanceChanged -= Control_CameraDistanceChanged;
            }
        }

        /// <summary>
        /// Drops the operation in progress; the tool stays active.
        /// </summary>
        public virtual void Cancel()
        {
            // Only clears IsWorking; subclasses that hold more operation state clear it themselves
            // and call base.
            IsWorking = false;
        }

        /// <summary>
        /// A point given by a click or by precise input.
        /// </summary>
        public virtual void HandleInputPoint(Point3D point3D, bool isPreciseInput)
        {
            // Overrides should call base, or precise input loses its relative start point.
            LastHandledPoint = point3D;
        }

        /// <summary>
        /// Mouse input: the same as a point that did not come from precise input.
        /// </summary>
        public void HandleInputPoint(Point3D point3D) => HandleInputPoint(point3D, false);

        /// <summary>
        /// Listens to the given model editor events (in addition to those already registered).
        /// </summary>
        protected void RegisterEvents(params ModelEditorControlEventType[] eventTypes)
        {
            // The filter calls registeredEvents.Add lazily during the loop, so types already
            // registered and repeats in the arguments are skipped; for example, with MouseMove
            // registered, passing MouseMove and MouseLeftButtonDown subscribes only
            // MouseLeftButtonDown.
            foreach (var eventType in eventTypes.Where(registeredEvents.Add))
            {
                Subscribe(eventType, true);
            }
        }

        /// <summary>
        /// Stops listening to the given model editor events; to all of them when none (or null) is given.
        /// </summary>
        protected void UnregisterEvents(params ModelEditorControlEventType[] eventTypes)
        {
            // The types to remove are copied into a list first, because removing from
            // registeredEvents while looping over it would throw. Types that were never registered
            // are skipped.
            var toRemove = eventTypes == null || eventTypes.Length == 0 ? registeredEvents.ToList() : eventTypes.Where(registeredEvents.Contains).ToList();
            foreach (var eventType in toRemove)
            {
                registeredEvents.Remove(eventType);
                Subscribe(eventType, false);
            }
        }

        /// <summary>
        /// Uses ModelEditorControl without a null check; the result is nullable, and callers test
        /// it before use.
        /// </summary>
        protected Point3D? GetMousePosition(MouseEventArgs mouseEventArgs) => ModelEditorControl.GetModelPosition(mouseEventArgs);

        /// <summary>
        /// True when the mouse moved from start to end farther than the selection threshold (in screen pixels).
        /// </summary>
        protected bool HasUserMovedMouse(Point3D? start, Point3D end)
        {
            // When no press was recorded, the mouse counts as not moved.
            if (start == null)
            {
                return false;
            }

            var dx = end.X - start.Value.X;
            var dy = end.Y - start.Value.Y;
            // The model distance divided by the view scale gives the distance in pixels. For
            // example, dx 3 and dy 4 give 5; with scale 0.5 that is 10 pixels, which is over a
            // threshold of 5.
            var pixels = Math.Sqrt(dx * dx + dy * dy) / ModelEditorControl.CalculateViewScale();
            return pixels > SettingsProvider.SelectionMouseMoveThreshold;
        }

        /// <summary>
        /// Keeps a cross indicator the same size on screen at the current zoom.
        /// </summary>
        protected void SetCurrentScale(ICrossIndicatorDrawingResult crossIndicatorDrawingResult)
        {
            if (crossIndicatorDrawingResult != null)
            {
                // Uses the same scale as HasUserMovedMouse, so the indicator follows the current
                // zoom.
                crossIndicatorDrawingResult.Scale = ModelEditorControl.CalculateViewScale();
            }
        }

        /// <summary>
        /// The live mouse position comes first, then the last handled point; the result is null
        /// when there is neither.
        /// </summary>
        protected Point3D? GetInitialCoordinatesForPreciseInput() => LastMousePosition ?? LastHandledPoint;

        /// <summary>
        /// Keeps only X and Y of the last handled point; null until a point has been handled.
        /// </summary>
        protected Point? GetInitialLogicalRelativeCoordinateForPreciseInput() =>
            LastHandledPoint == null ? null : new Point(LastHandledPoint.Value.X, LastHandledPoint.Value.Y);

        protected void UpdateStructuralModelSnappingPoints() =>
            ToolContext.SnappingPointsUpdater.UpdateModelSnappingPoints(SnappingProvider, StructuralModel);

        protected virtual void OnModelEditionCompleted()
        {
            // Snapping is refreshed before the event is raised, so handlers already see snap
            // points that match the edited model.
            UpdateStructuralModelSnappingPoints();
            ModelEditionCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The change would break the model's rules: the user is told why.
        /// </summary>
        protected void HandleModelValidationException(ModelValidationException exception) =>
            NotificationService.PublishWarning(ToolInfo, exception.Message);

        /// <summary>
        /// The geometry operation gave no valid result: the user is told.
        /// </summary>
        protected void HandleInvalidGeometryResultException(InvalidGeometryOperationResultException exception) =>
            NotificationService.PublishWarning(ToolInfo, exception.Message);

        /// <summary>
        /// The mouse hooks run only for the event types registered through RegisterEvents. The
        /// key-up and camera hooks run whenever the tool is active.
        /// </summary>
        protected virtual void OnEditorMouseLeftButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
        }

        protected virtual void OnEditorMouseLeftButtonUp(MouseButtonEventArgs mouseButtonEventArgs)
        {
        }

        protected virtual void OnEditorMouseRightButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
        }

        protected virtual void OnEditorMouseRightButtonUp(MouseButtonEventArgs mouseButtonEventArgs)
        {
        }

        protected virtual void OnEditorKeyUp(KeyEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Overrides must call base to keep LastMousePosition current.
        /// </summary>
        protected virtual void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition)
        {
            LastMousePosition = currentPosition;
        }

        protected virtual void OnCameraDistanceChanged(CameraDistanceChangedEventArgs cameraDistanceChangedEventArgs)
        {
        }

        /// <summary>
        /// Precise input and orthogonal mode hooks do nothing by default; subclasses override the
        /// ones they use.
        /// </summary>
        protected virtual void RequestPreciseInput()
        {
        }

        protected virtual void OnPreciseInputChanged(PreciseInputChangedEventArgs preciseInputChangedEventArgs)
        {
        }

        protected virtual void OnPreciseInputCompleted(PreciseInputCompletedEventArgs preciseInputCompletedEventArgs)
        {
        }

        protected virtual void OnPreciseInputClosed()
        {
        }

        protected virtual void OnOrthogonalModeKeyDown()
        {
        }

        protected virtual void OnOrthogonalModeKeyUp()
        {
        }

        protected virtual void OnOrthogonalModeSettingChanged()
        {
        }

        /// <summary>
        /// By default precise input snaps with the project's current snapping modes.
        /// </summary>
        protected virtual SnappingModes GetSnappingModeForPreciseInput() => ProjectContext.SnappingModes;

        /// <summary>
        /// When there is no control, nothing is attached, but RegisterEvents has already recorded
        /// the type, so a later RegisterEvents call for it will not try again.
        /// </summary>
        private void Subscribe(ModelEditorControlEventType eventType, bool subscribe)
        {
            var control = ModelEditorControl;
            if (control == null)
            {
                return;
            }

            // Each of the five enum values has its own case; any other value does nothing.
            switch (eventType)
            {
                case ModelEditorControlEventType.MouseLeftButtonDown:
                    if (subscribe) control.EditorMouseLeftButtonDown += Control_MouseLeftButtonDown; else control.EditorMouseLeftButtonDown -= Control_MouseLeftButtonDown;
                    break;
                case ModelEditorControlEventType.MouseLeftButtonUp:
                    if (subscribe) control.EditorMouseLeftButtonUp += Control_MouseLeftButtonUp; else control.EditorMouseLeftButtonUp -= Control_MouseLeftButtonUp;
                    break;
                case ModelEditorControlEventType.MouseRightButtonDown:
                    if (subscribe) control.EditorMouseRightButtonDown += Control_MouseRightButtonDown; else control.EditorMouseRightButtonDown -= Control_MouseRightButtonDown;
                    break;
                case ModelEditorControlEventType.MouseRightButtonUp:
                    if (subscribe) control.EditorMouseRightButtonUp += Control_MouseRightButtonUp; else control.EditorMouseRightButtonUp -= Control_MouseRightButtonUp;
                    break;
                case ModelEditorControlEventType.MouseMove:
                    if (subscribe) control.EditorMousePositionChanged += Control_MousePositionChanged; else control.EditorMousePositionChanged -= Control_MousePositionChanged;
                    break;
            }
        }

        /// <summary>
        /// The handlers are named methods rather than lambdas, so -= removes the same delegate that
        /// += added.
        /// </summary>
        private void Control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => OnEditorMouseLeftButtonDown(e);

        private void Control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) => OnEditorMouseLeftButtonUp(e);

        private void Control_MouseRightButtonDown(object sender, MouseButtonEventArgs e) => OnEditorMouseRightButtonDown(e);

        private void Control_MouseRightButtonUp(object sender, MouseButtonEventArgs e) => OnEditorMouseRightButtonUp(e);

        private void Control_KeyUp(object sender, KeyEventArgs e) => OnEditorKeyUp(e);

        /// <summary>
        /// Unpacks the event arguments into the previous and current positions for the hook.
        /// </summary>
        private void Control_MousePositionChanged(object sender, MousePositionChangedEventArgs e) => OnEditorMousePositionChanged(e.PreviousPosition, e.CurrentPosition);

        private void Control_CameraDistanceChanged(object sender, CameraDistanceChangedEventArgs e) => OnCameraDistanceChanged(e);
    }
}
