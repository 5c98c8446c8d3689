using System;
using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor
{
    /// <summary>
    /// The model editor viewport as the editing tools see it: its input events, its view and what it draws.
    /// </summary>
    public interface IModelEditorControl
    {
        event EventHandler<MouseButtonEventArgs> EditorMouseLeftButtonDown;

        event EventHandler<MouseButtonEventArgs> EditorMouseLeftButtonUp;

        event EventHandler<MouseButtonEventArgs> EditorMouseRightButtonDown;

        event EventHandler<KeyEventArgs> EditorKeyUp;

        event EventHandler<MousePositionChangedEventArgs> EditorMousePositionChanged;

        event EventHandler<CameraDistanceChangedEventArgs> CameraDistanceChanged;

        event EventHandler CameraChanged;
    }
}
