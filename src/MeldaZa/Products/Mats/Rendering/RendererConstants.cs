/*
 * Compile-time Z offsets, plus colours, line weights, sizes and font names, that the renderers and
 * editing tools share. Nothing here changes after type initialization. The Z values are consts, so
 * callers get them inlined. The colours are static readonly fields because System.Drawing.Color is
 * a struct and cannot be a const.
 */
using System.Drawing;

namespace MeldaZa.Products.Mats.Rendering
{
    /// <summary>
    /// Shared drawing values of the renderers and tools: the Z levels (and visual order) that keep
    /// the plan layers in order, and the colours, line sizes and fonts of the editing feedback.
    /// </summary>
    internal static class RendererConstants
    {
        // Z levels, bottom to top.
        public const double SolidsBaseZ = 0;
        /// <summary>
        /// The Z levels step by 0.01. A new layer needs a value strictly between its neighbours,
        /// for example 0.015 to sit between openings and mesh lines, or it will not keep its place.
        /// </summary>
        public const double OpeningsZ = 0.01;
        public const double MeshLinesZ = 0.02;
        public const double MeshOutlineZ = 0.03;
        public const double ContourDeformedOutlineZ = 0.04;
        public const double SelectedGridZ = 0.05;
        public const double ColumnsZ = 0.06;
        /// <summary>
        /// Piles share 0.06 with columns, so the Z level does not decide which of the two draws on
        /// top.
        /// </summary>
        public const double PilesZ = 0.06;
        public const double SelectedColumnsZ = 0.07;
        /// <summary>
        /// Selected piles and columns sit one step (0.07) above their unselected level, so a
        /// selection is drawn over the unselected ones.
        /// </summary>
        public const double SelectedPileZ = 0.07;
        public const double SpringsZ = 0.08;
        public const double RestraintsZ = 0.09;
        public const double PointLoadsZ = 0.1;
        public const double NodesZ = 0.11;
        /// <summary>
        /// The two foreground node levels sit above NodesZ (0.11), at 0.12 and 0.13.
        /// </summary>
        public const double NodesZForegroundLower = 0.12;
        public const double NodesZForegroundUpper = 0.13;
        /// <summary>
        /// This is the topmost level (0.14), even though its name has no Z suffix.
        /// </summary>
        public const double DynamicDimensions = 0.14;

        public const double LoadSizeMultiplier = 1;
        public const float LineWeightOne = 1f;

        public const string DefaultFontName = "Segoe UI";
        public const string VirtualMachineSafeFont = "Arial";
        public const float ContoursLegendItemFontSize = 9f;

        public const float HoveredNodeSize = 9f;
        public const float SelectionBoxBorderThickness = 1f;
        public const float AddColumnBorderThickness = 2f;
        public const float MoveColumnBorderThickness = 2f;
        public const float AddSlabBorderThickness = 2f;
        public const float MoveSlabBorderThickness = 2f;
        public const float AddGridLineThickness = 1f;
        public const float AlignNodesLineThickness = 1f;

        public static readonly Color HoveredNodeColor = Color.Orange;
        public static readonly Color NodesSelectionColor = Color.Red;
        public static readonly Color NodesBorderColor = Color.Black;
        public static readonly Color SelectedObjectHandleColor = Color.Red;
        public static readonly Color ObjectHandleFillColor = Color.White;
        public static readonly Color ObjectHandleBorderColor = Color.Black;
        public static readonly Color HoveredColumnBorderColor = Color.Orange;
        public static readonly Color HoveredSlabBorderColor = Color.Orange;
        /// <summary>
        /// An alpha of 96 out of 255 (about 38% opaque) lets the plan show through the column being
        /// added.
        /// </summary>
        public static readonly Color AddColumnFillColor = Color.FromArgb(96, Color.SteelBlue);
        public static readonly Color AddColumnBorderColor = Color.SteelBlue;
        public static readonly Color MoveColumnBorderColor = Color.DarkOrange;
        public static readonly Color AddSlabBorderColor = Color.SteelBlue;
        public static readonly Color MoveSlabBorderColor = Color.DarkOrange;
        public static readonly Color ValidSlabBorderColor = Color.Green;
        public static readonly Color InvalidSlabBorderColor = Color.Red;
        public static readonly Color AddGridLineColor = Color.SteelBlue;
        public static readonly Color AlignNodesLineColor = Color.DarkOrange;
        /// <summary>
        /// An alpha of 48 (about 19% opaque) keeps the selection box fill faint, while its border
        /// uses the full colour.
        /// </summary>
        public static readonly Color SelectionBoxFillColor = Color.FromArgb(48, Color.DodgerBlue);
        public static readonly Color SelectionBoxBorderColor = Color.DodgerBlue;
        /// <summary>
        /// This is an opaque, very light yellow given as red, green and blue, with full alpha.
        /// </summary>
        public static readonly Color CursorTextBoxBackgroundColor = Color.FromArgb(255, 255, 225);
        public static readonly Color CursorTextBoxBorderColor = Color.Gray;
        public static readonly Color MeshLineColor = Color.Gray;
        public static readonly Color ContoursColor = Color.Black;
        public static readonly Color ContoursElementOutlineColor = Color.DimGray;
        public static readonly Color ContoursLegendTextColor = Color.Black;
    }
}
