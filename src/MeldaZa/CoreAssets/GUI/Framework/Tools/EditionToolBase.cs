using System.Windows.Input;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    /// <summary>
    /// Base of the editing tools: while active, the tool receives the mouse, key and camera events
    /// of the model editor and the points given by precise input.
    /// </summary>
    public abstract class EditionToolBase : NotifyPropertyChangedObjectBase
    {
        protected EditionToolBase(IToolContext toolContext)
        {
            ToolContext = toolContext;
        }

        public IToolContext ToolContext { get; }

        public bool IsActive { get; private set; }

        protected IModelEditorControl ModelEditorControl => ToolContext.ModelEditorControl;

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
                control.EditorMouseLeftButtonDown += Control_MouseLeftButtonDown;
                control.EditorMouseLeftButtonUp += Control_MouseLeftButtonUp;
                control.EditorMouseRightButtonDown += Control_MouseRightButtonDown;
                control.EditorKeyUp += Control_KeyUp;
                control.EditorMousePositionChanged += Control_MousePositionChanged;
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
            var control = ModelEditorControl;
            if (control != null)
            {
                control.EditorMouseLeftButtonDown -= Control_MouseLeftButtonDown;
                control.EditorMouseLeftButtonUp -= Control_MouseLeftButtonUp;
                control.EditorMouseRightButtonDown -= Control_MouseRightButtonDown;
                control.EditorKeyUp -= Control_KeyUp;
                control.EditorMousePositionChanged -= Control_MousePositionChanged;
                control.CameraDistanceChanged -= Control_CameraDistanceChanged;
            }
        }

        /// <summary>
        /// Drops the operation in progress; the tool stays active.
        /// </summary>
        public virtual void Cancel()
        {
        }

        /// <summary>
        /// A point given by a click or by precise input.
        /// </summary>
        public virtual void HandleInputPoint(Point3D point3D, bool isPreciseInput)
        {
        }

        protected virtual void OnEditorMouseLeftButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
        }

        protected virtual void OnEditorMouseLeftButtonUp(MouseButtonEventArgs mouseButtonEventArgs)
        {
        }

        protected virtual void OnEditorMouseRightButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
        }

        protected virtual void OnEditorKeyUp(KeyEventArgs eventArgs)
        {
        }

        protected virtual void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition)
        {
        }

        protected virtual void OnCameraDistanceChanged(CameraDistanceChangedEventArgs cameraDistanceChangedEventArgs)
        {
        }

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

        protected virtual SnappingModes GetSnappingModeForPreciseInput() => ToolContext.ProjectContext.SnappingModes;

        private void Control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => OnEditorMouseLeftButtonDown(e);

        private void Control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) => OnEditorMouseLeftButtonUp(e);

        private void Control_MouseRightButtonDown(object sender, MouseButtonEventArgs e) => OnEditorMouseRightButtonDown(e);

        private void Control_KeyUp(object sender, KeyEventArgs e) => OnEditorKeyUp(e);

        private void Control_MousePositionChanged(object sender, MousePositionChangedEventArgs e) => OnEditorMousePositionChanged(e.PreviousPosition, e.CurrentPosition);

        private void Control_CameraDistanceChanged(object sender, CameraDistanceChangedEventArgs e) => OnCameraDistanceChanged(e);
    }
}
