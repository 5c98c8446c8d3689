/*
 * Draws mesh element and joint ID labels as screen text in the foreground pass. It uses the
 * calculator's analytical model, or the contours' model while contours are shown. Nothing is drawn
 * when contours hide elements, when extrude is on, or when no ID label option applies. With
 * deformed contours and a moved camera, labels are lifted by the cached element displacement.
 * Label size and colour are reread from the general settings on each drawing pass.
 */
using System;
using System.Drawing;
using devDept.Geometry;
using devDept.Graphics;
using MeshUtilities;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core.Application.Misc;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Rendering
{
	/// <summary>
	/// Renders the analytical model.
	/// </summary>
	internal sealed class AnalyticalModelCoreRenderer : BaseCoreRenderer
	{
		/// <summary>
		/// Defaults used until ApplySettings overwrites them on the first drawing pass.
		/// </summary>
		private float labelSize = 8;
		private Color labelColor = Color.Black;
		private GeneralSettings settings;

		public override void RenderForeground()
		{
			// IDs apply only while mesh or contours are visible and at least one ID option is on.
			var showIds = RenderOptions.ShowMesh || RenderOptions.ShowContours
				? RenderOptions.ShowMeshElementIdLabel || RenderOptions.ShowMeshJointIdLabel
				: false;

			var analyticalModel = AnalyticalModelCalculator?.AnalyticalModel;
			if (RenderOptions.ShowContours) analyticalModel = EditorContext.Contours.AnalyticalModel;

			if (RenderOptions.ShowContours && !RenderOptions.ContoursShowElements)
				return;
			if (showIds && !RenderOptions.Extrude && analyticalModel != null)
			{
				ApplySettings();
				// The blend state pushed here is restored by PopBlendState at the end of this
				// branch, so both calls stay paired.
				Context.PushBlendState();
				Context.SetState(stateType.turnDepthTestOn | stateType.turnDepthMaskOn | stateType.enableBlending | stateType.switchLightingOff);

				var font = FontsCache.GetOrCreate(RendererConstants.DefaultFontName, labelSize);
				var data = EditorContext.Contours.Data;
				// Deformed placement needs contour data and a camera moved from its default
				// position; otherwise labels stay flat at Z 0.
				var shift = RenderOptions.ShowContours && RenderOptions.ContoursShowDeformed && data != null && !Editor.IsCameraInDefaultPosition();
				var deformer = shift ? new ContoursDeformer(data, CalculateSymbolSize(), RenderOptions) : null;

				if (EditorContext.RenderOptions.ShowMeshElementIdLabel)
				{
					foreach (var element in analyticalModel.Elements)
					{
						if (element?.ShapeGeometry == null)
							continue;

						var text = $"{element.Id}";
						// Z is left at 0, and X and Y are rounded to ten decimals because
						// ApplyShift finds displacements by exact point key.
						var location = new Point3D(CoordinateRounding.RoundToTenDecimals(element.Center.X), CoordinateRounding.RoundToTenDecimals(element.Center.Y));
						ApplyShift(shift, data, deformer, location);

						var point = Editor.WorldToScreen(location);
						Editor.DrawTextExt((int)point.X, (int)point.Y, text, font, labelColor, Color.Transparent,
							ContentAlignment.MiddleCenter, RotateFlipType.Rotate180FlipX);
					}
				}

				if (EditorContext.RenderOptions.ShowMeshJointIdLabel)
				{
					foreach (var joint in analyticalModel.Joints)
					{
						var text = $"{joint.JointId}";
						var location = new Point3D(CoordinateRounding.RoundToTenDecimals(joint.Location.X), CoordinateRounding.RoundToTenDecimals(joint.Location.Y));
						ApplyShift(shift, data, deformer, location);

						var point = Editor.WorldToScreen(location);
						// Moves the joint label one pixel on each axis so its bottom-left corner
						// sits just off the joint.
						point.X++;
						point.Y++;

						Editor.DrawTextExt((int)point.X, (int)point.Y, text, font, labelColor, Color.Transparent,
							ContentAlignment.BottomLeft, RotateFlipType.Rotate180FlipX);
					}
				}

				Context.PopBlendState();
			}
		}

		#region private

		/// <summary>
		/// Changes the given point in place: Z becomes the deformed displacement plus the outline
		/// offset. Points with no cached displacement keep Z 0.
		/// </summary>
		private void ApplyShift(bool shift, ContoursDrawingData data, ContoursDeformer deformer, Point3D point)
		{
			if (shift)
			{
				var p = new MeldaZa.CoreAssets.Infrastructure.Data.Point3D(point.X, point.Y);
				if (data.ElementDisplacementValuesCache.TryGetValue(p, out var value))
					point.Z = deformer.Deform(value) + RendererConstants.ContourDeformedOutlineZ;
			}
		}

		private void ApplySettings()
		{
			settings = EditorContext.Settings.GeneralSettings;
			this.labelSize = settings.LabelsSize;
			this.labelColor = EyeshotHelper.Convert(settings.LabelsColor);
		}

		#endregion
	}
}
