/*
 * Draws a preview of the selected model objects shifted by a move offset, as they look while being
 * dragged. DrawOverlay draws selected slabs first, then piles, then columns, then nodes. Each
 * object is redrawn at its stored X and Y plus the offset's X and Y, with
 * ObjectDrawContext.Moving. Piles and columns come from the project's temporary assignments. Nodes
 * are drawn as a screen-space point, together with any pile or column assigned to them.
 */
using System.Linq;
using devDept.Eyeshot;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Columns;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Piles;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Model.Entities;

namespace MeldaZa.Products.Mats.Editor.ModelDisplay
{
    internal static class MatsModelDisplayHelper
    {
        /// <summary>
        /// The offset is added to each object's stored position; its Z is not used by any of the
        /// overlay helpers.
        /// </summary>
        public static void DrawOverlay(IEditorContext editorContext, MatsEditor editor, devDept.Geometry.Point3D change)
        {
            DrawSlabOverlay(editorContext, change);
            DrawPileOverlay(editorContext, editor, change);
            DrawColumnOverlay(editorContext, editor, change);
            DrawNodeOverlay(editorContext, editor, change);
        }

        private static void DrawNodeOverlay(IEditorContext editorContext, MatsEditor editor, devDept.Geometry.Point3D change)
        {
            foreach (var node in editorContext.Selection.Nodes.SelectedObjects)
            {
                // Only X and Y are taken from the node and the offset, so the preview location
                // does not carry the node's Z.
                var location = new devDept.Geometry.Point3D(node.Location.X + change.X, node.Location.Y + change.Y);
                var pileDefinitionModel = editorContext.ProjectContext.TemporaryAssignments.GetPile(node);
                // A node may have a pile, a column, both or neither assigned; each is drawn only
                // when the lookup returns one.
                if (pileDefinitionModel != null)
                {
                    MatsPilesHelper.DrawPile(location, pileDefinitionModel, editorContext, editor, editorContext.Editor.renderContext, ObjectDrawContext.Moving);
                }

                var columnDefinitionModel = editorContext.ProjectContext.TemporaryAssignments.GetColumn(node);
                if (columnDefinitionModel != null)
                {
                    MatsColumnsHelper.DrawColumn(location, columnDefinitionModel, editorContext, editor, editorContext.Editor.renderContext, ObjectDrawContext.Moving);
                }

                // The node marker is drawn last for each node, after its pile and column.
                DrawSingleNode(editorContext, location);
            }
        }

        private static void DrawPileOverlay(IEditorContext editorContext, MatsEditor editor, devDept.Geometry.Point3D change)
        {
            foreach (var node in editorContext.Selection.Piles.SelectedObjects)
            {
                var location = new devDept.Geometry.Point3D(node.Location.X + change.X, node.Location.Y + change.Y);
                var pileDefinitionModel = editorContext.ProjectContext.TemporaryAssignments.GetPile(node);

                MatsPilesHelper.DrawPile(location, pileDefinitionModel, editorContext, editor, editorContext.Editor.renderContext, ObjectDrawContext.Moving);
            }
        }

        private static void DrawColumnOverlay(IEditorContext editorContext, MatsEditor editor, devDept.Geometry.Point3D change)
        {
            foreach (var node in editorContext.Selection.Columns.SelectedObjects)
            {
                var location = new devDept.Geometry.Point3D(node.Location.X + change.X, node.Location.Y + change.Y);
                var columnDefinitionModel = editorContext.ProjectContext.TemporaryAssignments.GetColumn(node);
                MatsColumnsHelper.DrawColumn(location, columnDefinitionModel, editorContext, editor, editorContext.Editor.renderContext, ObjectDrawContext.Moving);
            }
        }

        private static void DrawSlabOverlay(IEditorContext editorContext, devDept.Geometry.Point3D change)
        {
            // Sorting by a bool descending puts Solid slabs first (true sorts above false), then
            // each group by SlabOrder ascending. For example, a non-solid slab with order 1 and
            // solid slabs with orders 3 and 2 are drawn as solid 2, solid 3, then non-solid 1.
            var list = editorContext.Selection.Slabs.SelectedObjects
                .OrderByDescending(item => item.Assignments.Type == ShapeType.Solid)
                .ThenBy(item => item.Assignments.SlabOrder).ToList();
            foreach (var item in list)
            {
                // The render points are built from the slab with the offset applied, using the
                // editor settings.
                var renderPoints = MatsSlabsHelper.GetRenderPoints(editorContext.Settings, item, change);
                MatsSlabsHelper.DrawSlab(renderPoints, editorContext, ObjectDrawContext.Moving, item.Assignments.Type);
            }
        }

        private static void DrawSingleNode(IEditorContext editorContext, devDept.Geometry.Point3D point)
        {
            // The node colour comes from the object settings.
            var renderColor = editorContext.Settings.ObjectsSettings.NodesColor.Convert();
            // The point is converted from world to screen coordinates before drawing, so the point
            // size of 5 below is applied to a screen-space point.
            point = editorContext.Editor.WorldToScreen(point);
            editorContext.Editor.renderContext.SetPointSize(5, true, false);
            editorContext.Editor.renderContext.SetColorMaterial(renderColor);
            editorContext.Editor.renderContext.DrawPoints(new devDept.Geometry.Point3D[] { point });
            editorContext.Editor.renderContext.DrawBufferedPoint(point);
        }
    }
}
