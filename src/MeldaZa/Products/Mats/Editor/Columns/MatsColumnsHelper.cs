/*
 * Draws the column preview and outline in the editor, computes column outlines in world space, and
 * records a placed column in the model. DrawColumn first works out the column size, converting
 * units when needed. It then sends the work to the rectangle or round path. Each path projects
 * world points to the screen and draws a solid fill only when the camera passes the top-view check
 * and the draw is not a hover. It always draws a border, whose colour and thickness come from the
 * draw context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Viewports.API;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;
using Point3D = devDept.Geometry.Point3D;
using Vector3D = devDept.Geometry.Vector3D;

namespace MeldaZa.Products.Mats.Editor.Columns
{
    /// <summary>
    /// Helper class for the columns editor.
    /// </summary>
    internal static class MatsColumnsHelper
    {
        /// <summary>
        /// Redraws columns and columns extruded models.
        /// </summary>
        /// <param name="renderer">MATS renderer.</param>
        public static void RedrawAfterColumnChange(IViewportsRenderer renderer)
        {
            // Columns are redrawn first and the extruded models are rendered after them.
            renderer.RedrawColumns(true);
            renderer.ExtrudedModelRenderer.Render();
        }

        /// <summary>
        /// Adds the new column to <see cref="MatsModel.Nodes"/> and <see cref="MatsModel.ColumnDefinitions"/>.
        /// </summary>
        public static void AddNewColumnToEditor(MatsModel model, ColumnDefinitionModel column, NodeModel node, int? columnId = null)
        {
            // The definition is set on the node before the id, and the node is added to the model
            // even when a definition with the same label already exists.
            node.Assignments.ColumnDefinition = column;
            if (!columnId.HasValue)
            {
                // With no id given, a fresh id is taken from the model; callers placing many
                // columns pass their own incrementing id instead.
                columnId = model.GetNewColumnId();
            }

            node.Assignments.ColumnId = columnId.Value;
            // Definitions are matched by label only, so a second definition with an equal label is
            // not added, and the node keeps a reference to the instance passed in.
            if (model.ColumnDefinitions.Any(item => item.Label.Equals(column.Label)) == false)
            {
                model.ColumnDefinitions.Add(column);
            }

            model.Nodes.Add(node);
        }

        /// <summary>
        /// Draws the column.
        /// </summary>
        public static void DrawColumn(Point3D center, ColumnDefinitionModel currentColumn, IEditorContext editorContext, MatsEditor editor, RenderContextBase renderContext, ObjectDrawContext drawContext, int? circleVerticiesCount = null)
        {
            // Any null argument makes the call draw nothing; drawContext is an enum and cannot be
            // null.
            if (center == null || currentColumn == null || editorContext == null || editor == null || renderContext == null)
            {
                return;
            }

            (double columnWidth, double columnHeight) = GetColumnDimensions(!editorContext.ProjectContext.Model.Units.StructureDimensionAttributeSet.SelectedUnit.UnitCode.Equals(editorContext.ProjectContext.Model.Units.ColumnXDim.SelectedUnit.UnitCode), editorContext, currentColumn);
            if (currentColumn.Type == ColumnType.Rectangle)
            {
                DrawRectangleColumn(columnWidth, columnHeight, center, editor, renderContext, drawContext, editorContext);
            }
            else
            {
                // Round columns use only the converted Y dimension, treated as the diameter.
                DrawRoundColumn(columnHeight, center, editor, renderContext, drawContext, circleVerticiesCount, editorContext);
            }
        }

        /// <summary>
        /// Gets column geometry.
        /// </summary>
        public static Point2D GetColumnGeometry(IEditorContext editorContext, ColumnDefinitionModel column)
        {
            // Unlike GetColumnDimensions, this always converts, even when the units already match.
            var unitConverter = editorContext.ProjectContext.Model.Units.StructureDimensionAttributeSet.UnitSet;
            var columnWidth = unitConverter.Convert(editorContext.ProjectContext.Model.Units.ColumnXDim.SelectedUnit,
                editorContext.ProjectContext.Model.Units.StructureDimensionAttributeSet.SelectedUnit,
                column.XDimension);
            var columnHeight = unitConverter.Convert(editorContext.ProjectContext.Model.Units.ColumnYDim.SelectedUnit,
                editorContext.ProjectContext.Model.Units.StructureDimensionAttributeSet.SelectedUnit,
                column.YDimension);

            // X carries the width and Y the height, both in the structure dimension unit.
            return new Point2D(columnWidth, columnHeight);
        }

        /// <summary>
        /// Gets column points.
        /// </summary>
        public static List<Point3D> GetColumnPoints(ColumnType columnType, Point3D center, Point2D geometry)
        {
            double columnWidth = geometry.X;
            double columnHeigth = geometry.Y;

            switch (columnType)
            {
                case ColumnType.Round:
                    // The round outline uses a fixed 40 sides and a radius of half the Y value;
                    // the width is ignored.
                    return CoreAssets.GUI.DesktopControls.Editor.Core.EyeshotHelper.ConstructRegularPolygon(center, columnHeigth / 2, 40, 0, true);
                case ColumnType.Rectangle:
                    var topLeft = new Point3D(center.X - columnWidth / 2, center.Y + columnHeigth / 2);
                    var topRight = new Point3D(center.X + columnWidth / 2, center.Y + columnHeigth / 2);
                    var bottomLeft = new Point3D(center.X - columnWidth / 2, center.Y - columnHeigth / 2);
                    var bottomRight = new Point3D(center.X + columnWidth / 2, center.Y - columnHeigth / 2);
                    // The rectangle is returned as a closed loop of five points. For example,
                    // center (0,0) and geometry (2,4) give (-1,2), (1,2), (1,-2), (-1,-2), (-1,2).
                    return new List<Point3D>() { topLeft, topRight, bottomRight, bottomLeft, topLeft };
                default:
                    // Any column type other than Round or Rectangle throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static void DrawRectangleColumn(double columnWidth, double columnHeight, Point3D center, MatsEditor editor, RenderContextBase renderContext, ObjectDrawContext drawContext, IEditorContext editorContext)
        {
            var topLeft = new Point3D(center.X - columnWidth / 2, center.Y + columnHeight / 2);
            var topRight = new Point3D(center.X + columnWidth / 2, center.Y + columnHeight / 2);
            var bottomLeft = new Point3D(center.X - columnWidth / 2, center.Y - columnHeight / 2);
            var bottomRight = new Point3D(center.X + columnWidth / 2, center.Y - columnHeight / 2);
            // The fill is drawn before the border so that the border lines stay on top of it.
            if (IsCameraInTopPosition(editor) && drawContext != ObjectDrawContext.Hover)
            {
                DrawRectangleColumnFill(topLeft, topRight, bottomLeft, editor, renderContext, drawContext, editorContext);
            }

            DrawRectangleColumnBorder(topLeft, topRight, bottomLeft, bottomRight, editor, renderContext, drawContext);
        }

        private static void DrawRoundColumn(double columnHeight, Point3D center, MatsEditor editor, RenderContextBase renderContext, ObjectDrawContext drawContext, int? circleVerticiesCount, IEditorContext editorContext)
        {
            // The vertex count falls back to ColumnsRenderer.NumberOfCircleSides. All vertices are
            // projected to screen coordinates once and shared by the fill and the border.
            var columnVerticies = CoreAssets.GUI.DesktopControls.Editor.Core.EyeshotHelper.ConstructRegularPolygon(center, columnHeight / 2, circleVerticiesCount ?? ColumnsRenderer.NumberOfCircleSides, 0, true)
                .Select(point => editor.WorldToScreen(point)).ToArray();
            if (IsCameraInTopPosition(editor) && drawContext != ObjectDrawContext.Hover)
            {
                DrawRoundColumnFill(center, columnVerticies, editor, renderContext, drawContext, editorContext);
            }

            DrawRoundColumnBorder(columnVerticies, renderContext, drawContext);
        }

        private static (double columnWidth, double columnHeight) GetColumnDimensions(bool shouldConvertUnits, IEditorContext editorContext, ColumnDefinitionModel currentColumn)
        {
            if (shouldConvertUnits)
            {
                // The X and Y dimensions each convert from their own selected unit into the
                // structure dimension unit.
                return GetConvertedColumnDimensions(editorContext, currentColumn);
            }
            else
            {
                // With matching units the stored dimensions are returned as they are.
                return (currentColumn.XDimension, currentColumn.YDimension);
            }
        }

        private static (double columnWidth, double columnHeight) GetConvertedColumnDimensions(IEditorContext editorContext, ColumnDefinitionModel currentColumn)
        {
            var unitConverter = editorContext.ProjectContext.Model.Units.StructureDimensionAttributeSet.UnitSet;
            var columnWidth = unitConverter.Convert(editorContext.ProjectContext.Model.Units.ColumnXDim.SelectedUnit,
                editorContext.ProjectContext.Model.Units.StructureDimensionAttributeSet.SelectedUnit,
                currentColumn.XDimension);
            var columnHeight = unitConverter.Convert(editorContext.ProjectContext.Model.Units.ColumnYDim.SelectedUnit,
                editorContext.ProjectContext.Model.Units.StructureDimensionAttributeSet.SelectedUnit,
                currentColumn.YDimension);

            return (columnWidth, columnHeight);
        }

        private static void DrawRectangleColumnBorder(Point3D topLeft, Point3D topRight, Point3D bottomLeft, Point3D bottomRight, MatsEditor editor, RenderContextBase renderContext, ObjectDrawContext drawContext)
        {
            // Moving and Adding get their own border colours, and every other context, Hover
            // included, uses the hovered colour.
            renderContext.SetColorWireframe(
                drawContext switch
                {
                    ObjectDrawContext.Moving => RendererConstants.MoveColumnBorderColor,
                    ObjectDrawContext.Adding => RendererConstants.AddColumnBorderColor,
                    _ => RendererConstants.HoveredColumnBorderColor
                },
                false);
            // Only Moving gets its own line thickness, and every other context uses the adding
            // thickness.
            renderContext.SetLineSizeExt(drawContext == ObjectDrawContext.Moving
                    ? RendererConstants.MoveColumnBorderThickness
                    : RendererConstants.AddColumnBorderThickness);

            renderContext.DrawLine(editor.WorldToScreen(topLeft), editor.WorldToScreen(topRight));
            renderContext.DrawLine(editor.WorldToScreen(topRight), editor.WorldToScreen(bottomRight));
            renderContext.DrawLine(editor.WorldToScreen(bottomLeft), editor.WorldToScreen(bottomRight));
            renderContext.DrawLine(editor.WorldToScreen(topLeft), editor.WorldToScreen(bottomLeft));
        }

        private static bool IsCameraInTopPosition(MatsEditor editor)
        {
            var cameraRotation = editor.Camera.Rotation;
            var rotationModuloValue = 0.01;

            // The result is true only when every quaternion component of the camera rotation has
            // an absolute value below 0.51.
            return Math.Abs(cameraRotation.W) - 0.5 < rotationModuloValue
                   && Math.Abs(cameraRotation.X) - 0.5 < rotationModuloValue
                   && Math.Abs(cameraRotation.Y) - 0.5 < rotationModuloValue
                   && Math.Abs(cameraRotation.Z) - 0.5 < rotationModuloValue;
        }

        private static void DrawRectangleColumnFill(Point3D topLeft, Point3D topRight, Point3D bottomLeft, MatsEditor editor, RenderContextBase renderContext, ObjectDrawContext drawContext, IEditorContext editorContext)
        {
            // The blend state is pushed and later popped, so the solid blend used for the fill
            // does not leak into later drawing.
            renderContext.PushBlendState();
            renderContext.SetState(blendStateType.SolidBlend);
            // While adding, the fill uses the fixed adding colour; in other contexts it uses the
            // column colour from the user settings.
            renderContext.SetColorWireframe(
                drawContext == ObjectDrawContext.Adding ? RendererConstants.AddColumnFillColor : editorContext.Settings.ObjectsSettings.ColumnsColor.Convert(),
                false);
            // The quad starts at the screen position of the bottom-left corner shifted by half a
            // pixel, and it is one pixel narrower and one pixel shorter than the projected
            // rectangle. This insets it half a pixel on each side.
            renderContext.DrawQuad(new RectangleF(
                (float)(editor.WorldToScreen(bottomLeft).X + 0.5),
                (float)(editor.WorldToScreen(bottomLeft).Y + 0.5),
                (float)(editor.WorldToScreen(topRight).X - editor.WorldToScreen(topLeft).X - 1),
                (float)(editor.WorldToScreen(topLeft).Y - editor.WorldToScreen(bottomLeft).Y) - 1));
            renderContext.PopBlendState();
        }

        private static void DrawRoundColumnBorder(Point3D[] columnVerticies, RenderContextBase renderContext, ObjectDrawContext drawContext)
        {
            renderContext.SetColorWireframe(
                drawContext switch
                {
                    ObjectDrawContext.Moving => RendererConstants.MoveColumnBorderColor,
                    ObjectDrawContext.Adding => RendererConstants.AddColumnBorderColor,
                    _ => RendererConstants.HoveredColumnBorderColor
                },
                false);
            renderContext.SetLineSizeExt(drawContext == ObjectDrawContext.Moving
                    ? RendererConstants.MoveColumnBorderThickness
                    : RendererConstants.AddColumnBorderThickness);

            // The vertices are already in screen space, so they go straight to the line loop.
            renderContext.DrawLineLoop(columnVerticies);
        }

        private static void DrawRoundColumnFill(Point3D center, Point3D[] columnVerticies, MatsEditor editor, RenderContextBase renderContext, ObjectDrawContext drawContext, IEditorContext editorContext)
        {
            renderContext.PushBlendState();
            renderContext.SetState(blendStateType.SolidBlend);
            renderContext.SetColorWireframe(
                drawContext == ObjectDrawContext.Adding ? RendererConstants.AddColumnFillColor : editorContext.Settings.ObjectsSettings.ColumnsColor.Convert(),
                false);
            var screenCenter = editor.WorldToScreen(center);
            // ToList hands ConstructCircle a new list, so the shared vertex array used for the
            // border is not changed.
            var drawnVertices = ConstructCircle(columnVerticies.ToList(), screenCenter);
            renderContext.DrawTriangles(drawnVertices, new Vector3D(0, 0, 1));
            renderContext.PopBlendState();
        }

        private static Point3D[] ConstructCircle(List<Point3D> vertices, Point3D center)
        {
            // The outline is turned into triangles that all share the centre by inserting the
            // centre and repeating the next vertex, in place. For example, [A,B,C] becomes
            // [A,O,B,B,C] and then [A,O,B,B,O,C,C], so the first six entries are the triangles
            // A-O-B and B-O-C.
            for (int i = 1; i < vertices.Count; i += 3)
            {
                vertices.Insert(i, center);
                vertices.Insert(i + 2, vertices[i + 1]);
            }

            return vertices.ToArray();
        }
    }
}
