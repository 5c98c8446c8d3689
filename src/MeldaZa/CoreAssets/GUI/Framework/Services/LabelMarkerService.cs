/*
 * Shows a single billboard text label in the model editor, either at a given 3D point or just past
 * the end of a 2D segment, and keeps it placed as the camera changes. Configure must run first: it
 * stores the editor and factory, subscribes to CameraChanged and creates the label. Before that,
 * the point overload of Mark only records its position and text, while the segment overload does
 * nothing. Each Mark stores the state and redraws, the camera handler refreshes the cached view
 * scale, recomputes a segment-based position and redraws, and Clear forgets the position and
 * removes the label.
 */
using System;
using System.Windows;
using System.Windows.Media;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Geometry.Helpers;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using PointsConverter = MeldaZa.CoreAssets.Geometry.Helpers.PointsConverter;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    /// <summary>
    /// This service can show a marker for visual object with specific message text.
    /// </summary>
    public sealed class LabelMarkerService : ILabelMarkerService
    {
        #region Constants

        /// <summary>
        /// Tolerance on the segment's X and Y deltas when choosing the label's alignment.
        /// </summary>
        private const double Epsilon = 1E-4;

        /// <summary>
        /// Distance from the segment end to the label before it is divided by the view scale.
        /// </summary>
        private const double ConstMarkerPositionOffset = 10;

        #endregion Constants

        #region Fields

        private IDrawingResultsFactory drawingResultsFactory;

        private IModelEditorControl modelEditorControl;

        private bool isConfigured;

        /// <summary>
        /// One label object, created in Configure and reused by every Mark and redraw.
        /// </summary>
        private IBillboardTextDrawingResult distanceAndAngleLabel;

        /// <summary>
        /// Where the label is placed; null means MyRedrawLabel draws nothing.
        /// </summary>
        private Point3D? currentPosition;

        /// <summary>
        /// Set only by the segment overload; the point overload clears both endpoints so camera
        /// changes leave a point label where it is.
        /// </summary>
        private Point? currentStartPoint;

        private Point? currentEndPoint;

        private Color foregroundColor;

        private string currentText;

        /// <summary>
        /// Filled lazily by MyGetCurrentViewScale and refreshed on every camera change.
        /// </summary>
        private double? lastViewScale;

        #endregion Fields


        #region Properties

        public Color ForegroundColor
        {
            get => foregroundColor;
            set
            {
                if (foregroundColor != value)
                {
                    foregroundColor = value;
                    // Before Configure the colour is only stored; MyCreateDrawingResult applies it
                    // when the label is created.
                    if (distanceAndAngleLabel != null)
                    {
                        distanceAndAngleLabel.Foreground = new SolidColorBrush(value);
                    }
                }
            }
        }
        #endregion Properties


        #region ILabelMarkerService implementation

        public void Configure(IModelEditorControl newModelEditorControl, IDrawingResultsFactory newDrawingResultsFactory)
        {
            ValidationHelper.IsNotNull(newModelEditorControl, nameof(newModelEditorControl), Component.GUIFramework, "{1AD606BC-54BB-4B59-856F-8D7C4A29BF53}");
            ValidationHelper.IsNotNull(newDrawingResultsFactory, nameof(newDrawingResultsFactory), Component.GUIFramework, "{5D488216-DA4B-4D71-86A8-B8EEC9D097F6}");

            modelEditorControl = newModelEditorControl;
            drawingResultsFactory = newDrawingResultsFactory;
            isConfigured = true;

            modelEditorControl.CameraChanged += ModelEditorControl_CameraChanged;

            // The label is created only if it does not exist yet, and nothing is drawn until a
            // Mark or a camera change.
            MyCreateDrawingResult();
        }

        public void Mark(Point3D position, string text)
        {
            currentStartPoint = null;
            currentEndPoint = null;
            currentPosition = position;
            currentText = text;

            // The position and text are kept even when unconfigured, so a camera change after
            // Configure can still draw them.
            if (!isConfigured)
            {
                return;
            }

            try
            {
                distanceAndAngleLabel.BeginUpdate();
                distanceAndAngleLabel.HorizontalAlignment = HorizontalAlignment.Center;
                distanceAndAngleLabel.VerticalAlignment = VerticalAlignment.Center;

                MyRedrawLabel();
            }
            finally
            {
                // The finally block ensures EndUpdate runs even if the redraw throws.
                distanceAndAngleLabel.EndUpdate();
            }
        }

        /// <summary>
        /// Creates a label with distance and angle data near the end of a line.
        /// </summary>
        public void Mark(Point startPoint, Point endPoint, string text)
        {
            // Unlike the point overload, this returns before storing anything.
            if (!isConfigured)
            {
                return;
            }

            currentStartPoint = startPoint;
            currentEndPoint = endPoint;
            MyUpdateCurrentPosition();
            currentText = text;

            try
            {
                distanceAndAngleLabel.BeginUpdate();
                var delta = endPoint - startPoint;
                // Each delta falls into exactly one branch: (5, 5) gives Left/Bottom, (5, -3)
                // Left/Top, (0, 5) Right/Bottom and (-2, -2) Right/Top; a component no greater
                // than Epsilon, such as 0.00005, counts as not positive.
                if (delta.X >= Epsilon && delta.Y >= Epsilon)
                {
                    distanceAndAngleLabel.HorizontalAlignment = HorizontalAlignment.Left;
                    distanceAndAngleLabel.VerticalAlignment = VerticalAlignment.Bottom;
                }
                else if (delta.X > Epsilon && delta.Y < Epsilon)
                {
                    distanceAndAngleLabel.HorizontalAlignment = HorizontalAlignment.Left;
                    distanceAndAngleLabel.VerticalAlignment = VerticalAlignment.Top;
                }
                else if (delta.X <= Epsilon && delta.Y >= Epsilon)
                {
                    distanceAndAngleLabel.HorizontalAlignment = HorizontalAlignment.Right;
                    distanceAndAngleLabel.VerticalAlignment = VerticalAlignment.Bottom;
                }
                else if (delta.X <= Epsilon && delta.Y < Epsilon)
                {
                    distanceAndAngleLabel.HorizontalAlignment = HorizontalAlignment.Right;
                    distanceAndAngleLabel.VerticalAlignment = VerticalAlignment.Top;
                }

                MyRedrawLabel();
            }
            finally
            {
                distanceAndAngleLabel.EndUpdate();
            }
        }

        public void Mark(Point3D startPoint, Point3D endPoint, string text)
        {
            // Both points are converted to 2D and passed on, so the same configured check and
            // alignment rules apply.
            Mark(PointsConverter.ToPoint2D(startPoint), PointsConverter.ToPoint2D(endPoint), text);
        }


        public void Clear()
        {
            // The text and endpoints are kept; the label reappears only after another Mark sets a
            // position.
            currentPosition = null;
            if (distanceAndAngleLabel != null)
            {
                _ = modelEditorControl.RemoveFromView(distanceAndAngleLabel);
            }
        }
        #endregion


        #region Private methods

        private void MyCreateDrawingResult()
        {
            if (distanceAndAngleLabel == null)
            {
                distanceAndAngleLabel = drawingResultsFactory.CreateBillboardTextDrawingResult();
                distanceAndAngleLabel.Foreground = new SolidColorBrush(ForegroundColor);
                distanceAndAngleLabel.Background = new SolidColorBrush(Colors.White);
                distanceAndAngleLabel.BorderBrush = new SolidColorBrush(Colors.Black);
                distanceAndAngleLabel.Padding = new Thickness(7.5, 1.0, 7.5, 1.0);
                distanceAndAngleLabel.FontSize = 12;
                // Make it closer to the position point to properly displaying at all scale levels
                distanceAndAngleLabel.Margin = new Thickness(0);
            }
        }

        private void MyUpdateCurrentPosition()
        {
            if (currentStartPoint.HasValue && currentEndPoint.HasValue)
            {
                var viewScale = MyGetCurrentViewScale();
                // The fixed offset is divided by the view scale: with a scale of 2 it becomes 5
                // model units, so it shrinks in model units as the scale grows.
                var offset = ConstMarkerPositionOffset / viewScale;

                var angle = GeometryHelper.AngleBetweenDegrees(currentStartPoint.Value.X, currentStartPoint.Value.Y, currentEndPoint.Value.X, currentEndPoint.Value.Y);
                // The label point is placed at the offset distance from the end point, along the
                // start-to-end angle in degrees.
                var endPosition = GeometryHelper.ConstructPointAtAngle(currentEndPoint.Value, angle, offset);

                currentPosition = PointsConverter.ToPoint3D(endPosition);
            }
        }


        private void ModelEditorControl_CameraChanged(object sender, EventArgs e)
        {
            if (isConfigured)
            {
                // The scale is refreshed before the position is recomputed, so the offset uses the
                // new camera.
                lastViewScale = modelEditorControl.CalculateViewScale();

                // The position is recomputed only while a label is placed, so after Clear a camera
                // change does not bring it back.
                if (currentPosition != null)
                {
                    MyUpdateCurrentPosition();
                }

                MyRedrawLabel();
            }
        }

        private void MyRedrawLabel()
        {
            if (currentPosition == null)
            {
                return;
            }

            MyGenerateLabel(distanceAndAngleLabel, currentPosition.Value);
        }

        private void MyGenerateLabel(IBillboardTextDrawingResult drawingResult, Point3D startPosition)
        {
            // The label is added to the view on every redraw, not just once.
            _ = modelEditorControl.AddToView(drawingResult);

            var scale = MyGetCurrentViewScale();
            // The position is a value copy, so changing Z does not alter currentPosition; with a
            // scale of 4, Z becomes about 0.95.
            startPosition.Z = 0.44999999999999996 + 2.0 / scale;
            drawingResult.Position = startPosition;
            drawingResult.Text = currentText;
        }

        private double MyGetCurrentViewScale()
        {
            if (!lastViewScale.HasValue)
            {
                // The scale is computed only on first use; after that the cached value is returned
                // until the next camera change.
                lastViewScale = modelEditorControl.CalculateViewScale();
            }
            return lastViewScale.Value;
        }

        #endregion
    }
}
