/*
 * Interactive editor tool that lines up the selected nodes on a horizontal or vertical reference
 * line, picked by a click or a typed coordinate. Horizontal, set by derived tools, decides which
 * coordinate the user supplies; GetLinePoints spans that line across the grid and model bounds.
 * Mouse moves snap the cursor and update the status bar, and the overlay draws the preview line at
 * the typed point or at the cursor. A click or a committed coordinate reaches HandleInputPoint,
 * which runs NodesAlignmentHelper, refreshes snapping, selection and rendering on success, and
 * then cancels the tool.
 */
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using static devDept.Eyeshot.Environment;
using devDept.Geometry;
using Point = devDept.Geometry.Point3D;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
  internal class NodesAlignmentToolBase : MatsEditorTool
  {
    private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
    private bool isEnabled;
    /// <summary>
    /// Point typed into dynamic input; null while the mouse drives the preview, so the overlay
    /// falls back to the cursor position.
    /// </summary>
    private Point insertionPoint;

    public NodesAlignmentToolBase(IToolServices services, IContextsSelectStateInvalidator contextsSelectStateInvalidator) : base(services)
    {
      this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
    }

    /// <summary>
    /// Enabling forces ortho off and opens dynamic input asking for Y when horizontal or X when
    /// vertical; disabling closes input and clears the preview. The equality check stops the setup
    /// from repeating when the same value is set again.
    /// </summary>
    public bool IsEnabled
    {
      get => isEnabled;
      set
      {
        if (isEnabled == value)
        {
          return;
        }
        isEnabled = value;
        ForceOrthoDisabled = value;
        if (value)
        {
          string message = Horizontal ? CoreAssets.Localizer.Strings.StringSpecifyReferenceY : CoreAssets.Localizer.Strings.StringSpecifyReferenceX;
          SetupDynamicInputRegular(message, true, false, true);
          EnableDisableDynamicInputValues();
        }
        else
        {
          DeactivateDynamicInput();
          CancelEdit();
        }
      }
    }

    protected bool Horizontal { get; set; }

    public override void Cancel()
    {
      base.Cancel();
      CancelEdit();
      // Hands the tool to the message bus to be toggled, so every cancel, including the one after
      // each alignment, passes through this request.
      Services.MessageBus.RequestToggleTool(this);
    }

    public override void HandleMouseMove(MouseEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
    {
      // Clearing the typed point on every mouse move makes the preview follow the cursor again
      // until a new coordinate is typed.
      insertionPoint = null;

      Editor.DynamicInput.ShouldFollowInsertionPoint = false;
      // Over visual objects, snapping, the status bar and base handling are all skipped.
      if (Editor.IsMouseWithinVisualObjects())
      {
        return;
      }

      Editor.PaintBackBufferAndSwapBuffers();

      planePosition = PerformSnap(SnapItemType.All, planePosition);
      Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

      base.HandleMouseMove(args, screenPosition, planePosition);
    }

    public override void HandleDrawOverlay(DrawSceneParams data, System.Drawing.Point screenPosition, Point3D planePosition)
    {
      base.HandleDrawOverlay(data, screenPosition, planePosition);
      if (planePosition != null && CanHandleUserInput(false))
      {
        planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);

        // A typed point takes priority over the snapped cursor for placing the preview line.
        DrawLine(insertionPoint ?? planePosition);
        if (insertionPoint != null)
        {
          DrawInsertionPoint(insertionPoint);
        }
      }
    }

    public override void HandleMouseDown(MouseButtonEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
    {
      base.HandleMouseDown(args, screenPosition, planePosition);

      if (TryCancel(args))
      {
        return;
      }

      if (!Editor.IsMouseWithinVisualObjects() && CanHandleUserInput(true))
      {
        planePosition = PerformSnap(SnapItemType.All, planePosition);

        // Only the coordinate that positions the line is rounded. For example, a horizontal click
        // at (5.2, 3.14159) keeps X as is, since GetLinePoints ignores X, and rounds only Y.
        if (Horizontal)
        {
          planePosition.Y = MatsGeometryHelper.RoundValue(planePosition.Y);
        }
        else
        {
          planePosition.X = MatsGeometryHelper.RoundValue(planePosition.X);
        }

        HandleInputPoint(planePosition);
      }
    }

    public override void HandleDynamicInputCoordinateCommited(CoreAssets.GUI.DesktopControls.Editor.Core.DynamicInputCoordinateEventArgs args)
    {
      base.HandleDynamicInputCoordinateCommited(args);
      // The event counts as handled only if HandleInputPoint reports it handled.
      args.Handled = HandleInputPoint(args.Point, true);
    }

    public override void HandleDynamicInputCoordinateChange(CoreAssets.GUI.DesktopControls.Editor.Core.DynamicInputCoordinateEventArgs args)
    {
      Editor.DynamicInput.ShouldFollowInsertionPoint = true;

      base.HandleDynamicInputCoordinateChange(args);
      insertionPoint = args.Point;

      Editor.Invalidate();
    }

    public override bool HandleInputPoint(Point point, bool isPreciseInput = false)
    {
      // Pending edits elsewhere in the application are committed first, so the alignment works on
      // current node values.
      Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();

      var helper = new NodesAlignmentHelper(Project, UndoManager);

      GetLinePoints(point, out var start, out var end);
      var result = helper.Align(EditorContext.Selection.Nodes.SelectedObjects.ToList(), start, end);
      // A null result means no nodes were selected, so both the refresh and the error dialog are
      // skipped.
      if (result != null)
      {
        if (result.Success)
        {
          EditorContext.SnappingCache.UpdateSnappingCache(Project);
          EditorContext.Selection.Verify();
          EditorContext.Selection.State.Invalidate();
          contextsSelectStateInvalidator.Invalidate(EditorContext, false);
          Renderer.RedrawAll(true, true);
        }
        else
        {
          // Reached when a projection failed or no node needed moving.
          Services.DialogService.Show(Services.DialogService.ActiveWindow, Strings.StringTheGeometryOperationResultIsNotValid.Dot(), Strings.StringError, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
        }
      }

      // The tool cancels after every point, success or not, so each alignment takes exactly one
      // pick.
      Cancel();

      Project.Model.PostModelChangeAction(Services.Renderer);

      return base.HandleInputPoint(point, isPreciseInput);
    }

    protected override bool TryCancel(MouseButtonEventArgs args)
    {
      // The event is marked handled only when the base class actually cancelled.
      args.Handled = base.TryCancel(args);
      return args.Handled;
    }

    private void CancelEdit()
    {
      Editor.DynamicInput.ShouldFollowInsertionPoint = false;
      Editor?.Invalidate();
    }

    private void EnableDisableDynamicInputValues()
    {
      // Only the coordinate that defines the line can be typed; the other input field is disabled.
      Editor.DynamicInput.Config.XValue.Enabled = !Horizontal;
      Editor.DynamicInput.Config.YValue.Enabled = Horizontal;
    }

    private void DrawLine(Point plane)
    {
      GetLinePoints(plane, out var start, out var end);

      RenderContext.SetColorWireframe(RendererConstants.AlignNodesLineColor, false);
      RenderContext.SetLineSizeExt(RendererConstants.AlignNodesLineThickness);
      RenderContext.DrawLine(Editor.WorldToScreen(start), Editor.WorldToScreen(end));
    }

    /// <summary>
    /// The line runs across the union of the grid box (smart box if present, else virtual) and the
    /// model bounds, so it spans both. For example, horizontal with X bounds -10..50 and a pick at
    /// Y=7 gives start (-10,7) and end (50,7).
    /// </summary>
    private void GetLinePoints(Point plane, out Point start, out Point end)
    {
      var renderingBoundingBox = Renderer.Grid.SmartGridBox ?? Renderer.Grid.VirtualGridBox;
      renderingBoundingBox = renderingBoundingBox.Union(Project.Model.ModelBoundingBox.GetBoundingBox());

      start = Horizontal ? new Point(renderingBoundingBox.MinX, plane.Y) : new Point(plane.X, renderingBoundingBox.MinY);
      end = Horizontal ? new Point(renderingBoundingBox.MaxX, plane.Y) : new Point(plane.X, renderingBoundingBox.MaxY);
    }
  }
}
