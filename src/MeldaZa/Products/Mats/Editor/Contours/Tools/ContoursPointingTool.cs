/*
 * Cursor tool that shows the contour value under the mouse. HandleMouseMove hit-tests the drawn
 * contour mesh, finds the analytical element through the model's grid lines, and interpolates that
 * element's nodal values. It then stores a screen position and label text in two fields.
 * HandleDrawOverlay reads those fields to draw the label and updates the status bar coordinates,
 * so a label appears only if the latest mouse move produced one.
 */
using System;
using System.Drawing;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Resources;
using devDept.Eyeshot;
using devDept.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using ReportFormatting;
using ContourDrawing;
using MeshUtilities;

namespace MeldaZa.Products.Mats.Editor.Contours.Tools
{
	internal sealed class ContoursPointingTool : BaseToolWithCustomCursor, IContoursPointingTool
	{
		public ContoursPointingTool(IToolServices services)
			: base(services)
		{

		}

		protected override void ChangeCursor()
		{
			this.SetCursor(MatsResources.Cross_Add_CursorData);
		}

		private Point3D drawPosition = null;
		private string drawText = null;

		public override void HandleMouseMove(System.Windows.Input.MouseEventArgs args, Point screenPosition, Point3D planePosition)
		{
			base.HandleMouseMove(args, screenPosition, planePosition);

			// Cleared on every move, so a label from an earlier position vanishes whenever any
			// check below fails. Each early exit invalidates the editor to redraw without it.
			this.drawPosition = null;
			this.drawText = null;

			if (!CanHandleUserInput(true))
			{
				Editor.Invalidate();
				return;
			}

			var analyticalModel = EditorContext.Contours.AnalyticalModel;
			var contourData = EditorContext.Contours.Data;

			if (analyticalModel != null && contourData?.IsValid == true)
			{
				var item = EditorContext.Contours.SelectedItem as ContourTreeItem;

				// The incoming plane position is replaced by the point hit on the drawn mesh, so
				// the value matches what the user sees, including the deformed 3D mesh.
				planePosition = HitTest(screenPosition);

				if (planePosition == null)
				{
					Editor.Invalidate();
					return;
				}

				var lines = analyticalModel.Lines;

				// Coordinates are rounded to ten decimals before the cell lookup; a negative index
				// from either axis is treated as outside the grid.
				var indexX = CoordinateRounding.FindCellIndex(lines.LinesX, CoordinateRounding.RoundToTenDecimals(planePosition.X));
				var indexY = CoordinateRounding.FindCellIndex(lines.LinesY, CoordinateRounding.RoundToTenDecimals(planePosition.Y));

				if (indexX < 0 || indexY < 0)
				{
					Editor.Invalidate();
					return;
				}

				var element = analyticalModel.GetElementAt(indexX, indexY);

				// The grid cell may hold no element, or an element that does not cover the point,
				// so its bounding box is checked too.
				if (element != null
					&& element.BoundingBox.IsInside(planePosition.X, planePosition.Y))
				{
					// Nodal values are keyed by element id; an element with no set gets no label.
					var set = contourData.ElementNodalValues.GetValueOrDefault(element.Id);

					if (set != null)
					{
						this.drawPosition = Editor.WorldToScreen(planePosition);

						var value = BilinearInterpolator.Interpolate(element, set, planePosition.X, planePosition.Y);

						// The value converts to double?, the type the formatter takes for F8_3; the unit
						// symbol follows a space.
						var displayValue = NumberFormatter.Format(value, NativeNumberFormat.F8_3).Space() + item?.GetUnit()?.SelectedUnit.UnitSymbol.Symbol; //Nullable to allow formatting to F

						// For a failed design only a message is shown. The value is kept as a
						// first line only for top reinforcement cover with VALUES sub-selection,
						// or bottom reinforcement cover with TOP_REBAR selected; those cases show
						// the soil-pressure text.
						if (set.DesignFailed)
						{
							var data = contourData.Parameters;
							var isBearingPressure = 
								(data.SelectionType == ContourSelectionType.TOP_REINFORCEMENT_COVER && data.SubSelection == ContourSubSelection.VALUES) ||
								(data.SelectionType == ContourSelectionType.BOTTOM_REINFORCEMENT_COVER && data.Selected == (short)CoverSelection.TOP_REBAR);

							var firstLine = isBearingPressure ? displayValue + System.Environment.NewLine : string.Empty;
							this.drawText = firstLine + (isBearingPressure ? Strings.StringSoilPressureExceeded_CAMEL : Strings.StringDesignFailed);
						}
						else
						{
							this.drawText = displayValue;
						}
					}
				}

				Editor.Invalidate();
			}
		}

		private Point3D HitTest(Point point)
		{
			CustomMeshEntity mesh;

			try
			{
                mesh = Editor.IsCameraInDefaultPosition() || !this.EditorContext.RenderOptions.ContoursShowDeformed
					? this.ActiveViewport.Renderer.ContoursRenderer.Mesh2D
					: this.ActiveViewport.Renderer.ContoursRenderer.Mesh3D;

				mesh = mesh ?? ActiveViewport.Renderer.ContoursRenderer.Mesh2D;

				if (mesh == null)
				{
					return null;
				}

				var hit = Editor.FindClosestTriangle(mesh, point, out var v, out var _);
				// A positive return from FindClosestTriangle counts as a hit, and the intersection
				// point v is returned; anything else is no hit.
				return hit > 0 ? v : null;
			}
			catch (EyeshotException)
			{
				return null;
			}
		}

		public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
		{
			base.HandleDrawOverlay(data, screenPosition, planePosition);

			// Status bar coordinates come from the mesh hit, not the raw plane position, and are
			// updated only when both exist.
			if (planePosition != null)
			{
				planePosition = HitTest(screenPosition);

				if (planePosition != null)
				{
					this.Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition.X, planePosition.Y);
				}
			}

			if (this.drawPosition != null)
			{
                // The label box is offset by 7 in X and −6 in Y from the cursor's screen point, so
                // it does not sit under the cursor.
                var somePosition = new Point3D(drawPosition.X + 7, drawPosition.Y - 6);
				DrawingHelper.DrawTextInBorder(somePosition, drawText, ContentAlignment.TopLeft,
					new System.Windows.Thickness(4, 2, 3, 2),
					RendererConstants.CursorTextBoxBackgroundColor,
					Color.Black,
					RendererConstants.CursorTextBoxBorderColor,
					FontsCache.GetOrCreate(RendererConstants.DefaultFontName,
						RendererConstants.ContoursLegendItemFontSize));

			}
		}
	}
}
