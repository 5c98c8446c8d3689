/*
 * Gives a size scale for the scene: the larger of width and height of the grid box joined with the
 * model's object box.
 */
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;

using System;

namespace MeldaZa.Products.Mats.Rendering
{
  internal static class RenderingHelper
  {
    public static double CalculateDimension(BoundingBoxData gridBB, MatsModel model)
    {
      // Without objects the grid box is joined with itself, so the result is the grid's own larger
      // side.
      var objectsBoundingBox = model.HasAnyObjects() ? model.ModelBoundingBox.GetBoundingBox() : gridBB;
      var bb = Core.Application.Misc.BoundingBoxHelper.BoundingBoxUnion(gridBB, objectsBoundingBox);
      double dimension = Math.Max(bb.Width, bb.Height);

      return dimension;
    }
  }
}
