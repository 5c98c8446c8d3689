/*
 * Lets the user drag or type a new position for one corner of a single selected slab outline. A
 * small state machine drives it. A left press that snaps onto a corner moves the tool from Iddle
 * to VertexSelected, and enough mouse travel moves it on to Moving. A release or a committed
 * dynamic-input coordinate then hands the point to HandleInputPoint, which validates and rebuilds
 * the polygon before Cancel returns the tool to Iddle. PrepareForWork gates presses and drawing
 * and picks the polygon, InvalidateContext rebuilds the two point lists from it, and
 * GetModifiedPoints builds the outline that drawing, validation and commit all share.
 */
namespace MeldaZa.Products.Mats.Editor.Select.Tools.Select
{
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.Geometry.Data;
    using MeldaZa.CoreAssets.Geometry.Helpers;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Slabs;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Rendering;
    using static devDept.Eyeshot.Environment;
    using devDept.Geometry;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Input;
    using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
    using DataPoint3D = MeldaZa.CoreAssets.Infrastructure.Data.Point3D;
    using Point = System.Drawing.Point;
    using Point3D = devDept.Geometry.Point3D;

    internal sealed class MoveVertexToolImpl : MatsEditorTool, IMultiToolChild
    {
        #region Nested Types

        /// <summary>
        /// Iddle means no corner is picked and only hover highlighting happens. VertexSelected
        /// means a corner is picked but the mouse has not yet travelled far enough. Moving means a
        /// commit through HandleInputPoint will actually change the polygon.
        /// </summary>
        private enum ToolState
        {
            Iddle,
            VertexSelected,
            Moving,
        }

        #endregion Nested Types

        #region Fields

        private readonly IMoveModelTool moveModelTool;
        /// <summary>
        /// Holds the outline's distinct corners sorted by X then Y, so it is only suitable for
        /// snapping and not for indexing.
        /// </summary>
        private readonly List<DataPoint> snappingPolygonPoints = new List<DataPoint>();
        /// <summary>
        /// Holds the outline corners in their original order, so selectedVertexIndex indexes into
        /// this list and GetModifiedPoints copies it.
        /// </summary>
        private readonly List<Point3D> polygonPoints = new List<Point3D>();

        /// <summary>
        /// Holds the picked corner position, which is the start of the move used for the movement
        /// threshold, the move indicator and the reset of typed offsets.
        /// </summary>
        private Point3D basePoint;
        /// <summary>
        /// Holds the current target position for the picked corner. In Iddle it is instead the
        /// hovered corner, or null when none is near.
        /// </summary>
        private Point3D finalPoint;
        /// <summary>
        /// Is -1 when no corner is picked. It is only meaningful outside Iddle, which is the only
        /// time GetModifiedPoints reads it.
        /// </summary>
        private int selectedVertexIndex;
        private PolygonData selectedPolygon;

        private ToolState state;

        #endregion Fields

        #region Constructors

        public MoveVertexToolImpl(IToolServices services, IMoveModelTool moveModelTool)
            : base(services)
        {
            this.moveModelTool = moveModelTool;
        }

        #endregion Constructors

        #region Properties

        public bool IsWorking => this.state != ToolState.Iddle;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Must run after the selection changes, because both lists are cached copies of the
        /// polygon chosen by PrepareForWork. If PrepareForWork fails, both lists stay empty.
        /// </summary>
        public void InvalidateContext()
        {
            this.snappingPolygonPoints.Clear();
            this.polygonPoints.Clear();

            if (this.PrepareForWork())
            {
                // Sorting places equal points next to each other, so the following call removes
                // every duplicate, including a closing point. For example, (0,0),(4,0),(4,3),(0,0)
                // sorts to (0,0),(0,0),(4,0),(4,3) and reduces to (0,0),(4,0),(4,3).
                this.snappingPolygonPoints.AddRange(this.selectedPolygon.Points2D.OrderBy(item => item.X).ThenBy(item => item.Y));
                this.snappingPolygonPoints.RemoveAdjacentDuplicates();

                this.polygonPoints.AddRange(this.selectedPolygon.Points2D.Select(item => MatsSlabsHelper.Convert(item)));
            }
        }

        /// <inheritdoc/>
        public override void Cancel()
        {
            // Resets every per-operation field so the next press starts a fresh pick. It also
            // hides dynamic input and asks for a light redraw to clear the preview.
            this.selectedVertexIndex = -1;
            this.state = ToolState.Iddle;
            this.basePoint = null;
            this.finalPoint = null;

            this.Services.Renderer.InvalidateLight();
            this.DeactivateDynamicInput();
            
            base.Cancel();
        }

        /// <inheritdoc/>
        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            if (this.TryCancel(args))
            {
                return;
            }

            if (!this.CanHandleUserInput())
            {
                return;
            }

            // MOUSE LEFT
            if (args.ChangedButton == MouseButton.Left)
            {
                // Stops here unless exactly one non-circular slab is selected and the move-model
                // tool is off. Failing this also cancels any operation already in progress.
                if (!this.PrepareForWork())
                {
                    return;
                }

                this.InvalidateContext();

                // Snaps the press to the nearest outline corner within the editor's snap distance.
                // If no corner is near, the null result cancels the tool below.
                DataPoint3D? closestProjectedPoint = SnappingProviderHelper.FindPointOnAnyRouting(this.snappingPolygonPoints, new DataPoint3D(planePosition.X, planePosition.Y), this.EditorContext.Snapping.GetDistance());
                
                if (closestProjectedPoint.HasValue)
                {
                    planePosition = new Point3D(closestProjectedPoint.Value.X, closestProjectedPoint.Value.Y);
                    // IndexOf returns the first match, so a start corner that is repeated at the
                    // end resolves to index 0, which GetModifiedPoints then mirrors to the last
                    // entry. A snapped point that matches no entry leaves the state unchanged.
                    this.selectedVertexIndex = this.polygonPoints.IndexOf(planePosition);

                    if (this.selectedVertexIndex >= 0)
                    {
                        this.basePoint = planePosition;
                        this.state = ToolState.VertexSelected;
                        this.SetupDynamicInputRelative(Strings.StringSpecifyTranslation, true, true, true);
                        // Anchors typed relative offsets at the picked corner. For example, a
                        // corner at (2,3) with a typed offset of (1,0) targets (3,3).
                        this.Editor.DynamicInput.Config.LastInputPoint = planePosition;
                    }
                }
                else
                {
                    this.Cancel();
                }
            }
        }

        /// <inheritdoc/>
        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);

            if (!this.CanHandleUserInput(handleDynamicInput: false))
            {
                return;
            }

            // find the snapping position
            if (this.state == ToolState.Iddle)
            {
                DataPoint3D? closestProjectedPoint = SnappingProviderHelper.FindPointOnAnyRouting(this.snappingPolygonPoints, new DataPoint3D(planePosition.X, planePosition.Y), this.EditorContext.Snapping.GetDistance());
                this.finalPoint = closestProjectedPoint.HasValue ? new Point3D(closestProjectedPoint.Value.X, closestProjectedPoint.Value.Y) : null;
                planePosition = this.finalPoint ?? planePosition;
            }
            else
            {
                planePosition = this.PerformSnap(SnapItemType.All, planePosition);
                this.finalPoint = planePosition;
            }

            // Promotes the tool to Moving once the pointer leaves the picked corner by more than
            // the movement threshold. Until then, a release is treated as a click.
            if (this.HasUserMovedMouse(planePosition, this.basePoint))
            {
                this.state = ToolState.Moving;
            }

            this.Viewports.InvalidateCurrent();
        }

        /// <inheritdoc/>
        public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            if (!this.CanHandleUserInput())
            {
                return;
            }

            // MOUSE LEFT
            if (args.ChangedButton == MouseButton.Left)
            {
                planePosition = this.PerformSnap(SnapItemType.All, planePosition);
                // Applies a second snap to the already-snapped position so that a drag ending back
                // on the picked corner counts as no movement.
                Point3D basePointSnapped = this.PerformSnap(SnapItemType.OverrideSettings, planePosition);

                if (this.HasUserMovedMouse(basePointSnapped, this.basePoint))
                {
                    // Commits only when the state has already reached Moving, because
                    // HandleInputPoint ignores any other state.
                    this.HandleInputPoint(planePosition);
                }
                else
                {
                    // A click without a drag opens the coordinate prompt at once so the
                    // translation can be typed. Leaving the prompt without committing cancels the
                    // pick.
                    this.SetupDynamicInputRelative(Strings.StringSpecifyTranslation, true, false, true);
                    this.Editor.DynamicInput.Config.LastInputPoint = planePosition;

                    if (this.Editor.DynamicInput.OpenInputDirectly(new Point3D()) != DynamicInputResultState.Commited)
                    {
                        this.Cancel();
                    }

                    this.DeactivateDynamicInput();
                }
            }
        }

        /// <inheritdoc/>
        public override void HandleDrawOverlay(DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            // Also refreshes selectedPolygon on every redraw, so a selection change made during a
            // move cancels the move before anything is drawn.
            if (!this.PrepareForWork())
            {
                return;
            }

            if (!this.CanHandleUserInput())
            {
                return;
            }

            List<Point3D> finalPolygonPoints = this.GetModifiedPoints(this.finalPoint);
            // Draws every corner twice, first a larger border-coloured square and then a smaller
            // fill-coloured one on top, so each handle appears outlined.
            this.DrawNodes(finalPolygonPoints, RendererConstants.ObjectHandleBorderColor, 7);
            this.DrawNodes(finalPolygonPoints, RendererConstants.ObjectHandleFillColor, 5);

            if (this.state != ToolState.Iddle)
            {
                // Snapping
                this.PerformSnapOverlay(SnapItemType.All, planePosition);

                // Target polygon
                ObjectDrawContext drawContext = MatsModelHelper.ValidatePolygon(finalPolygonPoints) ? ObjectDrawContext.View : ObjectDrawContext.Error;
                
                MatsSlabsHelper.DrawSlab(finalPolygonPoints, this.EditorContext, drawContext);
            }
            else
            {
                this.DrawSinglePoint(this.finalPoint, RendererConstants.SelectedObjectHandleColor, 5);
            }

            if (this.state == ToolState.Moving)
            {
                this.DrawMoveIndicator(this.basePoint, this.finalPoint);
            }
        }

        /// <inheritdoc/>
        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            var res = base.HandleInputPoint(point, isPreciseInput);

            // Has no effect on the polygon outside Moving, which is why a dynamic-input commit
            // forces that state first.
            if (this.state == ToolState.Moving)
            {
                var points = this.GetModifiedPoints(point);

                // An invalid outline is refused and the tool stays in Moving, so the user can keep
                // dragging; typed offsets stay measured from the picked corner.
                if (!MatsModelHelper.ValidatePolygon(points))
                {
                    this.LastInputPoint = this.basePoint;
                    return false;
                }

                // Rebuilds the polygon from the new corners and then refreshes the snapping cache,
                // the selected slabs' geometry and the slab rendering, so that later snaps and
                // drawing see the new outline.
                this.Services.Editor.Edit(() =>
                {
                    this.selectedPolygon.Reconstruct(points.Select(item => MatsSlabsHelper.Convert(item)));

                    this.Services.SnappingCache.UpdateSnappingCache(this.Project);
                    this.EditorContext.ModelContext.Geometry.Update(this.EditorContext.Selection.Slabs.SelectedObjects);

                    this.Services.Viewports.Renderer.RedrawSlabsAndDependencies();
                    this.Services.Viewports.ActiveEditor.Renderer.SlabsRenderer.InvalidateSlabMaterial();

                    return true;
                });

                // Returns to Iddle after a successful commit, so the next press must pick a corner
                // again.
                this.Cancel();
            }

            return res;
        }

        /// <inheritdoc/>
        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);

            // Forces Moving so that a typed coordinate commits even when the mouse never moved.
            this.state = ToolState.Moving;
            this.finalPoint = args.Point;

            this.HandleInputPoint(this.finalPoint, true);

            args.Handled = true;
        }

        /// <inheritdoc/>
        public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
        {
            base.HandleDynamicInputCoordinateValidation(args);

            if (this.state != ToolState.Iddle)
            {
                // Converts the relative offset into an absolute target by adding it to the picked
                // corner, treating a missing offset as zero.
                Point3D calculatedPoint = this.Editor.DynamicInput.Config.LastInputPoint + (args.FinalPoint ?? new Point3D());

                // Get new points
                var points = this.GetModifiedPoints(calculatedPoint);

                bool valid = MatsModelHelper.ValidatePolygon(points);
                // Stores the target even when it is invalid, so the preview follows the typed
                // value and is drawn in the error style.
                this.finalPoint = calculatedPoint;

                if (!valid)
                {
                    args.ErrorMessage = Strings.StringInvalidGeometry;
                    this.Renderer.InvalidateLight();
                }
            }
        }

        /// <inheritdoc/>
        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            // Fills in the snapped point before the base handler runs, so the base handler already
            // sees the snapped value.
            args.SnappedPoint = this.PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        /// <inheritdoc/>
        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateChange(args);

            if (this.state != ToolState.Iddle)
            {
                this.finalPoint = args.Point;
                this.Viewports.InvalidateCurrent();
            }
        }

        /// <inheritdoc cref="MatsEditorTool.TryCancel"/>
        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            // Marks the mouse event handled whenever the base cancel applied, so the press does
            // not also reach later handlers.
            args.Handled = base.TryCancel(args);
            return args.Handled;
        }

        /// <summary>
        /// Returns a fresh copy of the outline with the picked corner replaced by the given
        /// position, so the cached list is never changed. A null position or the Iddle state yields
        /// the unchanged outline.
        /// </summary>
        private List<Point3D> GetModifiedPoints(Point3D planePosition)
        {
            // Get polygon points
            var points = this.polygonPoints.ToList();

            // Check if we actively moving vertex
            if (this.state != ToolState.Iddle && planePosition != null)
            {
                // Update values
                points[this.selectedVertexIndex] = planePosition;

                // make sure starting node moved as well
                if (this.selectedVertexIndex == 0)
                {
                    // The outline's last entry repeats its first, so moving corner 0 also
                    // overwrites the last entry to keep the outline closed.
                    points[points.Count - 1] = planePosition;
                }
            }

            // results
            return points;
        }

        /// <summary>
        /// Selects the level-0 polygon of the single selected slab, and succeeds only when slabs
        /// alone are selected, exactly one slab is selected, the move-model tool is disabled and
        /// the slab is not a circle.
        /// </summary>
        private bool PrepareForWork()
        {
            if (this.EditorContext == null)
            {
                return false;
            }

            var moveModelToolEnabled = this.moveModelTool.IsEnabled;

            if (this.EditorContext.Selection.State.Slabs.OnlySelected &&
                this.EditorContext.Selection.Slabs.NoOfSelectedObjects == 1 &&
                !moveModelToolEnabled)
            {
                var polygonModel = this.EditorContext.Selection.Slabs.SelectedObjects.FirstOrDefault();

                if (polygonModel != null && polygonModel.PolygonType != PolygonType.Circle)
                {
                    this.selectedPolygon = polygonModel.GetPolygonDataForLevel(0);

                    if (this.selectedPolygon != null)
                    {
                        return true;
                    }
                }
            }

            // Invalid data
            this.selectedPolygon = null;

            // Reset state
            if (this.state != ToolState.Iddle)
            {
                this.Cancel();
            }

            return false;
        }

        #endregion Methods
    }
}
