using System.Collections.Generic;
using System.Drawing;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Rendering;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Slabs
{
    internal static partial class MatsSlabsHelper
    {
        /// <summary>
        /// Fills a slab outline while it is drawn or moved: a see-through fill in the border's
        /// colour, lighter for an opening. The outline is filled as a fan from its first vertex.
        /// </summary>
        private static void DrawSlabFill(Point3D[] vertices, IEditorContext editorContext, ObjectDrawContext drawContext, ShapeType shapeType)
        {
            if (vertices.Length < 3)
            {
                return;
            }

            var editor = editorContext.Editor;
            var renderContext = editor.renderContext;
            var border = drawContext == ObjectDrawContext.Moving ? RendererConstants.MoveSlabBorderColor : RendererConstants.ValidSlabBorderColor;
            renderContext.SetColorWireframe(Color.FromArgb(shapeType == ShapeType.Opening ? 24 : 64, border));

            var screen = new List<Point3D>();
            for (var i = 1; i < vertices.Length - 1; i++)
            {
                screen.Add(editor.WorldToScreen(vertices[0]));
                screen.Add(editor.WorldToScreen(vertices[i]));
                screen.Add(editor.WorldToScreen(vertices[i + 1]));
            }

            renderContext.DrawTriangles(screen);
        }
    }
}
