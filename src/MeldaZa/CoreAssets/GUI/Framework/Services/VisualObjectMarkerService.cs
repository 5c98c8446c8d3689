using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    /// <summary>
    /// This marker service highlights current visual object with a marker viewed on screen on the each editor view.
    /// </summary>
    public sealed class VisualObjectMarkerService : IVisualObjectMarkerService
    {
        /// <summary>
        /// The smallest marker radius, in screen units.
        /// </summary>
        private const double ConstMinViewRadius = 8;

        #region Fields

        private IDrawingResultsFactory drawingResultsFactory;

        private IModelEditorControl modelEditorControl;

        private bool isConfigured;

        private IMultilineDrawingResult multilineDrawingResult;

        private Point3D? currentCenterPoint;

        private double? currentRadius;

        private Point3D? lastPoint;

        private double? lastViewScale;

        private double? lastRadius;

        #endregion Fields


        #region Properties
        private Color markerColor;
        public Color MarkerColor
        {
            get => markerColor;
            set
            {
                if (markerColor != value)
                {
                    markerColor = value;
                    // It redraws immediately once configured; before Configure the colour is
                    // only stored.
                    if (isConfigured)
                    {
                        MyRedraw();
                    }
                }
            }
        }
        #endregion Properties


        public VisualObjectMarkerService()
        {
            markerColor = Colors.Navy;
            Enabled = true;
        }


        public bool Enabled { get; set; }

        public void Configure(IModelEditorControl newModelEditorControl, IDrawingResultsFactory newDrawingResultsFactory)
        {
            ValidationHelper.IsNotNull(newModelEditorControl, nameof(newModelEditorControl), Component.GUIFramework, "{6966985B-9FF6-433C-9557-9A4F03BED775}");
            ValidationHelper.IsNotNull(newDrawingResultsFactory, nameof(newDrawingResultsFactory), Component.GUIFramework, "{9C6AC0FE-B6BD-4271-847B-DAC3535B9A2B}");

            modelEditorControl = newModelEditorControl;
            drawingResultsFactory = newDrawingResultsFactory;
            isConfigured = true;

            modelEditorControl.CameraChanged += ModelEditorControl_CameraChanged;
        }

        /// <summary>
        /// Creates a marker for visual object. After calling this method
        /// we cannot use this service to update position of visual object, 
        /// call <see cref="Mark(Point3D?, double?)"/> and do not forget call
        /// <see cref="Clear()"/> method before.
        /// </summary>
        /// <param name="point3D">Center point.</param>
        /// <param name="radius">Radius of according sphere. Please define this parameter, 
        /// in other case we have to use some fixed value in viewport coordinates</param>
        public void Mark(Point3D? point3D, double? radius)
        {
            // While disabled the call is ignored completely, including the stored state, so the
            // previous mark remains recorded.
            if (!Enabled)
            {
                return;
            }

            currentCenterPoint = point3D;
            currentRadius = radius;

            if (!isConfigured)
            {
                return;
            }

            MyRedraw();
        }

        public void Mark(Point3D point3D)
        {
            if (!Enabled)
            {
                return;
            }

            Mark(point3D, null);
        }

        public void Clear()
        {
            currentCenterPoint = null;
            currentRadius = null;
            MyRedraw();
        }

        #region Private methods

        private void ModelEditorControl_CameraChanged(object sender, EventArgs e)
        {
            if (isConfigured)
            {
                //After each runtime change existing labels should be updated.
                MyRedraw();
            }
        }

        /// <summary>
        /// Centralized method to redraw single point marker according to current state.
        /// </summary>
        private void MyRedraw()
        {
            var tempPoint = currentCenterPoint;
            var tempRadius = currentRadius;

            // The marker is removed even when disabled, so Clear always hides it.
            if (!tempPoint.HasValue)
            {
                //Remove
                if (multilineDrawingResult != null)
                {
                    _ = modelEditorControl.RemoveFromView(multilineDrawingResult);
                }
                return;
            }

            if (!Enabled)
            {
                return;
            }

            //Create or update
            if (multilineDrawingResult == null)
            {
                multilineDrawingResult = drawingResultsFactory.CreateMultilineDrawingResult();
            }
            multilineDrawingResult.LineColor = MarkerColor;

            var result = multilineDrawingResult;
            var scale = modelEditorControl.CalculateViewScale();
            var centerPoint = tempPoint.Value;
            MyGenerateMarkerLines(result, centerPoint, scale, tempRadius);
        }

        /// <summary>
        /// Creates lines that form a mark in model editor interface.
        /// </summary>
        private void MyGenerateMarkerLines(IMultilineDrawingResult drawingResult, Point3D centerPoint, double viewScale, double? radius)
        {
            _ = modelEditorControl.AddToView(drawingResult);
            //Marker is the same size despite the distance between camera position and model.
            var unitToDivide = 1.0 / viewScale;

            if (radius == null)
            {
                // With no radius given, the marker is 8 screen units across at any zoom.
                radius = ConstMinViewRadius * unitToDivide;
            }
            else
            {
                // The model radius is converted to screen units and raised to at least 8, then
                // converted back. For example, a radius of 1 at scale 2 gives 2, which is raised
                // to 8, so 4 model units.
                var newRadius = viewScale * radius.Value;
                newRadius = Math.Max(newRadius, ConstMinViewRadius);
                radius = newRadius * unitToDivide;
            }

            // It is 1.3 times more than the original path geometry.
            var outerRadius = radius.Value * 1.3;

            // We need rectangular corners.
            var innerRadius = outerRadius * 0.5;

            // Positions are rebuilt only when the point, scale or radius has changed. A colour
            // change alone just sets LineColor above.
            if (lastPoint == centerPoint && lastViewScale == viewScale && lastRadius == radius)
            {
                return;
            }

            lastPoint = centerPoint;
            lastViewScale = viewScale;
            lastRadius = radius;

            // Each corner is a pair of segments of length innerRadius that run along two sides
            // from the corner. This draws four corner brackets around the center.
            var collection = new List<Point3D>();
            var z = 0.1;
            _ = collection.Add(centerPoint.X - outerRadius, centerPoint.Y - outerRadius, z);
            _ = collection.Add(centerPoint.X - outerRadius, centerPoint.Y - outerRadius + innerRadius, z);
            _ = collection.Add(centerPoint.X - outerRadius, centerPoint.Y - outerRadius, z);
            _ = collection.Add(centerPoint.X - outerRadius + innerRadius, centerPoint.Y - outerRadius, z);

            _ = collection.Add(centerPoint.X + outerRadius, centerPoint.Y + outerRadius, z);
            _ = collection.Add(centerPoint.X + outerRadius, centerPoint.Y + outerRadius - innerRadius, z);
            _ = collection.Add(centerPoint.X + outerRadius, centerPoint.Y + outerRadius, z);
            _ = collection.Add(centerPoint.X + outerRadius - innerRadius, centerPoint.Y + outerRadius, z);

            _ = collection.Add(centerPoint.X - outerRadius, centerPoint.Y + outerRadius, z);
            _ = collection.Add(centerPoint.X - outerRadius + innerRadius, centerPoint.Y + outerRadius, z);
            _ = collection.Add(centerPoint.X - outerRadius, centerPoint.Y + outerRadius, z);
            _ = collection.Add(centerPoint.X - outerRadius, centerPoint.Y + outerRadius - innerRadius, z);

            _ = collection.Add(centerPoint.X + outerRadius, centerPoint.Y - outerRadius, z);
            _ = collection.Add(centerPoint.X + outerRadius - innerRadius, centerPoint.Y - outerRadius, z);
            _ = collection.Add(centerPoint.X + outerRadius, centerPoint.Y - outerRadius, z);
            _ = collection.Add(centerPoint.X + outerRadius, centerPoint.Y - outerRadius + innerRadius, z);

            drawingResult.Positions = collection;
        }
        #endregion

    }
}
