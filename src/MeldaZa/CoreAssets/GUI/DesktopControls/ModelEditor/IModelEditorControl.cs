using System;
using System.Collections.Generic;
using System.Windows.Input;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.Framework;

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

        event EventHandler<MouseButtonEventArgs> EditorMouseRightButtonUp;

        event EventHandler<KeyEventArgs> EditorKeyUp;

        event EventHandler<MousePositionChangedEventArgs> EditorMousePositionChanged;

        event EventHandler<CameraDistanceChangedEventArgs> CameraDistanceChanged;

        event EventHandler CameraChanged;

        BoundingBoxData EditorWorkspaceBoundingBoxData { get; }

        BoundingBoxData EditorWorkspaceSize { get; }

        ITransparencySorter TransparencySorter { get; }

        /// <summary>
        /// Adds the drawing to the view; returns whether it was added.
        /// </summary>
        bool AddToView(IDrawingResult drawingResult);

        /// <summary>
        /// Removes the drawing from the view; returns whether it was there.
        /// </summary>
        bool RemoveFromView(IDrawingResult drawingResult);

        void RemoveFromView(IEnumerable<IDrawingResult> drawingResults);

        void SetCursor(Cursor cursor, bool force = true);

        /// <summary>
        /// Model units per screen pixel.
        /// </summary>
        double CalculateViewScale();

        bool IsCameraInDefault2DPosition();

        /// <summary>
        /// The model point under the mouse, or null when the mouse is not over the model plane.
        /// </summary>
        MeldaZa.CoreAssets.Infrastructure.Data.Point3D? GetModelPosition(MouseEventArgs mouseEventArgs);
    }
}
