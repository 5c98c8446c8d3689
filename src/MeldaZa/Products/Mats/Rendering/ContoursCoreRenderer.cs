using System.Collections.Generic;
using System.Drawing;
using devDept.Graphics;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.Products.Mats.Rendering
{
	/// <summary>
	/// Draws the contour colour legend as a column of swatches near the viewport's left edge, with
	/// value labels beside them.
	/// </summary>
	internal sealed class ContoursCoreRenderer : BaseCoreRenderer
	{
		public override void RenderForeground()
		{
			base.RenderForeground();
			ContoursDrawingData data = EditorContext.Contours.Data;
			if (data == null)
			{
				return;
			}
			if (!RenderOptions.ShowContours)
			{
				return;
			}
			int height = Editor.ActiveViewport.Size.Height;
			// Screenshots use larger swatches (20×36) than the screen does (12×24).
			Size size = EditorContext.IsGeneratingScreenshot ? new Size(20, 36) : new Size(12, 24);
			// This is the legend's base position, 27 px in from the viewport height. Swatch i is
			// placed at baseY-(i+1)*(h+1), so with h=24, item 0 sits at baseY-25 and item 1 at baseY-50,
			// leaving a 1 px gap between them.
			int baseY = height - 11 - 16;
			int legendLeft = 11;
			// The blend state and shader are pushed and popped around the swatch drawing, so the
			// caller's render state comes back unchanged before the text is drawn.
			Context.PushBlendState();
			Context.SetState(blendStateType.blendStateNoDepthMask);
			Context.PushShader();
			Context.SetShader(shaderType.ColorTransparentUnlit);
			Context.SetLineSizeExt(1f);
			List<int> swatchTops = new List<int>();
			for (int i = 0; i < data.LegendItems.Count; i++)
			{
				ContourLegendItem contourLegendItem = data.LegendItems[i];
				int swatchTop = baseY - (i + 1) * (size.Height + 1);
				RectangleF rectangle = new RectangleF(legendLeft, swatchTop, size.Width, size.Height);
				swatchTops.Add(swatchTop);
				DrawQuad(rectangle, contourLegendItem.Color);
			}
			Context.PopShader();
			Context.PopBlendState();
			for (int j = 0; j < data.LegendItems.Count; j++)
			{
				ContourLegendItem contourLegendItem2 = data.LegendItems[j];
				int y = swatchTops[j];
				// Every swatch is labelled with its minimum value. Only the first item also gets
				// its maximum, placed at baseY at the edge of its swatch, so values shared by
				// neighbouring items are not printed twice.
				Editor.DrawTextExt(11 + size.Width + 5, y, contourLegendItem2.MinText, FontsCache.GetOrCreate(RendererConstants.DefaultFontName, EditorContext.Settings.GeneralSettings.LabelsSize), RendererConstants.ContoursLegendTextColor, Color.Transparent, ContentAlignment.MiddleLeft, RotateFlipType.Rotate180FlipX);
				if (j == 0)
				{
					y = baseY - j * (size.Height + 1);
					Editor.DrawTextExt(11 + size.Width + 5, y, contourLegendItem2.MaxText, FontsCache.GetOrCreate(RendererConstants.DefaultFontName, EditorContext.Settings.GeneralSettings.LabelsSize), RendererConstants.ContoursLegendTextColor, Color.Transparent, ContentAlignment.MiddleLeft, RotateFlipType.Rotate180FlipX);
				}
			}
		}

		private void DrawQuad(RectangleF rectangle, Color fill)
		{
			Context.SetColorWireframe(fill, transparent: false);
			Context.DrawQuad(rectangle);
		}
	}
}
