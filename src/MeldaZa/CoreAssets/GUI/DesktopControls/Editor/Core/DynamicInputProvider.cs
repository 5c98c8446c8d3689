using System;
using System.Globalization;
using System.Windows.Input;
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
    /// Typing a number starts the input in the X field (Y when X is disabled), Tab moves to the other
    /// field if it is enabled, Enter commits the point and Escape drops it; the editor's tool hears
    /// of each step through the events.
    /// </summary>
    public class DynamicInputProvider
    {
        private string text = string.Empty;

        /// <summary>
        /// A typed value is checked; the handler sets ErrorMessage when it is not valid.
        /// </summary>
        public event EventHandler<DynamicInputValueValidationEventArgs> ValueValidation;

        /// <summary>
        /// The typed point changed (it is not taken yet).
        /// </summary>
        public event EventHandler<DynamicInputCoordinateEventArgs> CoordinateChanged;

        /// <summary>
        /// Where the followed point snaps to (the fields show the snapped one); the handler sets SnappedPoint.
        /// </summary>
        public event EventHandler<DynamicInputCoordinateSnapEventArgs> SnapRequested;

        /// <summary>
        /// The typed point is taken.
        /// </summary>
        public event EventHandler<DynamicInputCoordinateEventArgs> CoordinateCommited;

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

        /// <summary>
        /// The field being typed in.
        /// </summary>
        public DynamicInputCoordinateType ActiveCoordinate { get; private set; }

        /// <summary>
        /// Why the typed value is refused (null: it is valid).
        /// </summary>
        public string ErrorMessage { get; private set; }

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
        /// Follows the cursor (or insertion point): the fields show its coordinates, snapped as the
        /// tool asks, and the box moves to it.
        /// </summary>
        public void HandleEditorMousePositionChanged(Point3D point)
        {
            if (!Config.Enabled || point == null)
            {
                return;
            }

            if (!IsOpen)
            {
                var snap = new DynamicInputCoordinateSnapEventArgs(point);
                SnapRequested?.Invoke(this, snap);
                SetInputValue(snap.SnappedPoint ?? point);
            }

            DrawLocation = point;
        }

        /// <summary>
        /// Opens the input box for typing, in the X field (the Y field when X is disabled).
        /// </summary>
        public void OpenInput()
        {
            if (Config.EnabledAndActive && !Config.EnableDisplayOnly)
            {
                IsOpen = true;
                ActiveCoordinate = Config.XValue.Enabled ? DynamicInputCoordinateType.CoordinateX : DynamicInputCoordinateType.CoordinateY;
                text = string.Empty;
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
            return Commit(GetTypedPoint());
        }

        /// <summary>
        /// A key pressed in the editor: digits, sign and decimal point type into the active field
        /// (a first digit opens the input), Back erases, Tab moves to the other field, Enter takes
        /// the point and Escape drops the input. True when the key was used.
        /// </summary>
        public bool HandleKey(Key key)
        {
            if (!Config.Enabled || Config.EnableDisplayOnly)
            {
                return false;
            }

            var typed = GetTypedCharacter(key);
            if (typed != null && !IsOpen)
            {
                Config.Active = true;
                OpenInput();
            }

            if (!IsOpen)
            {
                return false;
            }

            switch (key)
            {
                case Key.Back:
                    Type(text.Length > 0 ? text.Substring(0, text.Length - 1) : text);
                    return true;
                case Key.Tab:
                    var other = ActiveCoordinate == DynamicInputCoordinateType.CoordinateX ? DynamicInputCoordinateType.CoordinateY : DynamicInputCoordinateType.CoordinateX;
                    if (GetField(other).Enabled)
                    {
                        ActiveCoordinate = other;
                        text = string.Empty;
                    }

                    return true;
                case Key.Enter:
                    CommitTypedPoint();
                    return true;
                case Key.Escape:
                    IsOpen = false;
                    Config.Active = false;
                    ErrorMessage = null;
                    return true;
                default:
                    if (typed == null)
                    {
                        return false;
                    }

                    Type(text + typed);
                    return true;
            }
        }

        private static string GetTypedCharacter(Key key)
        {
            if (key >= Key.D0 && key <= Key.D9)
            {
                return (key - Key.D0).ToString(CultureInfo.InvariantCulture);
            }

            if (key >= Key.NumPad0 && key <= Key.NumPad9)
            {
                return (key - Key.NumPad0).ToString(CultureInfo.InvariantCulture);
            }

            switch (key)
            {
                case Key.OemMinus:
                case Key.Subtract:
                    return "-";
                case Key.OemPeriod:
                case Key.OemComma:
                case Key.Decimal:
                    return ".";
                default:
                    return null;
            }
        }

        /// <summary>
        /// The active field now holds the text: the tool checks the value, and a valid one moves the
        /// typed point.
        /// </summary>
        private void Type(string newText)
        {
            text = newText;
            GetField(ActiveCoordinate).Value = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : null;
            ErrorMessage = Validate(ActiveCoordinate);
            if (ErrorMessage == null)
            {
                CoordinateChanged?.Invoke(this, new DynamicInputCoordinateEventArgs(GetTypedPoint()));
            }
        }

        /// <summary>
        /// The tool checks the field with the values now typed; null when it is valid.
        /// </summary>
        private string Validate(DynamicInputCoordinateType coordinate)
        {
            if (!GetField(coordinate).Enabled)
            {
                return null;
            }

            // The validation gets the typed values as they are (offsets in the relative modes).
            var typed = new Point3D(Config.XValue.Value ?? 0, Config.YValue.Value ?? 0);
            var validation = new DynamicInputValueValidationEventArgs(coordinate, Config.XValue.Value, Config.YValue.Value, typed);
            ValueValidation?.Invoke(this, validation);
            return validation.ErrorMessage;
        }

        private DynamicInputValueConfig GetField(DynamicInputCoordinateType coordinate) =>
            coordinate == DynamicInputCoordinateType.CoordinateX ? Config.XValue : Config.YValue;

        /// <summary>
        /// Takes the typed point as it is, unless a value is refused: each field is checked again with
        /// the values now typed, as a field typed earlier or never typed was checked with others.
        /// </summary>
        private void CommitTypedPoint()
        {
            ErrorMessage = Validate(DynamicInputCoordinateType.CoordinateX) ?? Validate(DynamicInputCoordinateType.CoordinateY);
            if (ErrorMessage != null)
            {
                return;
            }

            var point = GetTypedPoint();
            Commit(point);
            Config.Active = false;
            CoordinateCommited?.Invoke(this, new DynamicInputCoordinateEventArgs(point));
        }

        /// <summary>
        /// The point the fields give (relative to the last input point in the relative modes).
        /// </summary>
        private Point3D GetTypedPoint()
        {
            var basePoint = Config.Mode != DynamicInputMode.Regular ? Config.LastInputPoint ?? new Point3D() : new Point3D();
            return new Point3D(basePoint.X + (Config.XValue.Value ?? 0), basePoint.Y + (Config.YValue.Value ?? 0), basePoint.Z);
        }

        /// <summary>
        /// Closes the input and takes the point as the new last input point.
        /// </summary>
        private DynamicInputResultState Commit(Point3D point)
        {
            if (!IsOpen)
            {
                return DynamicInputResultState.None;
            }

            IsOpen = false;
            Config.LastInputPoint = point;
            return DynamicInputResultState.Commited;
        }
    }
}
