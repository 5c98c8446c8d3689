/*
 * Draws a small axis cross at the world origin with lowercase x and y labels and keeps it the same
 * size on screen as the camera moves. Configure stores the editor control and drawing factory and
 * subscribes to camera changes. Show builds the three drawing results on first use, colors them,
 * adds them to the view and sizes them. Each later camera change only recomputes the geometry.
 * Hide makes the three results transparent rather than removing them, and a later Show restores
 * their color and calls AddToView again.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Windows.Media;

    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using MeldaZa.CoreAssets.Localizer;

    public sealed class CoordinateSystemOriginService : ICoordinateSystemOriginService
    {
        /// <summary>
        /// Used for the lines and both labels, and restored by every Show after a Hide.
        /// </summary>
        private static readonly Color CoordinateSystemOriginColor = Colors.Black;
        /// <summary>
        /// Used as the line thickness of the cross, not as a circle radius.
        /// </summary>
        private const double CoordinateSystemOriginRadius = 1.0;
        private const double CoordinateSystemOriginFontSize = 14.0;
        /// <summary>
        /// Target size on screen passed to the scaling helper; the resulting world length is the
        /// unit that every coordinate of the cross and labels is multiplied by.
        /// </summary>
        private const double CoordinateSystemOriginArrowLength = 25.0;
        /// <summary>
        /// Every point of the marker sits at this z rather than at z = 0.
        /// </summary>
        private const double ConstZOffset = 2e-3;
        private IDrawingResultsFactory drawingResultsFactory;
        private IModelEditorControl modelEditorControl;
        /// <summary>
        /// Show and the camera handler do nothing until Configure has set this.
        /// </summary>
        private bool isConfigured;
        private IMultilineDrawingResult multilineDrawingResult;
        private ITextDrawingResult horizontalTextDrawingResult;
        private ITextDrawingResult verticalTextDrawingResult;

        public void Configure(IModelEditorControl newModelEditorControl, IDrawingResultsFactory newDrawingResultsFactory)
        {
            ValidationHelper.IsNotNull(newModelEditorControl, nameof(newModelEditorControl), Component.GUIFramework, "{5811D9F1-13B0-456A-803C-006A40DD029F}");
            ValidationHelper.IsNotNull(newDrawingResultsFactory, nameof(newDrawingResultsFactory), Component.GUIFramework, "{E6803146-B28A-4F02-ACB6-48BB098E1549}");
            this.modelEditorControl = newModelEditorControl;
            this.drawingResultsFactory = newDrawingResultsFactory;
            this.isConfigured = true;
            // The handler runs only after both fields and the flag are set, so a camera change can
            // always reach the factory and control.
            this.modelEditorControl.CameraChanged += this.ModelEditorControl_CameraChanged;
        }

        public void Show()
        {
            // Calling Show before Configure is silently ignored.
            if (!this.isConfigured)
            {
                return;
            }

            this.MyRedrawCoordinateSystemOrigin(canAddToView: true);
        }

        public void Hide()
        {
            // All three results are created together, so checking the multiline alone covers the
            // labels; before the first Show this does nothing.
            if (null != this.multilineDrawingResult)
            {
                this.multilineDrawingResult.LineColor = Colors.Transparent;
                this.horizontalTextDrawingResult.TextColor = Colors.Transparent;
                this.verticalTextDrawingResult.TextColor = Colors.Transparent;
            }
        }

        private void ModelEditorControl_CameraChanged(object sender, System.EventArgs e)
        {
            if (this.isConfigured)
            {
                // Passing false updates only positions and sizes, so a camera move never adds the
                // marker to the view, even after Hide.
                this.MyRedrawCoordinateSystemOrigin(canAddToView: false);
            }
        }

        /// <summary>
        /// Lazily creates the drawing results, optionally recolors and adds them to the view, then
        /// always recomputes their geometry.
        /// </summary>
        private void MyRedrawCoordinateSystemOrigin(bool canAddToView)
        {
            // Creating the marker for the CoordinateSystemOrigin on first use
            if (null == this.multilineDrawingResult)
            {
                this.multilineDrawingResult = this.drawingResultsFactory.CreateMultilineDrawingResult();
                this.multilineDrawingResult.LineColor = CoordinateSystemOriginColor;
                this.horizontalTextDrawingResult = this.drawingResultsFactory.CreateTextDrawingResult();
                this.horizontalTextDrawingResult.TextColor = CoordinateSystemOriginColor;
                this.verticalTextDrawingResult = this.drawingResultsFactory.CreateTextDrawingResult();
                this.verticalTextDrawingResult.TextColor = CoordinateSystemOriginColor;
                this.horizontalTextDrawingResult.Text = Strings.StringXLowercase;
                this.verticalTextDrawingResult.Text = Strings.StringYLowercase;
            }

            // Only Show takes this branch; it also undoes the transparent colors set by Hide.
            if (canAddToView)
            {
                this.multilineDrawingResult.LineColor = CoordinateSystemOriginColor;
                this.horizontalTextDrawingResult.TextColor = CoordinateSystemOriginColor;
                this.verticalTextDrawingResult.TextColor = CoordinateSystemOriginColor;
                this.modelEditorControl.AddToView(this.multilineDrawingResult);
                this.modelEditorControl.AddToView(this.horizontalTextDrawingResult);
                this.modelEditorControl.AddToView(this.verticalTextDrawingResult);
            }

            this.MyGenerateMultiline();
        }

        /// <summary>
        /// Asks the helper how long 25 screen units are in world units at the origin and lays out
        /// the cross from that length.
        /// </summary>
        private void MyGenerateMultiline()
        {
            // Updating the marker to fit the new camera zoom.
            var pixelWidthInWorldUnit = VisualToScreenHelper.ScaleRadiusToRemainFixedSizeOnscreen(
                this.modelEditorControl,
                this.multilineDrawingResult,
                new Point3D(0.0, 0.0, ConstZOffset),
                CoordinateSystemOriginArrowLength);

            // With no scale available the previous positions and sizes stay in place.
            if (!pixelWidthInWorldUnit.HasValue)
            {
                return;
            }

            double scaleFactor = pixelWidthInWorldUnit.Value;
            // Two segments: a horizontal one from -0.4 to 0.6 on x and a vertical one from -0.4 to
            // 0.6 on y. With a scale factor of 10, x runs from -4 to 6 and y from -4 to 6.
            this.multilineDrawingResult.Positions = new Point3D[]
            {
                new Point3D(-0.4 * scaleFactor, 0.0, ConstZOffset),
                new Point3D(0.6 * scaleFactor, 0.0, ConstZOffset),
                new Point3D(0.0, -0.4 * scaleFactor, ConstZOffset),
                new Point3D(0.0, 0.6 * scaleFactor, ConstZOffset),
            };
            // With a scale factor of 10 the x label sits at (7, 3), just past the end of the
            // horizontal segment, and the y label at (-1, 12), above the vertical segment.
            this.horizontalTextDrawingResult.Position = new Point3D(0.7 * scaleFactor, 0.3 * scaleFactor, ConstZOffset);
            this.verticalTextDrawingResult.Position = new Point3D(-0.1 * scaleFactor, 1.2 * scaleFactor, ConstZOffset);

            if (!double.IsNaN(scaleFactor))
            {
                this.multilineDrawingResult.LineThickness = CoordinateSystemOriginRadius;
                // Runs the same helper with 14 as the target, so the label font keeps a fixed size
                // on screen.
                this.horizontalTextDrawingResult.FontSize = VisualToScreenHelper.ScaleRadiusToRemainFixedSizeOnscreen(
                this.modelEditorControl,
                this.horizontalTextDrawingResult,
                new Point3D(0.0, 0.0, ConstZOffset),
                CoordinateSystemOriginFontSize).Value;

                this.verticalTextDrawingResult.FontSize = VisualToScreenHelper.ScaleRadiusToRemainFixedSizeOnscreen(
                   this.modelEditorControl,
                   this.verticalTextDrawingResult,
                   new Point3D(0.0, 0.0, ConstZOffset),
                   CoordinateSystemOriginFontSize).Value;
            }
        }
    }
}
