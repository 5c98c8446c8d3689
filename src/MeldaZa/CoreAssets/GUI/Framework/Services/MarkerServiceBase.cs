/*
 * Base class for services that place one drawing result per point in the model editor. Each result
 * is stored with its position, and all of them are re-laid-out on every camera change. After
 * Configure, AddMarker creates a result, adds it to the view and records it. UpdateMarker and
 * RemoveMarker find entries by exact position equality. Subclasses decide how a result is created,
 * placed or scaled, and recolored.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Windows.Media;

    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;

    public abstract class MarkerServiceBase<T> where T : IDrawingResult
    {
        private IDrawingResultsFactory drawingResultsFactory;
        private bool isConfigured;

        /// <summary>
        /// Stores the marker color of that object.
        /// </summary>
        private Color markerColor;

        private double? lastViewScale;
        /// <summary>
        /// Positions are not unique: the same point can be added twice, and lookups act on the
        /// first match in insertion order.
        /// </summary>
        private System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<Point3D, T>> currentMarkers = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Point3D, T>>();

        protected MarkerServiceBase()
        {
            this.markerColor = Colors.Navy;
        }

        protected IModelEditorControl ModelEditorControl { get; private set; }

        protected IDrawingResultsFactory DrawingResultsFactory { get { return this.drawingResultsFactory; } }

        public Color MarkerColor
        {
            get
            {
                return this.markerColor;
            }

            set
            {
                // Existing markers are recolored only when the value actually changes.
                if (this.markerColor != value)
                {
                    this.markerColor = value;
                    this.MyUpdateExistingMarkersColors();
                }
            }
        }

        public void Configure(IModelEditorControl newModelEditorControl, IDrawingResultsFactory newDrawingResultsFactory)
        {
            ValidationHelper.IsNotNull(newModelEditorControl, nameof(newModelEditorControl), Component.GUIFramework, "{3D6C6060-1D3A-497E-BC28-A6529B6D8706}");
            ValidationHelper.IsNotNull(newDrawingResultsFactory, nameof(newDrawingResultsFactory), Component.GUIFramework, "{6DF50CF7-9B9C-44BE-8FC4-EFE4271249D1}");

            this.ModelEditorControl = newModelEditorControl;
            this.drawingResultsFactory = newDrawingResultsFactory;
            this.isConfigured = true;
            this.ModelEditorControl.CameraChanged += this.ModelEditorControl_CameraChanged;
        }

        /// <summary>
        /// Before Configure this does nothing. The result is added to the view before CreateMarker
        /// positions it and is then recorded under the given position.
        /// </summary>
        public void AddMarker(Point3D position)
        {
            if (!this.isConfigured)
            {
                return;
            }

            var mark = this.CreateDrawingResult();
            this.ModelEditorControl.AddToView(mark);

            this.CreateMarker(mark, position);

            this.currentMarkers.Add(
                new System.Collections.Generic.KeyValuePair<Point3D, T>(position, mark));
        }

        public void UpdateMarker(Point3D newPosition, Point3D oldPosition)
        {
            if (!this.isConfigured)
            {
                return;
            }

            // oldPosition must equal a stored position exactly. The same drawing result is moved
            // and re-recorded at the end of the list under newPosition.
            var oldMarker = currentMarkers.FirstOrDefault(item => item.Key == oldPosition);
            this.currentMarkers.Remove(oldMarker);

            this.CreateMarker(oldMarker.Value, newPosition);

            this.currentMarkers.Add(
                new System.Collections.Generic.KeyValuePair<Point3D, T>(newPosition, oldMarker.Value));
        }

        public void RemoveMarker(Point3D position)
        {
            if (!this.isConfigured)
            {
                return;
            }

            // If nothing matches, the default pair has no marker, so Remove finds nothing and the
            // view is left alone.
            var markerToRemove = this.currentMarkers.FirstOrDefault(item => item.Key == position);
            this.currentMarkers.Remove(markerToRemove);

            if (null != markerToRemove.Value)
            {
                this.ModelEditorControl.RemoveFromView(markerToRemove.Value);
            }
        }

        public void Clear()
        {
            var markers = this.currentMarkers.Select(item => item.Value).Cast<IDrawingResult>();
            // All stored markers are removed from the view in one call before the list is emptied.
            this.ModelEditorControl.RemoveFromView(markers);
            this.currentMarkers.Clear();
        }

        /// <summary>
        /// Rerunning CreateMarker at each stored position lets a subclass rescale its markers for
        /// the new camera.
        /// </summary>
        private void ModelEditorControl_CameraChanged(object sender, System.EventArgs e)
        {
            if (this.isConfigured)
            {
                this.MyRedrawMarkers();
            }
        }

        private double MyGetCurrentViewScale()
        {
            if (!this.lastViewScale.HasValue)
            {
                this.lastViewScale = this.ModelEditorControl.CalculateViewScale();
            }

            return this.lastViewScale.Value;
        }

        private void MyRedrawMarkers()
        {
            foreach (var item in this.currentMarkers)
            {
                this.CreateMarker(item.Value, item.Key);
            }
        }

        private void MyUpdateExistingMarkersColors()
        {
            foreach (var marker in this.currentMarkers)
            {
                // Entries without a marker are skipped.
                if (null != marker.Value)
                {
                    this.UpdateMarkerColor(marker.Value);
                }
            }
        }

        /// <summary>
        /// Should return a new result in the current MarkerColor; it is not yet added to the view.
        /// </summary>
        protected abstract T CreateDrawingResult();

        /// <summary>
        /// Called on add, update and every camera change, so it must be safe to repeat on the same
        /// result.
        /// </summary>
        protected abstract void CreateMarker(T drawingResult, Point3D position);

        protected abstract void UpdateMarkerColor(T marker);
    }
}
