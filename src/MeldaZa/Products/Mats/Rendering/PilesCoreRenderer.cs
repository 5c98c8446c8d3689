/*
 * Draws a text label above each node that carries a temporary pile assignment, during the
 * foreground pass. The text depends on the selected category: label, ID, material or soil. Each
 * label is raised by half the pile length, converted into structure units, in world space. When
 * column labels are also shown and the node has a column, the label is lifted a further 1.5 label
 * sizes on screen. Labels are drawn only when piles and pile labels are shown, the view is not
 * extruded and no deformed contour is displayed.
 */
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using BoundingBoxData = MeldaZa.CoreAssets.Geometry.Data.BoundingBoxData;
using Localizer = MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.Products.Mats.Rendering
{
	internal sealed class PilesCoreRenderer : BaseCoreRenderer
	{
		private GeneralSettings settings;

		private float labelSize = 10;
		private Color labelColor = Color.Black;

		public override void RenderForeground()
		{
			if (!(RenderOptions.ShowPiles && RenderOptions.ShowPileLabels) || RenderOptions.Extrude || IsDeformedContourShown)
			{
				return;
			}

			var includeColumnLabel = RenderOptions.ShowColumns && RenderOptions.ShowColumnLabels;

			ApplySettings();

			Context.PushBlendState();
			Context.SetState(blendStateType.Interpolation | blendStateType.Transparent);

			var units = EditorContext.ProjectContext.Model.Units;
			var font = FontsCache.GetOrCreate(RendererConstants.DefaultFontName, labelSize);

			foreach (var nodePoint in EditorContext.SnappingCache.NodePoints)
			{
				// Nodes without a pile definition are skipped, so GetLabelContent always receives
				// a non-null definition.
				var definition = Project.TemporaryAssignments.GetPile(nodePoint.Node);
				if (definition == null)
				{
					continue;
				}

				var columnDefinition = Project.TemporaryAssignments.GetColumn(nodePoint.Node);
				var text = GetLabelContent(nodePoint.Node, definition);
				// A null or blank result, including one from an unmatched category or an unmapped
				// material, leaves the node without a label.
				if (string.IsNullOrWhiteSpace(text))
				{
					continue;
				}

				var pileGeometry = definition.PileGeometry;
				var pileLength = pileGeometry.DimensionA;
				// HType1 piles take their length from DimensionB; every other type uses
				// DimensionA.
				if (pileGeometry.PileType == PileType.HType1)
				{
					pileLength = pileGeometry.DimensionB;
				}

				// Worked example: a DimensionA of 600 in a millimetre pile unit with metres as the
				// structure unit becomes 0.6, so the label sits 0.3 above the node.
				pileLength = units.PilesDimensions.UnitSet.Convert(units.PilesDimensions.SelectedUnit, units.StructureDimensionAttributeSet.SelectedUnit, pileLength);

				var position = (Point3D)nodePoint.Node.Point.Clone();
				// This offset is applied before WorldToScreen, so it is in world units.
				position.Y += pileLength / 2;
				position = Editor.WorldToScreen(position);

				if (includeColumnLabel && columnDefinition != null)
				{
					// This shift is applied after WorldToScreen, so it is in screen pixels; a
					// label size of 10 moves the label 15 pixels to clear the column label at the
					// same node.
					position.Y += labelSize * 1.5;
				}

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

		private string GetLabelContent(NodeModel pile, PileDefinitionModel definition)
		{
			string result = null;

			switch (EditorContext.RenderOptions.SelectedPileTextCategory)
			{
				case ObjectTextCategory.Label:
				result = definition?.Label;
				break;

				case ObjectTextCategory.ID:
				result = pile.Assignments.DisplayPileId;
				break;

				case ObjectTextCategory.Material:

				// Only concrete, precast and steel have names; any other material gives null from
				// GetValueOrDefault, and the caller then skips the label.
				var kvp = new Dictionary<PileMaterialType, string>
				{
					{ PileMaterialType.Concrete, Localizer.Strings.StringConcrete},
					{ PileMaterialType.Precast, Localizer.Strings.StringPrecast},
					{ PileMaterialType.Steel, Localizer.Strings.StringSteel},
				};

				result = kvp.GetValueOrDefault(definition.PileMaterial);
				break;

				case ObjectTextCategory.Soil:
				result = definition?.Soil?.Label;
				break;
			}

			return result;
		}
	}
}
