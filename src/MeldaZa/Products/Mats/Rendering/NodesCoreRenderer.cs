/*
 * Draws node IDs as screen-space text in the foreground pass, one label per node point held in the
 * snapping cache. Nothing is drawn unless nodes and node labels are both shown, the view is not
 * extruded and no deformed contour is displayed.
 */
using System.Drawing;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Rendering
{
	internal sealed class NodesCoreRenderer : BaseCoreRenderer
	{
		private GeneralSettings settings;

		private float labelSize = 10;
		private Color labelColor = Color.Black;

		public override void RenderForeground()
		{
			if (!RenderOptions.ShowNodes || !RenderOptions.ShowNodeLabels || RenderOptions.Extrude || IsDeformedContourShown)
			{
				return;
			}

			// Settings are read again on every pass, so a change to the label size or color shows
			// on the next frame.
			ApplySettings();

			// The blend state is pushed here and popped after the loop, so the transparent text
			// state does not leak into later drawing.
			Context.PushBlendState();
			Context.SetState(blendStateType.Interpolation | blendStateType.Transparent);

			var font = FontsCache.GetOrCreate(RendererConstants.DefaultFontName, labelSize);

			foreach (var nodePoint in EditorContext.SnappingCache.NodePoints)
			{
				var text = nodePoint.Node.DisplayId;
				if (string.IsNullOrWhiteSpace(text))
				{
					continue;
				}

				// The node point is cloned before conversion, so the model's own point is left
				// unchanged.
				var position = (Point3D)nodePoint.Node.Point.Clone();
				position = Editor.WorldToScreen(position);

				Editor.DrawTextExt((int)position.X, (int)position.Y, text, font, labelColor, Color.Transparent, ContentAlignment.BottomCenter, RotateFlipType.Rotate180FlipX, false);
			}

			Context.PopBlendState();
		}

		private void ApplySettings()
		{
			settings = EditorContext.Settings.GeneralSettings;

			labelSize = settings.LabelsSize;
			labelColor = settings.LabelsColor.Convert();
		}
	}
}
