/*
 * Extends the snap point marker so that each marking also updates the status bar. Every Mark
 * overload first sends the point, or null, to the status bar's snapped mouse position. For point
 * and edge snap results it may then set the snapped object info. It finally passes the call on to
 * the base marker. The base marker gets its visualization control from the model editor view given
 * to the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Utils;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public sealed class GenericSnapPointsMarker : SnapPointsMarker
    {
        #region Fields

        private readonly IStatusBarController statusBarController;

        #endregion

        #region Constructors

        /// <summary>
        /// modelEditorView is dereferenced in the base initializer, which runs before the
        /// constructor body. A null view therefore throws there and never reaches the
        /// ValidationHelper check below.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Not possible for a parameter used in a initialization list.")]
        public GenericSnapPointsMarker(IModelEditorView modelEditorView, IDrawingResultsFactory drawingResultsFactory, IStatusBarController statusBarController)
            : base(modelEditorView.ModelVisualizationControl, drawingResultsFactory)
        {
            ValidationHelper.IsNotNull(statusBarController, nameof(statusBarController), Component.GUI, "{C2C3FFD3-68F2-450D-A679-B32001D752DC}");
            ValidationHelper.IsNotNull(modelEditorView, nameof(modelEditorView), Component.GUI, "{9AA3BFA3-23F5-4644-8431-C9C8F29153E0}");

            this.statusBarController = statusBarController;

            // Replaces the base marker's Z offset for snap points with this class's own value.
            SnapPointZOffset = 0.035;
        }

        #endregion

        #region Methods

        public override void Mark(Point3D? point)
        {
            statusBarController.SnappedMousePosition.Update(point);
            base.Mark(point);
        }

        public override void Mark(SnapResult snapToPointResult)
        {
            // A null result yields a null point, which is still sent to the status bar. In that
            // case the flag below evaluates to false.
            var point = snapToPointResult?.Point;
            statusBarController.SnappedMousePosition.Update(point);
            // Object info counts as shown only when snapping actually happened and the point's
            // origin was a mesh point or a model point.
            var showSnappedObjectInfo = snapToPointResult != null && snapToPointResult.SnappingPerformed &&
                                        (snapToPointResult.SnapToPointOrigin == SnapPointOrigin.MeshPoint ||
                                         snapToPointResult.SnapToPointOrigin == SnapPointOrigin.ModelPoint);
            if (showSnappedObjectInfo && snapToPointResult != null)
            {
                statusBarController.SnappedObjectInfo = snapToPointResult.SnapPointOriginInfo;
            }
            // The flag is written on every call, so any other origin, or an unsnapped result,
            // hides the info from an earlier snap. SnappedObjectInfo itself keeps its last value.
            statusBarController.ShowSnappedObjectInfo = showSnappedObjectInfo;
            base.Mark(snapToPointResult);
        }

        public override void Mark(SegmentSnapResult snapToEdgeResult)
        {
            var point = snapToEdgeResult?.Point;
            statusBarController.SnappedMousePosition.Update(point);

            // Edge snaps set the info text only for mesh outline origins and never touch
            // ShowSnappedObjectInfo. The flag therefore keeps whatever the last point snap set.
            if (snapToEdgeResult != null && snapToEdgeResult.SnapToEdgeOrigin == SnapToEdgeOrigin.MeshOutline &&
                snapToEdgeResult != null)
            {
                statusBarController.SnappedObjectInfo = snapToEdgeResult.SnapToEdgeOriginInfo;
            }
            base.Mark(snapToEdgeResult);
        }
        #endregion
    }
}
