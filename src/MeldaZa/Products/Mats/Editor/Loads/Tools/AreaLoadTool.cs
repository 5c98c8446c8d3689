/*
 * Editor tool that assigns the selected load case's area load to slabs picked by a click or by
 * dragging a box. A left press records the start point. Mouse moves track the current point and
 * switch the tool into box mode, and while the button is held each overlay pass redraws the box.
 * On release, the drag length decides the mode. A drag of at most one pixel picks the single
 * top-most slab under the point; a longer drag takes every slab whose bounds lie inside the box.
 * The load is applied as one undoable action, and the chosen slabs are remembered in the context.
 * Without a selected load case, the mouse handlers do nothing beyond their base calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using devDept.Eyeshot.Entities;
using devDept.Geometry;

using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Resources;

using Environment = devDept.Eyeshot.Environment;
using Point = System.Drawing.Point;
using RectangleF = System.Drawing.RectangleF;

namespace MeldaZa.Products.Mats.Editor.Loads.Tools
{
    /// <summary>
    /// Area-load tool that applies a load to slabs by point pick or box selection, with a custom
    /// add-arrow cursor.
    /// </summary>
    internal sealed class AreaLoadTool : BaseToolWithCustomCursor, IMatsEditorTool, ILoadTool, IAreaLoadTool
    {
        /// <summary>
        /// Drag length in whole screen pixels at or below which a release counts as a click.
        /// </summary>
        private const int MinimalDragDistance = 1;

        private readonly IAreaLoadEditorContext areaLoadContext;
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;

        /// <summary>
        /// Screen rectangle of the last drawn box. It is used on release to select slabs.
        /// </summary>
        private RectangleF selectionBox;
        private ToolState state;
        /// <summary>
        /// Set on a qualifying left press and cleared on a qualifying release. Together with box
        /// mode, it gates drawing the box.
        /// </summary>
        private bool buttonIsPressed;
        private Point initialPosition;
        private Point currentPosition;

        public AreaLoadTool(IToolServices services, IAreaLoadPanelViewModel panel,
            IAreaLoadEditorContextAddMode areaLoadContext,
            IContextsSelectStateInvalidator contextsSelectStateInvalidator)
            : base(services)
        {
            this.areaLoadContext = areaLoadContext;
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            Panel = panel ?? throw new ArgumentNullException(nameof(panel));
        }

        private enum ToolState
        {
            Iddle = 0,
            MultiSelectBoxEnabled = 1
        }

        public IAreaLoadPanelViewModel Panel { get; }

        /// <summary>
        /// Null when no load case is selected. A whitespace-only case name also counts as
        /// unselected in LoadCaseSelected.
        /// </summary>
        private string LoadCase
        {
            get
            {
                return areaLoadContext.SelectedLoadCase?.Case;
            }
        }

        private bool LoadCaseSelected
        {
            get
            {
                return !string.IsNullOrWhiteSpace(LoadCase);
            }
        }

        protected override void ChangeCursor()
        {
            SetCursor(MatsResources.Black_Arrow_Add_CursorData);
        }

        public override void Cancel()
        {
            base.Cancel();
            DoCancel();
        }

        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            if (LoadCaseSelected && CanHandleUserInput(true) && !TryCancel(args) && args.ChangedButton == MouseButton.Left)
            {
                buttonIsPressed = true;
                initialPosition = screenPosition;
                // The box at this point spans from the press point to the last mouse-move
                // position.
                selectionBox = ToolsHelper.DrawSelectionBox(initialPosition, currentPosition, Editor, RenderContext, Renderer);
            }
        }

        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);

            currentPosition = screenPosition;

            if (LoadCaseSelected && CanHandleUserInput(false))
            {
                // Any qualifying move enters box mode, even with no button held. The overlay still
                // draws the box only while buttonIsPressed is set.
                state = ToolState.MultiSelectBoxEnabled;
            }
        }

        public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            if (LoadCaseSelected && CanHandleUserInput(true) && !TryCancel(args) && args.ChangedButton == MouseButton.Left)
            {
                // Rebuilds the point with X and Y only, so the contour test runs in the plane of
                // the slabs.
                planePosition = new Point3D(planePosition.X, planePosition.Y);

                // Every entity on the slabs layer is cast to Region. A non-Region entity on that
                // layer would throw InvalidCastException.
                var regions = Editor.Entities
                    .Where(item => string.Equals(item.LayerName, BaseRenderer.SlabsLayer))
                    .Select(item => (Region)item)
                    .ToList();

                // Example: a press at (10,10) and release at (11,11) gives √2 ≈ 1.41, truncated to
                // 1, so it is a click. A release at (12,10) gives 2, so the box is used.
                var dragDistance = DistanceFromPointToPoint(initialPosition, screenPosition);

                var selectedSlabs = dragDistance <= MinimalDragDistance
                    ? GetSlabsThatContainsPoint(regions, planePosition)
                    : GetSlabsInsideSelectionBox(regions, selectionBox);

                ApplyLoadsToSelectedSlabs(selectedSlabs);

                buttonIsPressed = false;
                state = ToolState.Iddle;

                // Replaces the remembered slabs with this pick. An empty pick clears them.
                areaLoadContext.PreviousSelectedSlabs.Clear();
                areaLoadContext.PreviousSelectedSlabs.AddRange(selectedSlabs);
            }
        }

        public override void HandleDrawOverlay(Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            if (!CanHandleUserInput(false))
            {
                return;
            }

            // Snaps the cursor position so the status bar shows the snapped coordinates rather
            // than the raw ones.
            planePosition = PerformSnap(SnapItemType.All, planePosition);
            Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

            if (buttonIsPressed && state == ToolState.MultiSelectBoxEnabled)
            {
                selectionBox = ToolsHelper.DrawSelectionBox(initialPosition, currentPosition, Editor, RenderContext, Renderer);
            }
        }

        public override void HandleKeyUp(KeyEventArgs args)
        {
            // While the context disables keyboard events, even the base key handling is skipped.
            if (areaLoadContext.DisableKeyboardEvents)
            {
                return;
            }

            base.HandleKeyUp(args);

            // Escape with no box in progress leaves this tool by asking the message bus to switch
            // to selection mode.
            if (args.Key == Key.Escape && state == ToolState.Iddle)
            {
                Services.MessageBus.RequestEnableSelectionMode();
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();
            // Aligns the area-load context's load case with the editor context's before the prompt
            // asking the user to specify a slab is shown.
            contextsSelectStateInvalidator.SynchronizeLoadCaseForAreaLoads(EditorContext, areaLoadContext);
            SetupDynamicInputRegular(Strings.StringSpecifySlab, true, true, false);
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // Forgets the last picked slabs so they do not carry over to the next activation.
            areaLoadContext.PreviousSelectedSlabs.Clear();
            DeactivateDynamicInput();
        }

        public override void HandleChangedState()
        {
            base.HandleChangedState();
            state = ToolState.Iddle;
            Renderer.Invalidate();
        }

        private void DoCancel()
        {
            state = ToolState.Iddle;
        }

        /// <summary>
        /// Euclidean pixel distance truncated toward zero, not rounded, so 1.99 becomes 1.
        /// </summary>
        private int DistanceFromPointToPoint(Point p1, Point p2)
        {
            var dx = p1.X - p2.X;
            var dy = p1.Y - p2.Y;
            var distance = Math.Sqrt(dx * dx + dy * dy);
            return (int)distance;
        }

        /// <summary>
        /// Matches slabs whose region contains the point or lies within 0.01 of its contour. When
        /// slabs overlap, only the one with the highest SlabOrder is returned, so the result has
        /// zero or one item.
        /// </summary>
        private List<ShapeModel> GetSlabsThatContainsPoint(List<Region> regions, Point3D point)
        {
            var point2D = new Point2D(point.X, point.Y);

            return regions
                .Where(region => region.IsPointInside(point2D) || region.IsPointOnContour(point, 0.01))
                .Select(region => (ShapeModel)region.EntityData)
                .OrderByDescending(item => item.Assignments.SlabOrder)
                .Take(1)
                .ToList();
        }

        /// <summary>
        /// Projects each region's bounding-box corners to screen pixels. A slab is kept only when
        /// both corners fall inside the box, so slabs the box only partly covers are left out.
        /// </summary>
        private List<ShapeModel> GetSlabsInsideSelectionBox(List<Region> regions, RectangleF selectBox)
        {
            return regions
                .Where(region =>
                {
                    var screenMin = Editor.WorldToScreen(region.BoxMin);
                    var screenMax = Editor.WorldToScreen(region.BoxMax);
                    var minPoint = new Point((int)screenMin.X, (int)screenMin.Y);
                    var maxPoint = new Point((int)screenMax.X, (int)screenMax.Y);
                    return selectBox.Contains(minPoint) && selectBox.Contains(maxPoint);
                })
                .Select(region => (ShapeModel)region.EntityData)
                .ToList();
        }

        private void ApplyLoadsToSelectedSlabs(List<ShapeModel> selectedSlabs)
        {
            // With no slabs selected, nothing is applied, no undo step is recorded and nothing is
            // re-rendered.
            if (selectedSlabs.Any())
            {
                UndoAction.Run(UndoManager, () => areaLoadContext.ApplyLoadTo(selectedSlabs));
                RenderLoads();
            }
        }

        private void RenderLoads()
        {
            // Rebuilds the area-load graphics, then invalidates the view so the new loads are
            // drawn.
            Renderer.AreaLoadsRenderer.Render();
            Renderer.Invalidate();
        }
    }
}
