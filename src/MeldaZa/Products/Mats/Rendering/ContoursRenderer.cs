/*
 * Builds the contour display for solver results as Eyeshot entities and keeps two sets of them: a
 * flat 2D set and, when deformed display is on, a 3D set whose heights come from displacement
 * values. Render clears the old entities and fills both lists. It uses the contour drawing data,
 * or a plain analytical-model mesh when there are no contour elements and no tree item or a header
 * item is selected. It then adds outline paths and calls ProcessVisibility. ProcessVisibility puts
 * the 2D list in the editor when deformed display is off or the camera is in its default position,
 * and the 3D list otherwise. Camera moves, mouse moves during a camera move and view fits rerun
 * that choice, and Dispose detaches those handlers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ContourDrawing;
using Io;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Contours;
using MeldaZa.Products.Mats.Rendering.API;
using System;
using System.Drawing;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Rendering
{
    internal sealed class ContoursRenderer : BaseRenderer, IDisposable, IContoursRenderer
    {
        private readonly ISolverResultsService solverResults;
        private readonly IGridRenderer gridRendered;

        /// <summary>
        /// Every entity this renderer puts in the editor is held in one of these lists, because
        /// Clear removes from the editor only what the lists contain.
        /// </summary>
        private readonly List<Entity> entities2D = new List<Entity>();
        private readonly List<Entity> entities3D = new List<Entity>();
        /// <summary>
        /// These flags record which list is currently in Editor.Entities, so ProcessVisibility
        /// re-adds a list only when the view switches between 2D and 3D. Clear resets both so the
        /// next ProcessVisibility adds again.
        /// </summary>
        private bool added2D;
        private bool added3D;
        /// <summary>
        /// True between CameraMoveBegin and CameraMoveEnd; mouse moves re-evaluate visibility only
        /// while it is set.
        /// </summary>
        private bool isMovingCamera;
        /// <summary>
        /// Set in Render; while false no 3D mesh is built and ProcessVisibility always shows the 2D
        /// list.
        /// </summary>
        private bool enable3D;


        public ContoursRenderer(IProjectContext projectContext, IEditorContext editorContext, ISolverResultsService solverResults,
            IGridRenderer gridRendered) : base(projectContext, editorContext)
        {
            this.solverResults = solverResults;
            this.gridRendered = gridRendered;

            // The same four handlers must be removed in Dispose; otherwise the editor keeps
            // calling into this renderer after disposal.
            editorContext.Editor.CameraMoveBegin += Editor_CameraMoveBegin;
            editorContext.Editor.CameraMoveEnd += Editor_CameraMoveEnd;
            editorContext.Editor.MouseMove += Editor_MouseMove;
            editorContext.Editor.ViewFitted += Editor_ViewFitted;
        }

        public CustomMeshEntity Mesh3D { get; private set; }

        public CustomMeshEntity Mesh2D { get; private set; }

        /// <summary>
        /// Entities are removed from the editor before the lists are emptied; in the other order
        /// the editor would keep entities that nothing here can remove later.
        /// </summary>
        public void Clear()
        {
            Editor.Entities.RemoveFast(entities2D);
            Editor.Entities.RemoveFast(entities3D);
            entities2D.Clear();
            entities3D.Clear();
            // Mesh2D and Mesh3D stay null until a later Render finds contour elements, and Mesh3D
            // also stays null when deformed display is not enabled.
            Mesh2D = null;
            Mesh3D = null;
            added2D = false;
            added3D = false;
            enable3D = false;
        }

        public void Render()
        {
            // The contours layer must exist before ProcessVisibility re-adds entities to it.
            Initialize();
            Clear();

            var analyticalModel = solverResults.AnalyticalModel;
            var shouldRender = Options.ShowContours && Model != null;
            // The zoom-fit margin is 80 while contours are shown and 0 otherwise.
            Editor.ZoomFitMarginAddition = shouldRender ? 80 : 0;
            // When contours are hidden, Render returns right after Clear, so the old entities are
            // gone and ProcessVisibility is not called.
            if (!shouldRender)
            {
                return;
            }

            var data = EditorContext.Contours.Data;
            var option = EditorContext.Contours.SelectedItem as ContourTreeItem;
            // All four conditions must hold. For example, an algorithm other than
            // ContourAlgorithm.F keeps the display flat even with ContoursShowDeformed on.
            enable3D = Options.ContoursShowDeformed && option?.AllowDeforming == true &&
                       data != null && data.Parameters.Algorithm == ContourAlgorithm.F;

            ContoursDeformer contoursDeformer = null;
            if (data != null && data.Elements.Any())
            {
                // The result of CalculateSymbolSize for the grid box with .045 is passed, together
                // with the options, into the ContoursDeformer that computes all deformed heights
                // below.
                var defaultBoxLength = CalculateSymbolSize(gridRendered.SmartGridBox, .045);
                contoursDeformer = new ContoursDeformer(data, defaultBoxLength, this.Options);
                RenderContours(data, contoursDeformer);
            }
            else if (option == null || option.IsHeader)
            {
                // The plain mesh is drawn only when there is no contour data (or it has no
                // elements) and no tree item or only a header item is selected.
                RenderEmptyContours(analyticalModel);
            }

            // Outlines are built on every path through Render, so the deformer can be null here
            // when there were no contour elements.
            RenderElementsOutline(contoursDeformer, data, analyticalModel, option);
            // Clear reset both added flags, so this call adds the freshly built list to the
            // editor.
            ProcessVisibility();
        }

        public void Dispose()
        {
            EditorContext.Editor.CameraMoveBegin -= Editor_CameraMoveBegin;
            EditorContext.Editor.CameraMoveEnd -= Editor_CameraMoveEnd;
            EditorContext.Editor.MouseMove -= Editor_MouseMove;
            EditorContext.Editor.ViewFitted -= Editor_ViewFitted;
        }

        private void Editor_ViewFitted(object sender, System.EventArgs e)
        {
            ProcessVisibility();
        }

        /// <summary>
        /// Re-evaluating during the drag lets the view switch between flat and deformed as soon as
        /// the camera leaves its default position, rather than only when the move ends.
        /// </summary>
        private void Editor_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (isMovingCamera)
            {
                ProcessVisibility();
            }
        }

        private void Editor_CameraMoveBegin(object sender, devDept.Eyeshot.Environment.CameraMoveEventArgs e)
        {
            isMovingCamera = true;
        }

        private void Editor_CameraMoveEnd(object sender, devDept.Eyeshot.Environment.CameraMoveEventArgs e)
        {
            isMovingCamera = false;
            ProcessVisibility();
        }

        private void Initialize()
        {
            if (!LayerExists(BaseRenderer.ContoursLayer))
            {
                RecreateLayer(BaseRenderer.ContoursLayer);
            }
        }

        /// <summary>
        /// With no analytical model nothing is drawn. Otherwise the mesh, if one is created, and
        /// black shape outlines go into the 2D list only.
        /// </summary>
        private void RenderEmptyContours(AnalyticalModel analyticalModel)
        {
            if (analyticalModel == null)
            {
                return;
            }

            var mesh = AnalyticalModelRenderer.CreateMesh(analyticalModel, Model, Settings, false);
            if (mesh != null)
            {
                entities2D.Add(mesh);
            }
            RenderShapesOutline(analyticalModel);
        }

        private void RenderShapesOutline(AnalyticalModel analyticalModel)
        {
            foreach (var shape in analyticalModel.Outlines)
            {
                var linearPath = new CustomLinearPath(shape.Points.Select(item => (Point3D)item.Clone()).ToArray());
                // Each outline is lifted by seven times MeshOutlineZ and gets the same value as
                // VisualOrder.
                linearPath.Translate(0, 0, RendererConstants.MeshOutlineZ * 7);
                linearPath.Color = Color.Black;
                linearPath.ColorMethod = colorMethodType.byEntity;
                linearPath.VisualOrder = RendererConstants.MeshOutlineZ * 7;
                entities2D.Add(linearPath);
            }
        }

        private void RenderContours(ContoursDrawingData data, ContoursDeformer deformer)
        {
            RenderElements(data, deformer);
            RenderDesignFailedLines(data, deformer);
        }

        /// <summary>
        /// Each failed line becomes a flat two-point path in the 2D list. In 3D mode it also
        /// becomes a three-point path in the 3D list, so the deformed line can bend at its
        /// midpoint.
        /// </summary>
        private void RenderDesignFailedLines(ContoursDrawingData data, ContoursDeformer deformer)
        {
            foreach (var failedLine in data.Lines)
            {
                var points = new List<Point3D>
                {
                    new Point3D(failedLine.StartPoint.X, failedLine.StartPoint.Y),
                    new Point3D(failedLine.EndPoint.X, failedLine.EndPoint.Y),
                };

                var p = new CustomLinearPath(points);
                p.Translate(0, 0, RendererConstants.MeshOutlineZ);
                p.Color = failedLine.Color;
                p.ColorMethod = colorMethodType.byEntity;
                p.VisualOrder = RendererConstants.MeshOutlineZ;
                entities2D.Add(p);

                if (enable3D && Options.ContoursShowDeformed)
                {
                    var element = failedLine.Element;
                    // Lines whose element has no corner displacement values get no 3D path.
                    if (data.ElementDisplacementValues.GetValueOrDefault(element.Id) is CornerValues value)
                    {
                        var p1 = new Point3D(failedLine.StartPoint.X, failedLine.StartPoint.Y);
                        var p3 = new Point3D(failedLine.EndPoint.X, failedLine.EndPoint.Y);
                        // Midpoint of the line; for example, a start at (0,0) and an end at (2,4)
                        // give (1,2).
                        var p2 = p1 + (p3 - p1) / 2;

                        // Each height is a bilinear interpolation of the element's corner values
                        // at that XY position, converted by the deformer.
                        p1.Z = deformer.Deform(BilinearInterpolator.Interpolate(element, value, p1.X, p1.Y));
                        p3.Z = deformer.Deform(BilinearInterpolator.Interpolate(element, value, p3.X, p3.Y));
                        p2.Z = deformer.Deform(BilinearInterpolator.Interpolate(element, value, p2.X, p2.Y));
                        points = new List<Point3D>
                        {
                            p1,
                            p2,
                            p3,
                        };

                        p = new CustomLinearPath(points);
                        // The extra .001 places failed lines just above the deformed element
                        // outlines, which use ContourDeformedOutlineZ.
                        p.Translate(0, 0, RendererConstants.ContourDeformedOutlineZ + .001);
                        p.Color = failedLine.Color;
                        p.ColorMethod = colorMethodType.byEntity;
                        p.VisualOrder = RendererConstants.ContourDeformedOutlineZ + .001;
                        entities3D.Add(p);
                    }
                }
            }
        }

        /// <summary>
        /// The arrays are sized exactly from the counts and filled by index in
        /// AppendElementTriangles, so the counts must equal what is written.
        /// </summary>
        private CustomMeshEntity CreateEntity(int trianglesCount1, int pointsCount1)
        {
            CustomMeshEntity me = new CustomMeshEntity();
            me.ColorMethod = colorMethodType.byEntity;
            me.Triangles = new IndexTriangle[trianglesCount1];
            me.VisualOrder = RendererConstants.SolidsBaseZ;
            me.Vertices = new Point3D[pointsCount1];
            me.EdgeStyle = devDept.Eyeshot.Entities.Mesh.edgeStyleType.None;
            me.ShaderType = devDept.Graphics.shaderType.PhongVertexColors;
            return me;
        }

        /// <summary>
        /// Copies the element's points into the vertex array at indexPoint and fans triangles from
        /// the first vertex. A 4-point element at indexPoint 8 gives (8,9,10) and (8,10,11). It
        /// returns the next free triangle index, and elements with fewer than 3 points add no
        /// triangles.
        /// </summary>
        private int AppendElementTriangles(Point3D[] points, CustomMeshEntity customMeshEntity, int indexPoint,
            DrawingElement element, int triangle)
        {
            points.CopyTo(customMeshEntity.Vertices, indexPoint);
            var max = element.Points.Length - 2;
            for (int j = 0; j < max; j++)
            {
                customMeshEntity.Triangles[triangle++] = new ColorTriangle(
                    indexPoint, indexPoint + j + 1, indexPoint + j + 2, element.Color);
            }

            return triangle;
        }

        private void RenderElements(ContoursDrawingData data, ContoursDeformer contoursDeformer)
        {
            // All elements go into one mesh, so the totals are summed first: n points give n-2
            // triangles per element.
            var pointsCount = data.Elements.Sum(item => item.Points.Length);
            var trianglesCount = data.Elements.Sum(item => item.Points.Length - 2);
            var customMeshEntity = CreateEntity(trianglesCount, pointsCount);
            var customMeshEntity3D = enable3D ? CreateEntity(trianglesCount, pointsCount) : null;

            var indexPoint = 0;
            var triangle = 0;
            foreach (var element in data.Elements)
            {
                Point3D[] points;

                // The 3D mesh is filled at the same vertex and triangle offsets as the 2D mesh.
                // Its return value is ignored because the 2D call below advances triangle by the
                // same amount.
                if (enable3D && customMeshEntity3D != null)
                {
                    points = CreatePoints(contoursDeformer, element, Options);
                    AppendElementTriangles(points, customMeshEntity3D, indexPoint, element, triangle);
                }

                // Passing a null deformer keeps every point at Z = 0.
                points = CreatePoints(null, element, Options);
                triangle = AppendElementTriangles(points, customMeshEntity, indexPoint, element, triangle);

                // Both meshes use the same offset, since each element adds the same number of
                // points to each.
                indexPoint += points.Length;
            }

            Mesh2D = customMeshEntity;
            Mesh3D = customMeshEntity3D;
            entities2D.Add(customMeshEntity);
            if (customMeshEntity3D != null)
            {
                entities3D.Add(customMeshEntity3D);
            }
        }

        /// <summary>
        /// Only the branches reached with 3D enabled call Invalidate; the flat-only branch returns
        /// before it.
        /// </summary>
        private void ProcessVisibility(bool invalidate = true)
        {
            if (!Options.ShowContours)
            {
                // Turning contours off removes every contour entity and resets the state.
                Clear();
                return;
            }

            if (!enable3D)
            {
                if (!added2D)
                {
                    Editor.Entities.RemoveFast(entities3D);
                    ReAddRange(entities2D, ContoursLayer);
                    added2D = true;
                    added3D = false;
                }

                return;
            }

            // In the default camera position the flat view is shown even with 3D enabled; any
            // other position shows the deformed list.
            if (EditorContext.Editor.IsCameraInDefaultPosition())
            {
                Editor.Entities.RemoveFast(entities3D);
                if (!added2D)
                {
                    ReAddRange(entities2D, ContoursLayer);
                    added2D = true;
                    added3D = false;
                }
            }
            else
            {
                Editor.Entities.RemoveFast(entities2D);
                if (!added3D)
                {
                    ReAddRange(entities3D, ContoursLayer);
                    added3D = true;
                    added2D = false;
                }
            }

            if (invalidate)
            {
                EditorContext.Editor.Invalidate();
            }
        }

        /// <summary>
        /// For each inner line of the analytical model, adds flat and, if enabled, deformed paths
        /// to the two lists according to the element and original-shape options.
        /// </summary>
        private void RenderElementsOutline(ContoursDeformer deformer, ContoursDrawingData data,
            AnalyticalModel analyticalModel, ContourTreeItem option)
        {
            if (analyticalModel == null)
            {
                return;
            }

            // The neutral mesh line color is used when no item or a header is selected, and the
            // contour color otherwise.
            var edgeColor = option == null || option.IsHeader ? RendererConstants.MeshLineColor : RendererConstants.ContoursColor;
            // zMultiplier scales only the Z translation; VisualOrder is always MeshOutlineZ.
            CustomLinearPath CreatePath(IList<Point3D> points, Color? color, int zMultiplier)
            {
                var linearPath = new CustomLinearPath(points);
                linearPath.Translate(0, 0, RendererConstants.MeshOutlineZ * zMultiplier);
                linearPath.Color = color ?? edgeColor;
                linearPath.ColorMethod = colorMethodType.byEntity;
                linearPath.VisualOrder = RendererConstants.MeshOutlineZ;
                return linearPath;
            }

            var showElements = Options.ContoursShowElements;
            foreach (var shape in analyticalModel.InnerLines)
            {
                if (enable3D && data != null && deformer != null && showElements)
                {
                    var lifted = new Point3D[shape.Points.Count];
                    var success = true;
                    for (var index = 0; index < shape.Points.Count; index++)
                    {
                        var point = shape.Points[index];
                        var pointPoint = new Point3D(point.X, point.Y);
                        var solverPosition = new MeldaZa.CoreAssets.Infrastructure.Data.Point3D(pointPoint.X, pointPoint.Y);
                        // Heights come from the cache keyed by XY position. If any point has no
                        // cached value, the whole deformed path is dropped rather than drawn in
                        // part.
                        if (!data.ElementDisplacementValuesCache.TryGetValue(solverPosition, out double value))
                        {
                            success = false;
                            break;
                        }
                        // The deformed outline sits at the deformed height plus
                        // ContourDeformedOutlineZ.
                        pointPoint.Z = deformer.Deform(value) + RendererConstants.ContourDeformedOutlineZ;
                        lifted[index] = pointPoint;
                    }

                    if (success)
                    {
                        entities3D.Add(CreatePath(lifted, default, 1));
                    }
                }

                // The original shape goes into the 3D list whenever this option is on, as a flat
                // reference under the deformed view.
                if (Options.ContoursShowOriginalShape)
                {
                    entities3D.Add(CreatePath(shape.Points.Select(item => (Point3D)item.Clone()).ToList(), RendererConstants.ContoursElementOutlineColor, 3));
                }

                // The 2D list receives the original shape only when deformed display is also on.
                if (Options.ContoursShowOriginalShape && Options.ContoursShowDeformed)
                {
                    entities2D.Add(CreatePath(shape.Points.Select(item => (Point3D)item.Clone()).ToList(),
                        RendererConstants.ContoursElementOutlineColor, 3));
                }

                if (showElements)
                {
                    entities2D.Add(CreatePath(shape.Points.Select(item => (Point3D)item.Clone()).ToList(), default, 1));
                }
            }
        }

        /// <summary>
        /// Returns a new array with one point per element point, keeping X and Y and adding height
        /// only in the case described below.
        /// </summary>
        private Point3D[] CreatePoints(ContoursDeformer deformer, DrawingElement element, MatsRenderOptions options)
        {
            var points = new Point3D[element.Points.Length];
            // The selected tree item is read again at call time, so a change of selection between
            // calls changes the result.
            var option = EditorContext.Contours.SelectedItem as ContourTreeItem;
            // Deformed heights are used only when a deformer is given, the displacement values match
            // the point count, and the current tree item allows deforming. In every other case the
            // points stay flat at Z = 0.
            var is3D = deformer != null && element.Points.Length == element.DisplacementValues.Length && options.ContoursShowDeformed && (option?.AllowDeforming ?? false);
            for (int j = 0; j < element.Points.Length; j++)
            {
                var p = element.Points[j];
                var point = new Point3D(p.X, p.Y);
                if (is3D)
                {
                    // The height comes from the displacement value at the same index as the point.
                    point.Z = deformer.Deform(element.DisplacementValues[j]);
                }

                points[j] = point;
            }

            return points;
        }
    }
}
