using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// How typed coordinates are read: absolute, relative to the last input point, or as the
    /// width/height of a rectangle from the last input point.
    /// </summary>
    public enum DynamicInputMode
    {
        Regular,
        Relative,
        RelativeRectangle
    }

    /// <summary>
    /// How an input session ended.
    /// </summary>
    public enum DynamicInputResultState
    {
        None,
        Commited
    }

    /// <summary>
    /// One typed field (X or Y) of the dynamic input.
    /// </summary>
    public class DynamicInputValueConfig
    {
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// The unit symbol shown after the field.
        /// </summary>
        public string Unit { get; set; }

        public double? Value { get; set; }
    }

    /// <summary>
    /// The state of the dynamic input.
    /// </summary>
    public class DynamicInputConfig
    {
        public bool Enabled { get; set; }

        public bool Active { get; set; }

        public bool EnabledAndActive => Enabled && Active;

        /// <summary>
        /// Only shows the cursor coordinates; nothing can be typed.
        /// </summary>
        public bool EnableDisplayOnly { get; set; }

        public DynamicInputMode Mode { get; set; } = DynamicInputMode.Regular;

        public DynamicInputValueConfig XValue { get; } = new DynamicInputValueConfig();

        public DynamicInputValueConfig YValue { get; } = new DynamicInputValueConfig();

        /// <summary>
        /// The base of relative input.
        /// </summary>
        public Point3D LastInputPoint { get; set; }
    }

    /// <summary>
    /// The fields typed next to the cursor: keeps the prompt, the typed values and where the box is
    /// drawn, and turns typed values into points (absolute or relative to the last input point).
    /// </summary>
    public class DynamicInputProvider
    {
        public DynamicInputConfig Config { get; } = new DynamicInputConfig();

        /// <summary>
        /// Where the input box is drawn (world point; null: at the cursor).
        /// </summary>
        public Point3D DrawLocation { get; set; }

        /// <summary>
        /// The input box follows the insertion point rather than the cursor.
        /// </summary>
        public bool ShouldFollowInsertionPoint { get; set; }

        public string Prompt { get; private set; }

        /// <summary>
        /// True while the input box is open for typing.
        /// </summary>
        public bool IsOpen { get; private set; }

        public void SetPrompt(string prompt) => Prompt = prompt;

        /// <summary>
        /// Shows the point in the fields (relative to the last input point in the relative modes).
        /// </summary>
        public void SetInputValue(Point3D point)
        {
            if (point == null)
            {
                Config.XValue.Value = Config.YValue.Value = null;
                return;
            }

            var basePoint = Config.Mode != DynamicInputMode.Regular ? Config.LastInputPoint : null;
            Config.XValue.Value = point.X - (basePoint?.X ?? 0);
            Config.YValue.Value = point.Y - (basePoint?.Y ?? 0);
        }

        /// <summary>
        /// Follows the cursor (or insertion point): the fields show its coordinates and the box moves to it.
        /// </summary>
        public void HandleEditorMousePositionChanged(Point3D point)
        {
            if (!Config.Enabled || point == null)
            {
                return;
            }

            if (!IsOpen)
            {
                SetInputValue(point);
            }

            DrawLocation = point;
        }

        /// <summary>
        /// Opens the input box for typing.
        /// </summary>
        public void OpenInput()
        {
            if (Config.EnabledAndActive && !Config.EnableDisplayOnly)
            {
                IsOpen = true;
            }
        }

        /// <summary>
        /// Opens the input with the point as the typed values and commits it at once (no typing box here).
        /// </summary>
        public DynamicInputResultState OpenInputDirectly(Point3D initialValue)
        {
            Config.XValue.Value = initialValue?.X;
            Config.YValue.Value = initialValue?.Y;
            IsOpen = true;
            return Commit();
        }

        /// <summary>
        /// Closes the input and takes the typed point (relative to the last input point in the relative
        /// modes) as the new last input point.
        /// </summary>
        private DynamicInputResultState Commit()
        {
            if (!IsOpen)
            {
                return DynamicInputResultState.None;
            }

            IsOpen = false;
            var basePoint = Config.Mode != DynamicInputMode.Regular ? Config.LastInputPoint ?? new Point3D() : new Point3D();
            Config.LastInputPoint = new Point3D(basePoint.X + (Config.XValue.Value ?? 0), basePoint.Y + (Config.YValue.Value ?? 0), basePoint.Z);
            return DynamicInputResultState.Commited;
        }
    }
}
