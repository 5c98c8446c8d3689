/*
 * Draws text labels beside model nodes that carry spring labels, DZ/RX/RY restraints or slaved
 * degrees of freedom. RenderForeground stops early when the render options turn these off.
 * Otherwise it reloads font and colour from the general settings and refreshes the shared size
 * parameters from the current symbol size. Then, inside a pushed blend state, it labels each
 * qualifying node. Each label's world offset is derived from those size parameters so the text
 * sits beside the matching restraint symbol. DrawText projects it to screen and draws it.
 */
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;

using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;

using System;
using System.Linq;
using System.Drawing;

namespace MeldaZa.Products.Mats.Rendering
{
  internal sealed class RestraintsCoreRenderer : BaseCoreRenderer
  {
    #region Fields

    /// <summary>
    /// Filled in place by CalculateSizeParameters each frame; every label offset reads from it, so
    /// it must be refreshed before drawing.
    /// </summary>
    private readonly RestraintsRenderer.RestraintsSizeParameters sizeParameters = new RestraintsRenderer.RestraintsSizeParameters();

    /// <summary>
    /// These defaults are overwritten by ApplySettings before any label is drawn.
    /// </summary>
    private float labelSize = 8;
    private Color labelColor = Color.Black;
    private Font font;

    private const string DzText = "Dz";
    private const string RxText = "Rx";
    private const string RyText = "Ry";

    #endregion

    #region Public Methods

    public override void RenderForeground()
    {
      if (!RenderOptions.ShowNodes || ( !RenderOptions.ShowSlavedAndFixed && !RenderOptions.ShowSprings ) || IsExtrudeOrMeshOrContours)
      {
        return;
      }

      ApplySettings();
      CalculateSizeParameters();

      Context.PushBlendState();
      Context.SetState( blendStateType.AlphaBlendBin );

      // A node qualifies with a spring label, a restraint or a slaved entry; the Dz, Rx and Ry
      // steps still filter by their own degree of freedom.
      var nodesWithRestraints = EditorContext.ProjectContext.Model.Nodes.Where(HasAnyRestraintsAssigned).ToList();

	    bool showSprings = EditorContext.RenderOptions.ShowSprings;

	    if( EditorContext.RenderOptions.ShowRestraintLabels )
	    {
		    foreach( var node in nodesWithRestraints )
		    {
					if (showSprings)
					{
						DrawSpringLabel(node);
					}
			    // The Dz, Rx and Ry steps each check ShowSlavedAndFixed themselves, so with only
			    // springs shown they draw nothing.
			    DrawDzLabel(node);
			    DrawRxLabel(node);
			    DrawRyLabel(node);
		    }
      }

      Context.PopBlendState();
    }

    #endregion

    #region Private Methods

    private void ApplySettings()
    {
      GeneralSettings generalSettings = EditorContext.Settings.GeneralSettings;

      labelSize = generalSettings.LabelsSize;
      labelColor = generalSettings.LabelsColor.Convert();
      font      = FontsCache.GetOrCreate(RendererConstants.DefaultFontName, labelSize);
    }

    private void DrawSpringLabel(NodeModel node)
    {
      if (string.IsNullOrEmpty(node.Assignments.NodalSpringLabel))
      {
        return;
      }

      // Diagonal of the spring symbol, e.g. height 3 and width 4 give 5, placing the label at (5,
      // -4) from the node.
      double centerHypotenuse = Math.Sqrt(sizeParameters.SpringHeight * sizeParameters.SpringHeight + sizeParameters.SpringWidth * sizeParameters.SpringWidth);
      var offset = new Point3D(centerHypotenuse, -0.8 * centerHypotenuse);

      var position = node.Point + offset;
	    DrawText(position, ContentAlignment.MiddleLeft, RotateFlipType.Rotate180FlipX, node.Assignments.NodalSpringLabel);
    }

    private void DrawDzLabel(NodeModel node)
    {
      if (!RenderOptions.ShowSlavedAndFixed)
      {
        return;
      }

      if(!node.Assignments.Restraints.Contains(RestraintType.DZ) && !node.Assignments.SlavedNodes.Any(item => item.Slave == DegreeOfFreedom.DZ))
      {
        return;
      }

      // This reduces to the arrow head height times the square root of 2, e.g. 1 gives about
      // 1.414, so the label sits that far below and left of the node.
      double offset = Math.Sqrt(sizeParameters.DzArrowHeadHeight * 2* 2* sizeParameters.DzArrowHeadHeight/2);
      var position = new Point3D(- offset, -offset);

      var nodePosition = node.Point + position;

	    // A true DZ restraint takes precedence; otherwise the label of the first slaved entry for
	    // DZ is used, which the check above guarantees exists.
	    string label = node.Assignments.Restraints.Contains(RestraintType.DZ)
		    ? DzText
		    : node.Assignments.SlavedNodes.First(n => n.Slave == DegreeOfFreedom.DZ).Label;
			DrawText(nodePosition, ContentAlignment.TopRight, RotateFlipType.Rotate180FlipX, label);
    }

    private void DrawRxLabel(NodeModel node)
    {
      if (!RenderOptions.ShowSlavedAndFixed)
      {
        return;
      }

      if (!node.Assignments.Restraints.Contains(RestraintType.RX) && !node.Assignments.SlavedNodes.Any(item => item.Slave == DegreeOfFreedom.RX))
      {
        return;
      }

      // Worked example: line length 10 and arrow head height 1 give 0.5 × (10 − 2 + 0.25) = 4.125,
      // and the offset below becomes 2 + 2.0625 = 4.0625.
      double offsetToLineMiddle = 0.5 * ( sizeParameters.MainLineLength - 2 * sizeParameters.ArrowHeadHeight + 0.25 * sizeParameters.ArrowHeadHeight );
      double offset = sizeParameters.ArrowHeadHeight * 2 + offsetToLineMiddle / 2;

      // RX labels run along X at that distance, lifted by LabelOffset in Y.
      var position = new Point3D( offset, sizeParameters.LabelOffset );

      var nodePosition = node.Point + position;

	    string label = node.Assignments.Restraints.Contains(RestraintType.RX)
		    ? RxText
		    : node.Assignments.SlavedNodes.First(n => n.Slave == DegreeOfFreedom.RX).Label;
	    DrawText(nodePosition, ContentAlignment.BottomLeft, RotateFlipType.Rotate180FlipX, label);
    }

    private void DrawRyLabel(NodeModel node)
    {
      if (!RenderOptions.ShowSlavedAndFixed)
      {
        return;
      }

      if (!node.Assignments.Restraints.Contains(RestraintType.RY) && !node.Assignments.SlavedNodes.Any(item => item.Slave == DegreeOfFreedom.RY))
      {
        return;
      }

      double offsetToLineMiddle = 0.5 * ( sizeParameters.MainLineLength - 2 * sizeParameters.ArrowHeadHeight + 0.25 * sizeParameters.ArrowHeadHeight );
      double offset = sizeParameters.ArrowHeadHeight * 2 + offsetToLineMiddle / 2;

      // Mirrors the RX placement onto the Y axis, shifted left by LabelOffset, and the text is
      // drawn with a 90 degree rotation.
      var position = new Point3D( - sizeParameters.LabelOffset, offset );

      var nodePosition = node.Point + position;

	    string label = node.Assignments.Restraints.Contains(RestraintType.RY)
		    ? RyText
		    : node.Assignments.SlavedNodes.First(n => n.Slave == DegreeOfFreedom.RY).Label;
	    DrawText(nodePosition, ContentAlignment.BottomRight, RotateFlipType.Rotate90FlipX, label);
    }

		
		private void DrawText(Point3D position, ContentAlignment alignment, RotateFlipType rotation, string text)
    {
      var screenPosDz = Editor.WorldToScreen(position);

      // Screen coordinates are truncated toward zero before drawing.
      int xCoord = (int) screenPosDz.X;
      int yCoord = (int) screenPosDz.Y;

      Editor.DrawTextExt(
        xCoord,
        yCoord,
        text,
        font,
        labelColor,
        Color.Transparent,
        alignment,
        rotation,
        false );
    }

    private bool HasAnyRestraintsAssigned(NodeModel node)
    {
      var assign = node.Assignments;
      return !string.IsNullOrEmpty( node.Assignments.NodalSpringLabel )
        || assign.Restraints.Any()
        || assign.SlavedNodes.Any();
    }

    private void CalculateSizeParameters()
    {
      const double symbolSizePercentage = 0.045;

      double symbolSize = CalculateSymbolSize( symbolSizePercentage );

      // The symbol size is 4.5 % of the reference size given by the base class.
      RestraintsRenderer.CalculateSizeParameters(EditorContext, sizeParameters, EditorContext.RenderOptions, symbolSize);
    }

    #endregion
  }
}
