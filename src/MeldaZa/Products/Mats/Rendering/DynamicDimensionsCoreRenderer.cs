/*
 * Draws two size labels for the current selection in the editor foreground: one beside the right
 * edge of the selection's bounding box and one under its bottom edge. RenderForeground returns
 * before touching any state unless DynamicDimensionsRenderer allows display for the selection. It
 * then refreshes the font, computes the box and brackets all drawing in a pushed blend state. For
 * each edge, ShouldShow tests the length in the project's display units, and FormatDimensionValue
 * builds the text. DrawLabel projects a world point to screen pixels and draws the text in the
 * colour held by the shared parameters object.
 */
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;

using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;

using System.Drawing;
using System.Linq;

namespace MeldaZa.Products.Mats.Rendering
{
  internal sealed class DynamicDimensionsCoreRenderer : BaseCoreRenderer
  {
    #region Fields

    /// <summary>
    /// Only its Color is read here; the object is created once and reused for every frame.
    /// </summary>
    private readonly DynamicDimensionsRenderer.DynamicDimensionsParameters parameters = new DynamicDimensionsRenderer.DynamicDimensionsParameters();

    /// <summary>
    /// Null until ApplySettings runs, so ApplySettings must come before any DrawLabel call.
    /// </summary>
    private Font font;

    #endregion

		#region Public Methods

		public override void RenderForeground()
		{
			// Returning before PushBlendState keeps the push and pop below balanced.
			if( !DynamicDimensionsRenderer.ShouldDisplayDynamicDimensions(EditorContext.Selection) )
			{
				return;
			}

			ApplySettings();

			BoundingBoxData selectionBoundingBox = DynamicDimensionsRenderer.CalculateSelectionBoundingBox(EditorContext.Selection);

			Context.PushBlendState();
			Context.SetState(blendStateType.AlphaBlendBin);

			// Length of the right edge, from bottom-right to top-right corner; it is labelled next
			// to that edge.
			var gridXDimension = selectionBoundingBox.BottomRight.Convert(0).DistanceTo(selectionBoundingBox.TopRight.Convert(0));
			if(ShouldShow(Project, gridXDimension))
			{
				// The false argument shifts this label rightward, away from the right edge.
				var labelXLocation = selectionBoundingBox.RightEdge.CalculateCenter().Convert(0) + CalculateTotalOffset(false);

				DrawLabel(labelXLocation, ContentAlignment.MiddleLeft, FormatDimensionValue(Project, gridXDimension));
			}

			var gridYDimension = selectionBoundingBox.BottomLeft.Convert(0).DistanceTo(selectionBoundingBox.BottomRight.Convert(0));
			if (ShouldShow(Project, gridYDimension))
			{
				// The true argument shifts this label downward, below the bottom edge.
				var labelYLocation = selectionBoundingBox.BottomEdge.CalculateCenter().Convert(0) + CalculateTotalOffset(true);

				DrawLabel(labelYLocation, ContentAlignment.TopCenter, FormatDimensionValue(Project, gridYDimension));
			}

			Context.PopBlendState();
		}

    #endregion

    #region Private Methods

		public static bool ShouldShow(IProjectContext project, double dimension)
    {
			var unitsData = project.Model.Units.StructureDimensionAttributeSet;

			// NOTE: if value after formatting is 0 than no need to render it (e.g. 3E-16)
			var formattedValue = unitsData.UnitValueFormatter.CreateDisplayValue(dimension);
			// Reads the formatted text back as a number using the current culture; a non-positive
			// result hides the label.
			if( double.TryParse( formattedValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out double formattedDimensionNumber ) )
			{
				return formattedDimensionNumber > 0;
			}

			// Text that cannot be parsed as a number is still shown.
			return true;
		}

    private static string FormatDimensionValue(IProjectContext project, double dimension)
    {
      var unitsData = project.Model.Units.StructureDimensionAttributeSet;

      string unitSymbol = unitsData.SelectedUnit.UnitSymbol.Symbol;
      string unitValue = unitsData.UnitValueFormatter.CreateDisplayValue(dimension);
      // The value and symbol are joined with a single space, e.g. "12.5" and "m" give "12.5 m"
      // once trailing zeroes are trimmed.
      string unitValueTrimmed = unitValue.TruncateTrailingZeroes();

      string formattedOutput = unitValueTrimmed + " " + unitSymbol;

      return formattedOutput;
    } 

    private void ApplySettings()
    {
      // With no editor, hardware acceleration is assumed and the default font is used.
      bool hardwareAccelerationOn = Editor?.IsHardwareAccelerated ?? true;
			string fontName = hardwareAccelerationOn
				? RendererConstants.DefaultFontName
				: RendererConstants.VirtualMachineSafeFont;

			font = FontsCache.GetOrCreate(fontName, EditorContext.Settings.GeneralSettings.LabelsSize);
    }

    private Point3D CalculateTotalOffset(bool isHorizontal)
    {
      const double symbolSizePercentage = 0.045;

      double symbolSize = CalculateSymbolSize(symbolSizePercentage);

      // NOTE: calculate the baseOffset - where the render will have to start from
      var baseOffset = DynamicDimensionsRenderer.CalculateBaseOffset(EditorContext.Selection, EditorContext, isHorizontal);

      // Worked example: a symbol size of 0.5 gives an offset of 1, which the 1.2 factor below
      // turns into a 1.2 unit shift on top of the base offset.
      double offset = 2 * symbolSize;

      var positionOffset = isHorizontal
        ? new Point3D(0, -offset)
        : new Point3D(offset, 0);

      return baseOffset + ( positionOffset * 1.2 );
    }

    private void DrawLabel(Point3D point, ContentAlignment alignment, string labelText)
    {
      var screenPoint = Editor.WorldToScreen(point);

      // Screen coordinates are truncated toward zero, not rounded, before drawing.
      int x = (int)screenPoint.X;
      int y = (int)screenPoint.Y;

      Editor.DrawTextExt(
        x,
        y,
        labelText,
        font,
        parameters.Color,
        Color.Transparent,
        alignment,
        RotateFlipType.Rotate180FlipX,
        false);
    }



    #endregion
  }
}
