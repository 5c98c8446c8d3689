/*
 * Builds outline point lists for pile cross-sections centred on a given point. Round piles go
 * through EyeshotHelper.ConstructRegularPolygon with w / 2. Square and rectangular piles become
 * rectangles. H piles become a 13-point H outline, or a plain rectangle when the walls fill the
 * width or the middle band fills the height. The PileGeometry overload maps DimensionA to D onto
 * w, h, t1 and t2. The rectangle and H outlines repeat their first point at the end.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using devDept.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using Drafting;

namespace GeometryModel
{
    internal static class PilePointFactory
    {
        #region Public methods

        /// <summary>
        /// Returns pile shapes points
        /// </summary>
        /// <param name="pileType"></param>
        /// <param name="center"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        public static List<Point3D> GetPilePoints(PileType pileType, Point3D center, double w, double h, double t1, double t2)
        {
            switch (pileType)
            {
                case PileType.Round:
                    return EyeshotHelper.ConstructRegularPolygon(center, w / 2, 40, 0, true);
                case PileType.Square:
                case PileType.Rectangular:
                    // Square piles use w for both sides; rectangular piles are h wide (along x) by
                    // w tall (along y), so w (DimensionA) is the height.
                    var sizeX = (pileType == PileType.Square) ? w : h;
                    var sizeY = w;

                    return CreateRectanglePoints(center, sizeX, sizeY);
                case PileType.HType1:
                case PileType.HType2:
                    var width = w;
                    var height = h;
                    var thickness = t1;
                    var flange = t2;
                    var xr = width / 2;
                    var yr = height / 2;

                    // horizontal is true when the two walls of width t1 together span the whole
                    // width, within 0.001. vertical is true when the middle band of depth t2 is
                    // shorter than the full height. The H outline is built only when the walls
                    // leave a gap and the band leaves notches; e.g. w 300, h 300, t1 20, t2 15
                    // gives notches 142.5 deep at top and bottom.
                    var horizontal = Math.Abs(2 * thickness - width) <= 0.001;
                    var vertical = Math.Abs(flange - height) > 0.001;
                    if (!horizontal && vertical)
                    {
                        var offset = (height - flange) / 2;

                        // Traced counterclockwise from the top-left corner: down the left wall,
                        // through the bottom notch, up the right wall, back through the top notch,
                        // and ending on the start point.
                        var pts = new List<Point3D>
                        {
                            center + new Vector3D(-xr, yr),
                            center + new Vector3D(-xr, -yr),
                            center + new Vector3D(-xr + thickness, -yr),
                            center + new Vector3D(-xr + thickness, -yr + offset),
                            center + new Vector3D(xr - thickness, -yr + offset),
                            center + new Vector3D(xr - thickness, -yr),
                            center + new Vector3D(xr, -yr),
                            center + new Vector3D(xr, yr),
                            center + new Vector3D(xr - thickness, yr),
                            center + new Vector3D(xr - thickness, yr - offset),
                            center + new Vector3D(-xr + thickness, yr - offset),
                            center + new Vector3D(-xr + thickness, yr),
                            center + new Vector3D(-xr, yr),
                        };

                        // HType2 is the same outline turned by −90 degrees about the centre with
                        // EyeshotHelper.Rotate, so its walls run horizontally.
                        if (pileType == PileType.HType2)
                        {
                            for (var i = 0; i < pts.Count; i++)
                            {
                                pts[i] =
                                    EyeshotHelper.Rotate(pts[i], center, -90);
                            }
                        }

                        return pts;
                    }

                    // When the H degenerates, HType1 gives a w-by-h rectangle and HType2 gives the
                    // turned h-by-w rectangle, matching the rotation used for the full outline.
                    if (pileType == PileType.HType1)
                        return CreateRectanglePoints(center, width, height);

                    return CreateRectanglePoints(center, height, width);
            }

            // Reached only for a PileType that no case handles, since every handled case returns.
            throw new ArgumentOutOfRangeException();
        }

        public static List<Point3D> GetPilePoints(Point3D position, PileGeometry newPile)
        {
            return GetPilePoints(newPile.PileType, position, newPile.DimensionA, newPile.DimensionB, newPile.DimensionC,
                newPile.DimensionD);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Corners run counterclockwise from the bottom-left, with the first corner repeated to
        /// close the ring; e.g. width 4 and height 2 about the origin give (−2,−1), (2,−1), (2,1),
        /// (−2,1), (−2,−1).
        /// </summary>
        public static List<Point3D> CreateRectanglePoints(Point3D center, double width, double height)
        {
            var x = width / 2;
            var y = height / 2;
            return new List<Point3D>
            {
                center + new Vector3D(-x, -y),
                center + new Vector3D(x, -y),
                center + new Vector3D(x, y),
                center + new Vector3D(-x, y),
                center + new Vector3D(-x, -y)
            };
        }
        #endregion
    }
}
