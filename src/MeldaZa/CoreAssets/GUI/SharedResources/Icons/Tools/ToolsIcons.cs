using System.Drawing;

namespace MeldaZa.CoreAssets.GUI.SharedResources.Icons.Tools
{
    /// <summary>
    /// The icons of the editing tools, in their plainest form: a framed 24 x 24 image for each tool.
    /// </summary>
    public static class ToolsIcons
    {
        public static Bitmap DrawPolygon => Create();

        public static Bitmap InsertCustomNode => Create();

        public static Bitmap InsertDiagonalGridLine => Create();

        public static Bitmap InsertHorizontalGridLine => Create();

        public static Bitmap InsertLine => Create();

        public static Bitmap InsertVerticalGridLine => Create();

        public static Bitmap ModifyGridLine => Create();

        public static Bitmap ModifyNode => Create();

        public static Bitmap ModifyShape => Create();

        public static Bitmap SplitShape => Create();

        private static Bitmap Create()
        {
            var bitmap = new Bitmap(24, 24);
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                graphics.DrawRectangle(Pens.DimGray, 2, 2, 19, 19);
            }

            return bitmap;
        }
    }
}
