/*
 * Draws the rubber-band selection rectangle while the user drags in the editor. Mouse positions
 * are flipped to bottom-up pixel coordinates, ordered into a minimum and a maximum corner, and
 * clamped inside the active viewport frame. The box is then filled with an inverting blend and
 * outlined with a stippled border, and the filled rectangle is returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Geometry;
using devDept.Graphics;
using Point = System.Drawing.Point;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Core
{
    internal static class ToolsHelper
    {
        public static RectangleF DrawSelectionBox(Point initialPosition, Point currentPosition, MatsEditor editor,
            RenderContextBase renderContext, IViewportsRenderer renderer)
        {
            // Mouse Y counts down from the top in device-independent units, while drawing counts
            // up from the bottom in pixels; with ActualHeight 500 and DpiScaleY 1.5, height is 750
            // and a mouse Y of 100 becomes 650.
            int height = (int) (editor.ActualHeight * editor.DpiScaleY);

            Point p1 = new Point(initialPosition.X, height - initialPosition.Y);
            Point p2 = new Point(currentPosition.X, height - currentPosition.Y);

            // After this, p1 holds the lower-left corner and p2 the upper-right corner, whichever
            // way the user dragged.
            NormalizeBox(ref p1, ref p2);

            // The frame is read as left, bottom, width and height: x and w are the left and right
            // edges, h is the bottom and y is the top, and the box is kept one pixel inside them;
            // with a frame of 0, 0, 800, 600, p2 is capped at 799, 599 and p1 raised to at least
            // 1, 1.
            int[] Frame = editor.ActiveViewport.GetViewFrame();
            int x = Frame[0];
            int y = Frame[1] + Frame[3];
            int w = x + Frame[2];
            int h = Frame[1];

            if (p2.X > w - 1)
            {
                p2.X = w - 1;
            }

            if (p2.Y > y - 1)
            {
                p2.Y = y - 1;
            }

            if (p1.X < x + 1)
            {
                p1.X = x + 1;
            }

            if (p1.Y < h + 1)
            {
                p1.Y = h + 1;
            }

            // The inverting blend state is pushed before the fill and popped after it, so the
            // border and any later drawing use the earlier blend.
            renderContext.PushBlendState();
            renderContext.SetState(blendStateType.BlendBlackAndWhite_InvertedBackColor);

            renderContext.SetColorWireframe(RendererConstants.SelectionBoxFillColor);
            renderContext.SetLineSizeExt(RendererConstants.SelectionBoxBorderThickness);

            int wdt = p2.X - p1.X;
            int hgt = p2.Y - p1.Y;

            // The fill starts one pixel inside p1 and is one pixel shorter each way, so it ends at
            // p2 and leaves p1's edges for the border.
            var rectangle = new RectangleF(p1.X + 1, p1.Y + 1, wdt - 1, hgt - 1);
            renderContext.DrawQuad(rectangle);
            renderContext.PopBlendState();

            DrawSelectionBoxBorder(p1, p2, editor, renderContext);

            renderer.InvalidateCurrent();

            return rectangle;
        }

        private static void NormalizeBox(ref Point point1, ref Point point2)
        {
            int minX = Math.Min(point1.X, point2.X);
            int minY = Math.Min(point1.Y, point2.Y);
            int maxX = Math.Max(point1.X, point2.X);
            int maxY = Math.Max(point1.Y, point2.Y);

            point1.X = minX;
            point1.Y = minY;
            point2.X = maxX;
            point2.Y = maxY;
        }

        private static void DrawSelectionBoxBorder(Point point1, Point point2, MatsEditor editor,
            RenderContextBase renderContext)
        {
            renderContext.SetColorWireframe(RendererConstants.SelectionBoxBorderColor);
            // Stippling is switched on only for the border and switched off at the end, so it does
            // not carry over to other lines drawn with this context.
            renderContext.SetLineStipple(1, 0x0F0F, editor.Viewports[0].Camera);
            renderContext.EnableLineStipple(true);

            int x1 = point1.X;
            int x2 = point2.X;

            // Under Direct3D the vertical edges are drawn one pixel further right.
            if (renderContext.IsDirect3D)
            {
                x1++;
                x2++;
            }

            // The eight points give the four edges as start and end pairs.
            var points = new List<Point3D>(new[]
            {
                new Point3D(x1, point1.Y), new Point3D(point2.X, point1.Y), new Point3D(x2, point1.Y),
                new Point3D(x2, point2.Y), new Point3D(x2, point2.Y), new Point3D(x1, point2.Y),
                new Point3D(x1, point2.Y), new Point3D(x1, point1.Y)
            });

            renderContext.DrawLines(points.ToArray());

            renderContext.EnableLineStipple(false);
        }
    }
}
