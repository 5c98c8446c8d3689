/*
 * Holds one static readonly HelpID for each editing tool, each built from a string that matches
 * the field's name.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// The help topics of the editing tools.
    /// </summary>
    public static class HelpIdentifiers
    {
        /// <summary>
        /// The HelpID holds the string, not the field name, so renaming a field keeps the old
        /// identifier unless the string is changed too.
        /// </summary>
        public static readonly HelpID ToolDrawLinearObject = new HelpID("ToolDrawLinearObject");
        public static readonly HelpID ToolDrawPolygon = new HelpID("ToolDrawPolygon");
        public static readonly HelpID ToolInsertCustomNode = new HelpID("ToolInsertCustomNode");
        /// <summary>
        /// Diagonal, horizontal and vertical grid line insertion each get their own topic, and
        /// changing a grid line has a separate one.
        /// </summary>
        public static readonly HelpID ToolInsertDiagonalGridLine = new HelpID("ToolInsertDiagonalGridLine");
        public static readonly HelpID ToolInsertHorizontalGridLine = new HelpID("ToolInsertHorizontalGridLine");
        public static readonly HelpID ToolInsertVerticalGridLine = new HelpID("ToolInsertVerticalGridLine");
        public static readonly HelpID ToolModifyGridLine = new HelpID("ToolModifyGridLine");
        public static readonly HelpID ToolModifyNode = new HelpID("ToolModifyNode");
        public static readonly HelpID ToolModifyShape = new HelpID("ToolModifyShape");
        public static readonly HelpID ToolSplitPolygon = new HelpID("ToolSplitPolygon");
    }
}
