using System;
using System.Drawing;
using System.Windows;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// Screen-space overlay drawing of an editor: the coordinate origin, the rubber line of moves and
    /// text boxes. Positions are screen pixels (as returned by WorldToScreen).
    /// </summary>
    public class DrawingHelper
    {
        public DrawingHelper(EyeshotEditor editor)
        {
            Editor = editor ?? throw new ArgumentNullException(nameof(editor));
        }

        private EyeshotEditor Editor { get; }

        /// <summary>
        /// Length (pixels) of the axes of the coordinate origin symbol.
        /// </summary>
        private const double CoordinateOriginSize = 40;

        /// <summary>
        /// Draws the X (red) and Y (green) axes at the world origin.
        /// </summary>
        public void DrawCoordinateOrigin()
        {
            var origin = Editor.WorldToScreen(new Point3D(0, 0, 0));
            var context = Editor.renderContext;
            context.SetLineSize(2f);
            context.SetColorWireframe(Color.Red);
            context.DrawLine(origin, new Point3D(origin.X + CoordinateOriginSize, origin.Y, 0));
            context.SetColorWireframe(Color.Green);
            context.DrawLine(origin, new Point3D(origin.X, origin.Y + CoordinateOriginSize, 0));
        }

        /// <summary>
        /// Draws the line from <paramref name="from"/> to <paramref name="to"/> with an arrow head of
        /// <paramref name="size"/> pixels at <paramref name="to"/>.
        /// </summary>
        public void DrawMoveIndicator(Point3D from, Point3D to, Color color, double size, float lineWidth, float arrowLineWidth)
        {
            if (from == null || to == null)
            {
                return;
            }

            var context = Editor.renderContext;
            context.SetColorWireframe(color);
            context.SetLineSize(lineWidth);
            context.DrawLine(from, to);
            var head = GetArrowHead(from, to, size);
            if (head != null)
            {
                context.SetLineSize(arrowLineWidth);
                context.DrawLine(to, head.Item1);
                context.DrawLine(to, head.Item2);
            }
        }

        /// <summary>
        /// Draws the text in a filled box with a border; <paramref name="position"/> is the corner (or
        /// edge) of the box named by <paramref name="alignment"/>.
        /// </summary>
        public void DrawTextInBorder(Point3D position, string text, ContentAlignment alignment, Thickness padding, Color background, Color foreground, Color border, Font font)
        {
            if (position == null || string.IsNullOrEmpty(text))
            {
                return;
            }

            var box = GetTextBox(position, MeasureText(text, font), alignment, padding);
            var context = Editor.renderContext;
            context.SetColorWireframe(background);
            context.DrawQuad(box);
            context.SetColorWireframe(border);
            context.SetLineSize(1f);
            context.DrawLineLoop(new[]
            {
                new Point3D(box.Left, box.Top, 0), new Point3D(box.Right, box.Top, 0),
                new Point3D(box.Right, box.Bottom, 0), new Point3D(box.Left, box.Bottom, 0)
            });
            Editor.DrawTextExt((int)(box.Left + padding.Left), (int)(box.Top + padding.Top), text, font, foreground, Color.Transparent, ContentAlignment.TopLeft, RotateFlipType.RotateNoneFlipNone);
        }

        /// <summary>
        /// The two ends of the arrow head at <paramref name="to"/> (wings at 30 degrees), null for a zero-length line.
        /// </summary>
        private static Tuple<Point3D, Point3D> GetArrowHead(Point3D from, Point3D to, double size)
        {
            var dx = from.X - to.X;
            var dy = from.Y - to.Y;
            var length = Math.Sqrt(dx * dx + dy * dy);
            if (length < 1e-9)
            {
                return null;
            }

            dx /= length;
            dy /= length;
            const double angle = Math.PI / 6;
            var cos = Math.Cos(angle);
            var sin = Math.Sin(angle);
            var left = new Point3D(to.X + size * (dx * cos - dy * sin), to.Y + size * (dx * sin + dy * cos), 0);
            var right = new Point3D(to.X + size * (dx * cos + dy * sin), to.Y + size * (-dx * sin + dy * cos), 0);
            return Tuple.Create(left, right);
        }

        /// <summary>
        /// The screen rectangle of a text box of the given text size placed by the alignment at the position.
        /// </summary>
        private static RectangleF GetTextBox(Point3D position, SizeF textSize, ContentAlignment alignment, Thickness padding)
        {
            var width = (float)(textSize.Width + padding.Left + padding.Right);
            var height = (float)(textSize.Height + padding.Top + padding.Bottom);
            float left = (float)position.X;
            float top = (float)position.Y;
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    left -= width / 2;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    left -= width;
                    break;
            }

            switch (alignment)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    top -= height / 2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    top -= height;
                    break;
            }

            return new RectangleF(left, top, width, height);
        }

        private static SizeF MeasureText(string text, Font font)
        {
            if (font == null)
            {
                return new SizeF(text.Length * 7f, 14f);
            }

            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                return graphics.MeasureString(text, font);
            }
        }
    }
}
