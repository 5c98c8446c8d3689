/*
 * Draws the surface loads of the selected load case on slab shapes in the editor. Each shape whose
 * load is not near zero gets a 3D set and a flat 2D mesh. The 3D set is a mesh raised to the tips
 * of vertical arrows placed along its polygon edges. Render refreshes the layer and materials
 * through Initialize, checks the load-case filter, then RenderEntities rebuilds or reuses one
 * cache entry per SlabId, and InvalidateMaterials colours the entries by selection.
 * ProcessVisibility, driven by camera and view events, keeps either the 2D or the 3D set in the
 * editor, swapping only when the camera enters or leaves its default position.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using Math = System.Math;

namespace MeldaZa.Products.Mats.Rendering
{
    /// <summary>
    /// The editor event handlers added in the constructor are removed only in Dispose, so the
    /// editor's events hold on to this renderer until it is disposed.
    /// </summary>
    sealed class AreaLoadsRenderer : BaseRenderer, System.IDisposable, IAreaLoadsRenderer
    {
        /// <summary>
        /// Both material names are (re)created by Initialize through CreateOrUpdateMaterial before
        /// any entity refers to them.
        /// </summary>
        private const string AreaLoadMaterial = nameof(AreaLoadMaterial);
        private const string SelectedAreaLoadMaterial = nameof(SelectedAreaLoadMaterial);

        private readonly IGridRenderer gridRenderer;
        private readonly IModelRenderingContext modelContext;
        /// <summary>
        /// One entry per Assignments.SlabId, holding the entities built for that slab and the tag,
        /// offset and arrow direction used to decide whether the next Render can reuse them.
        /// </summary>
        private readonly Dictionary<int, AreaLoadRenderInfo> renderCache = new Dictionary<int, AreaLoadRenderInfo>();
        /// <summary>
        /// Raised meshes and arrow lines from the latest RenderEntities pass; shown when the camera
        /// is away from its default position.
        /// </summary>
        private readonly List<devDept.Eyeshot.Entities.Entity> rendered3DEntities = new List<devDept.Eyeshot.Entities.Entity>();
        /// <summary>
        /// Flat meshes from the latest pass; shown when the camera is in its default position.
        /// </summary>
        private readonly List<devDept.Eyeshot.Entities.Entity> rendered2DEntities = new List<devDept.Eyeshot.Entities.Entity>();

        private Color primaryColor;
        private Color selectionColor;
        /// <summary>
        /// True between CameraMoveBegin and CameraMoveEnd, so mouse moves only re-check visibility
        /// while the camera is moving.
        /// </summary>
        private bool isMovingCamera;
        /// <summary>
        /// Largest |Wz| among loaded slabs; CalculateAreaLoadSizeParameters divides by it so the
        /// heaviest load gets the full arrow length.
        /// </summary>
        private double maxAbsSurfaceLoadValue;
        /// <summary>
        /// Track which entity set is currently in the editor; Render clears both so the next
        /// ProcessVisibility re-adds the fresh set whatever the camera state.
        /// </summary>
        private bool added2D;
        private bool added3D;

        /// <summary>
        /// Null until the first Initialize, so the first call always reports a colour change.
        /// </summary>
        private Color? lastPrimaryColor;
        private Color? lastSelectionColor;
        /// <summary>
        /// Rebuilt on each Render with the model's current segments-per-circle count;
        /// GetAreaLoadEdgesToRender uses it to recognise circle polygons.
        /// </summary>
        private MatsGeometryHelper geometryHelper;

        public AreaLoadsRenderer(
            IProjectContext projectContext,
            IEditorContext editorContext,
            IGridRenderer gridRenderer,
            IModelRenderingContext modelContext) : base(projectContext, editorContext)
        {
            this.gridRenderer = gridRenderer;
            this.modelContext = modelContext;

            editorContext.Editor.CameraMoveBegin += EditorCameraMoveBegin;
            editorContext.Editor.CameraMoveEnd += EditorCameraMoveEnd;
            editorContext.Editor.MouseMove += EditorMouseMove;
            editorContext.Editor.ViewFitted += Editor_ViewFitted;
        }

        /// <summary>
        /// Only refreshes the layer and the materials; the changed flag is discarded and no
        /// entities are removed.
        /// </summary>
        public void ClearAll()
        {
            Initialize();
        }

        public void Render()
        {
            // A true result means the configured area-load colour or the derived selection colour
            // changed since the last Initialize; then every entity on the layer is removed and the
            // cache emptied, so RenderEntities builds each slab again.
            if (Initialize())
            {
               Editor.Entities.RemoveFast(item => item.LayerName == AreaLoadsLayer);
                renderCache.Clear();
                rendered2DEntities.Clear();
                rendered3DEntities.Clear();
            }

            geometryHelper = new MatsGeometryHelper(true, ProjectContext.Model.ModelInfo.NumberOfSegmentsInCircle);
            // Resetting the flags and lists here means RenderEntities fills the lists from scratch
            // and ProcessVisibility re-adds the chosen set even if the camera did not move.
            added2D = false;
            added3D = false;
            rendered2DEntities.Clear();
            rendered3DEntities.Clear();

            // Area loads use the same load-case filter as point loads. If the filter names a case
            // that no longer exists, it is replaced by the first defined case. With no cases it
            // becomes null, which fails the check below.
            var loadCase = EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter;
            if (ProjectContext.Model.LoadCaseDefinitions.All(item => item.Case != loadCase))
            {
                loadCase = ProjectContext.Model.LoadCaseDefinitions.FirstOrDefault()?.Case;
                EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter = loadCase;
            }

            // All three show options must be on and IsExtrudeOrMeshOrContours off; otherwise only
            // the layer's editor entities are removed and the cache is kept for a later Render.
            if (Options.ShowSlabs &&
                Options.ShowLoads &&
                Options.ShowAreaLoads &&
                !IsExtrudeOrMeshOrContours &&
                !string.IsNullOrWhiteSpace(loadCase))
            {
                RenderEntities();
                InvalidateMaterials();
            }
            else
            {
                Editor.Entities.RemoveFast(item => item.LayerName == AreaLoadsLayer);
            }

            // Runs in both branches; after the else branch the lists are empty, so nothing is
            // re-added.
            ProcessVisibility();
        }

        /// <summary>
        /// Can run on a selection change without rebuilding geometry: slabs in the area-load
        /// selection get the selected material and green lines, others the normal material and
        /// primary colour.
        /// </summary>
        public void InvalidateMaterials()
        {
            foreach (var renderInfoPair in renderCache)
            {
                // RenderEntities sets EntityData to the current ShapeModel on every pass,
                // including reused entries, so this lookup sees the shape from the latest pass.
                var shape = (ShapeModel)renderInfoPair.Value.Mesh3D.EntityData;

                if (EditorContext.Selection.AreaLoads.SelectedObjects.Contains(shape))
                {
                    ApplyMaterials(renderInfoPair.Value, SelectedAreaLoadMaterial, selectionColor);
                }
                else
                {
                    ApplyMaterials(renderInfoPair.Value, AreaLoadMaterial, primaryColor);
                }
            }
        }

        public void Dispose()
        {
            EditorContext.Editor.CameraMoveBegin -= EditorCameraMoveBegin;
            EditorContext.Editor.CameraMoveEnd -= EditorCameraMoveEnd;
            EditorContext.Editor.MouseMove -= EditorMouseMove;
            EditorContext.Editor.ViewFitted -= Editor_ViewFitted;

        }

        private void Editor_ViewFitted(object sender, System.EventArgs e)
        {
            ProcessVisibility();
        }

        /// <summary>
        /// While the camera is being dragged, each mouse move re-checks the camera, so the 2D/3D
        /// swap happens as soon as it leaves or returns to the default position, not only at
        /// CameraMoveEnd.
        /// </summary>
        private void EditorMouseMove(object sender, MouseEventArgs e)
        {
            if (isMovingCamera)
            {
                ProcessVisibility();
            }
        }

        private void EditorCameraMoveBegin(object sender, devDept.Eyeshot.Environment.CameraMoveEventArgs e)
        {
            isMovingCamera = true;
        }

        private void EditorCameraMoveEnd(object sender, devDept.Eyeshot.Environment.CameraMoveEventArgs e)
        {
            isMovingCamera = false;
            ProcessVisibility();
        }

        /// <summary>
        /// Default camera position shows the flat meshes, any other shows the raised meshes and
        /// arrows. The flags make repeated calls do nothing until the state flips. Initialize runs
        /// first so the layer exists before ReAddRange.
        /// </summary>
        private void ProcessVisibility()
        {
            if (EditorContext.Editor.IsCameraInDefaultPosition())
            {
                if (!added2D)
                {
                    Initialize();
                   Editor.Entities.RemoveFast(rendered3DEntities);
                    this.ReAddRange(rendered2DEntities, AreaLoadsLayer);
                    added2D = true;
                    added3D = false;
                }
            }
            else
            {
                if (!added3D)
                {
                    Initialize();
                    Editor.Entities.RemoveFast(rendered2DEntities);
                    this.ReAddRange(rendered3DEntities, AreaLoadsLayer);
                    added3D = true;
                    added2D = false;
                }
            }
        }

        /// <summary>
        /// Each property is compared before it is assigned, so entities already in the wanted state
        /// are left untouched; the colour reaches both meshes' wireframes and every arrow line,
        /// heads included.
        /// </summary>
        private void ApplyMaterials(AreaLoadRenderInfo renderInfo, string material, Color wireframeColor)
        {
            if (renderInfo.Mesh3D.MaterialName!=(material))
            {
                renderInfo.Mesh3D.MaterialName= (material);
            }

            if (renderInfo.Mesh3D.WireframeColor.HasValue == false || renderInfo.Mesh3D.WireframeColor.Value != wireframeColor)
            {
                renderInfo.Mesh3D.WireframeColor = wireframeColor;
            }

            if (renderInfo.Mesh2D.MaterialName!= (material))
            {
                renderInfo.Mesh2D.MaterialName = (material);
            }

            if (renderInfo.Mesh2D.WireframeColor.HasValue == false || renderInfo.Mesh2D.WireframeColor.Value != wireframeColor)
            {
                renderInfo.Mesh2D.WireframeColor = wireframeColor;
            }

            foreach (var arrow in renderInfo.Arrows)
            {
                if (arrow.Color != wireframeColor)
                {
                    arrow.Color = wireframeColor;
                }
            }
        }

        /// <summary>
        /// The primary colour is the configured colour forced to alpha 255, used for lines and
        /// wireframes. The normal material keeps the configured colour with alpha raised to at
        /// least 20. For example, alpha 0 becomes 20 and alpha 128 stays 128, so the fill is never
        /// fully transparent. The selected material is green with the configured alpha.
        /// </summary>
        private bool Initialize()
        {
            if (!LayerExists(AreaLoadsLayer))
            {
                RecreateLayer(AreaLoadsLayer);
            }

            primaryColor = Color.FromArgb(255, Settings.ObjectsSettings.AreaLoadsColor.Convert());
            selectionColor = Color.Green;

            var areaLoadColor = Settings.ObjectsSettings.AreaLoadsColor.Convert();
            var selectedAreaLoadColor = Color.FromArgb(areaLoadColor.A, Color.Green);

            var changed = false;
            // The comparison uses the configured colour as read, before the alpha floor applied on
            // the following lines.
            if (areaLoadColor != lastPrimaryColor || selectedAreaLoadColor != lastSelectionColor)
            {
                changed = true;
            }

            lastSelectionColor = selectedAreaLoadColor;
            lastPrimaryColor = areaLoadColor;

            areaLoadColor = Color.FromArgb(System.Math.Max((byte)20, areaLoadColor.A), areaLoadColor);

            CreateOrUpdateMaterial(AreaLoadMaterial, areaLoadColor);
            CreateOrUpdateMaterial(SelectedAreaLoadMaterial, selectedAreaLoadColor);

            return changed;
        }

        /// <summary>
        /// Only shapes with a non-negligible load in the current case are kept. Ordering by
        /// descending bool puts solid shapes first, then ascending SlabOrder. The position i in
        /// this order is the index passed on to GetDepth for the flat mesh.
        /// </summary>
        private void RenderEntities()
        {
            var slabs = EditorContext.ProjectContext.Model.Shapes
                .Where(HasSurfaceLoadAssigned)
                .OrderByDescending(item => item.Assignments.Type == CoreAssets.AppManager.Mats.StorageModel.Entities.ShapeType.Solid)
                .ThenBy(item => item.Assignments.SlabOrder)
                .ToList();

            // Every kept slab has |Wz| above 0.00001, so the maximum is positive whenever the list
            // is non-empty. For example, loads -5 and 2 give 5, and the second slab's arrows are
            // 0.4 of full length.
            maxAbsSurfaceLoadValue = slabs.Any() ? slabs.Max(slab => Math.Abs(GetSurfaceLoad(slab).Wz)) : 0;

            var renderedSlabs = new HashSet<int>();
            var toRemove = new List<devDept.Eyeshot.Entities.Entity>();
            for (var i = 0; i < slabs.Count; ++i)
            {
                var slab = slabs[i];

                var geometry = modelContext.Geometry.Get(slab);
                // Such slabs are not recorded in renderedSlabs, so any cache entry they had is
                // treated as stale at the end.
                if (geometry == null || geometry.IsEmpty)
                {
                    continue;
                }

                renderedSlabs.Add(slab.Assignments.SlabId);
                // The geometry text, the plane offset and the arrow direction together decide
                // whether an entry is reused.
                var newTag = geometry.GetEffectiveText();

                var renderInfo = renderCache.GetValueOrDefault(slab.Assignments.SlabId);

                // The offset depends on arrow length, so a change in the maximum load, the grid
                // box size or PointLoadSize moves it and forces a rebuild.
                var newOffset = CalculateAreaLoadPlanePosition(slab);

                var surfaceLoad = GetSurfaceLoad(slab);
                // Never null here because the slab passed HasSurfaceLoadAssigned; positive Wz
                // means the arrows point up.
                var newArrowDirectionIsUp = surfaceLoad != null ? surfaceLoad.Wz > 0 : false;

                var isUpToDate = false;
                if (renderInfo != null && renderInfo.Tag == newTag && renderInfo.Offset == newOffset)
                {
                    if (renderInfo.ArrowDirectionUp == newArrowDirectionIsUp)
                    {
                        //Everything is up to date.
                        renderInfo.Mesh3D.EntityData = slab;
                        renderInfo.Mesh2D.EntityData = slab;

                        isUpToDate = true;
                    }
                }

                // The old entities are queued for removal from the editor, and a fresh entry
                // replaces the cached one.
                if (!isUpToDate)
                {
                    // Invalidate
                    if (renderInfo != null)
                    {
                        toRemove.AddRange(renderInfo.Arrows);
                        toRemove.Add(renderInfo.Mesh3D);
                        toRemove.Add(renderInfo.Mesh2D);
                    }

                    // Create
                    renderInfo = new AreaLoadRenderInfo();
                    renderCache[slab.Assignments.SlabId] = renderInfo;

                    {
                        // The 3D mesh is lifted by the plane offset so it sits on the arrow tips.
                        var entity = GetSingleSlabEntity(slab, true, i);
                        entity.EntityData = slab;
                        entity.MaterialName = AreaLoadMaterial;
                        entity.WireframeColor = primaryColor;

                        var areaLoadEntities = CreateArrows(slab);

                        renderInfo.Mesh3D = entity;
                        renderInfo.Arrows = areaLoadEntities;
                        renderInfo.Tag = newTag;
                        renderInfo.Offset = newOffset;
                        renderInfo.ArrowDirectionUp = newArrowDirectionIsUp;
                    }

                    {
                        // The 2D mesh is lifted only by GetDepth for this slab's index.
                        var entity = GetSingleSlabEntity(slab, false, i);
                        entity.MaterialName = AreaLoadMaterial;
                        entity.WireframeColor = primaryColor;
                        entity.EntityData = slab;

                        renderInfo.Mesh2D = entity;
                    }
                }

                // Reused and rebuilt entries both go into the lists that ProcessVisibility adds to
                // the editor.
                rendered3DEntities.AddRange(renderInfo.Arrows);
                rendered3DEntities.Add(renderInfo.Mesh3D);
                rendered2DEntities.Add(renderInfo.Mesh2D);
            }

            // Entries whose slab was not drawn this pass have all their entities removed from the
            // editor.
            var itemsToRemove = renderCache.Where(item => !renderedSlabs.Contains(item.Key)).ToList();
            toRemove.AddRange(itemsToRemove.Select(item => item.Value.Mesh3D));
            toRemove.AddRange(itemsToRemove.Select(item => item.Value.Mesh2D));
            toRemove.AddRange(itemsToRemove.SelectMany(item => item.Value.Arrows));

            Editor.Entities.RemoveFast(toRemove);
        }

        /// <summary>
        /// Loads with |Wz| up to 0.00001 count as unassigned and are not drawn.
        /// </summary>
        private bool HasSurfaceLoadAssigned(ShapeModel slab)
        {
            var surfaceLoad = GetSurfaceLoad(slab);
            return surfaceLoad != null && Math.Abs(surfaceLoad.Wz) > 0.00001;
        }

        private SurfaceLoadAssignmentModel GetSurfaceLoad(ShapeModel slab)
        {
            // The filter is read on every call, so all sizes and directions follow the case chosen
            // in Render.
            var loadCaseFilter = EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter;
            return slab.Assignments.GetSurfaceLoad(loadCaseFilter);
        }

        /// <summary>
        /// With addOffset the mesh is moved to the area-load plane. Without it, the mesh rises to
        /// GetDepth plus 0.0001. VisualOrder is the plane height in both cases.
        /// </summary>
        private CustomMeshEntity GetSingleSlabEntity(ShapeModel slab, bool addOffset, int index)
        {
            var geometry = modelContext.Geometry.Get(slab);
            var entity = new CustomMeshEntity(geometry.MeshVertices.Clone(), geometry.MeshTriangles);
            var translationVector = CalculateAreaLoadPlanePosition(slab);
            if (addOffset)
            {
                entity.Translate(new Vector3D(translationVector.X, translationVector.Y, translationVector.Z));
            }
            else
            {
                var depth = GetDepth(slab, index) + .0001;
                entity.Translate(new Vector3D(0, 0, depth));
            }
            entity.VisualOrder = translationVector.Z;
            entity.ColorMethod = colorMethodType.byEntity;
            entity.EntityData = slab;
            return entity;
        }

        /// <summary>
        /// An empty list comes back when the slab has no geometry; sizes are computed before that
        /// check.
        /// </summary>
        private List<devDept.Eyeshot.Entities.Entity> CreateArrows(ShapeModel slab)
        {
            var entities = new List<devDept.Eyeshot.Entities.Entity>();

            var parameters = CalculateAreaLoadSizeParameters(slab);
            var geometry = modelContext.Geometry.Get(slab);

            if (geometry == null)
            {
                return entities;
            }

            var edges = GetAreaLoadEdgesToRender(geometry, parameters);
            foreach (var edge in edges)
            {
                CreateArrow(entities, edge, parameters, slab);
            }

            return entities;
        }

        /// <summary>
        /// Arrow length scales with the load's share of the maximum; head size depends only on the
        /// grid box and the PointLoadSize percentage. For example, with block size 10 and
        /// PointLoadSize 100, the head is 10 times LoadSizeMultiplier high and 4 times
        /// LoadSizeMultiplier wide. At half the maximum load the line is half as long.
        /// </summary>
        private AreaLoadsSizeParameters CalculateAreaLoadSizeParameters(ShapeModel slab)
        {
            var surfaceLoad = GetSurfaceLoad(slab);

            var surfaceLoadValue = Math.Abs(surfaceLoad.Wz);

            // Relies on RenderEntities having set maxAbsSurfaceLoadValue for the current pass.
            var surfaceLoadBaseFactor = surfaceLoadValue / maxAbsSurfaceLoadValue;

            const double pointLoadSizeFactor = 0.04;
            var blockSize = this.CalculateSymbolSize(gridRenderer.SmartGridBox, pointLoadSizeFactor);

            var scaleFactor = EditorContext.RenderOptions.PointLoadSize / 100.0;
            var result = new AreaLoadsSizeParameters
            {
                MainLineLength = blockSize * scaleFactor * PointLoadsRenderer.BaseMainLineLengthFactor * surfaceLoadBaseFactor * RendererConstants.LoadSizeMultiplier,
                LineThickness = 1f,
                ArrowHeadWidth = blockSize * scaleFactor * 0.4 * RendererConstants.LoadSizeMultiplier,
                ArrowHeadHeight = blockSize * scaleFactor * RendererConstants.LoadSizeMultiplier
            };

            return result;
        }

        /// <summary>
        /// Builds one edge for each consecutive pair of points in each polygon. A polygon
        /// recognised as a circle is first replaced by a regular polygon with the model's segment
        /// count. The edge from the last point back to the first exists only if the point list
        /// repeats its first point at the end.
        /// </summary>
        private List<AreaLoadEdge> GetAreaLoadEdgesToRender(ShapeGeometry geometry, AreaLoadsSizeParameters parameters)
        {
            var edgesToRenderLoads = new List<AreaLoadEdge>();

            var shapeDataList = geometry.EffectiveShapes.SelectMany(item => item.Polygons).ToList();
            foreach (var shapeData in shapeDataList)
            {
                var polygonPoints = shapeData.Points2D.Select(p => new Point3D(p.X, p.Y)).ToList();

                if (geometryHelper.NumberOfPointsForCircle.Contains(polygonPoints.Count) &&
                    CircleHelper.IsCircularPointSet(shapeData.Points2D) &&
                    geometry.AnalyticalShapeData.ShapeEntity.PolygonType == CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonType.Circle)
                {
                    var circle = CircleHelper.CircleFromCentroid(shapeData.Points2D);
                    if (circle != null)
                    {
                        var center = new Point3D(circle.Center.X, circle.Center.Y);
                        polygonPoints = EyeshotHelper.ConstructRegularPolygon(center, circle.Radius, ProjectContext.Model.ModelInfo.NumberOfSegmentsInCircle, 0, true);
                    }
                }

                for (var pointIndex = 0; pointIndex < polygonPoints.Count - 1; ++pointIndex)
                {
                    var currentPoint = polygonPoints[pointIndex];
                    var nextPoint = polygonPoints[pointIndex + 1];
                    var edge = new AreaLoadEdge
                    {
                        VerticesPoints = new HashSet<Point3D> { currentPoint, nextPoint }
                    };

                    // Fractions 0, 0.25, 0.5 and 0.75; Except drops the end points, leaving the
                    // quarter, half and three-quarter points. For an edge of length 8 these sit at
                    // 2, 4 and 6, 2 apart.
                    var fractions = Enumerable.Range(0, 4).Select(index => index * 0.25);

                    var arrowPositionPoints =
                        fractions.Select(t => InterpolateBetweenPoints(currentPoint, nextPoint, t)).Except(new[] { currentPoint, nextPoint })
                            .ToArray();

                    // Starts high so the first measured spacing replaces it.
                    double distance = int.MaxValue;

                    distance = CalculateMinDistanceBetweenPoints(arrowPositionPoints, distance);

                    // If the quarter points are closer than two head widths, only the midpoint is
                    // kept (fractions 0 and 0.5, minus the start point).
                    if (distance < parameters.ArrowHeadWidth * 2)
                    {
                        arrowPositionPoints =
                            Enumerable.Range(0, 2).Select(index => index * 0.5).Select(t => InterpolateBetweenPoints(currentPoint, nextPoint, t)).Except(new[] { currentPoint, nextPoint }).ToArray();
                    }

                    // With a single point the loop measures nothing and the previous spacing
                    // stays. With width 1: an edge of 8 keeps three arrows, an edge of 6 (spacing
                    // 1.5) gets a midpoint plus end lines, and an edge of 3 (spacing 0.75) gets
                    // only a midpoint.
                    distance = CalculateMinDistanceBetweenPoints(arrowPositionPoints, distance);

                    if (distance < parameters.ArrowHeadWidth)
                    {
                        arrowPositionPoints = new[] { InterpolateBetweenPoints(currentPoint, nextPoint, 0.5) };
                        edge.ShouldRenderVertices = false;
                    }

                    edge.MiddlePoints = arrowPositionPoints.ToHashSet();
                    edgesToRenderLoads.Add(edge);
                }
            }

            return edgesToRenderLoads;
        }

        /// <summary>
        /// End points get plain vertical lines unless the edge was too short. Each middle point
        /// gets a headed arrow whose head opens along the edge direction.
        /// </summary>
        private void CreateArrow(List<devDept.Eyeshot.Entities.Entity> entities, AreaLoadEdge edge, AreaLoadsSizeParameters parameters, ShapeModel slab)
        {
            var direction = new Vector3D(edge.VerticesPoints.First(), edge.VerticesPoints.Last());
            direction.Normalize();

            if (edge.ShouldRenderVertices)
            {
                edge.VerticesPoints.ForEachItem(item => CreateHeadlessArrow(entities, parameters, item));
            }

            edge.MiddlePoints.ForEachItem(item => CreateArrowWithHead(entities, parameters, slab, item, direction));
        }

        private Point3D InterpolateBetweenPoints(Point3D from, Point3D to, double t)
        {
            // Linear interpolation: t = 0 gives from, t = 1 gives to, t = 0.5 the midpoint.
            return (1 - t) * from + t * to;
        }

        /// <summary>
        /// Measures only neighbouring points, which lie in order along the edge, and returns the
        /// smaller of that and the incoming distance.
        /// </summary>
        private double CalculateMinDistanceBetweenPoints(Point3D[] points, double distance)
        {
            for (var index = 0; index < points.Length - 1; index++)
            {
                var newDistance = points[index].DistanceTo(points[index + 1]);
                distance = newDistance < distance ? newDistance : distance;
            }

            return distance;
        }

        /// <summary>
        /// The line rises from the polygon point to height MainLineLength.
        /// </summary>
        private void CreateHeadlessArrow(List<devDept.Eyeshot.Entities.Entity> entities, AreaLoadsSizeParameters parameters, Point3D insertionPoint)
        {
            var endPoint = new Point3D(insertionPoint.X, insertionPoint.Y, parameters.MainLineLength);
            var line = new Line(insertionPoint, endPoint);
            Apply(line, parameters);
            entities.Add(line);
        }

        /// <summary>
        /// An upward load puts the head at the top of the line, with both head ends dropped by
        /// ArrowHeadHeight so it points up. A downward load puts it at the insertion point with the
        /// ends raised, so it points down.
        /// </summary>
        private void CreateArrowWithHead(List<devDept.Eyeshot.Entities.Entity> entities, AreaLoadsSizeParameters parameters, ShapeModel slab, Point3D insertionPoint, Vector3D arrowDirection)
        {
            // Up or down arrow to display.
            var surfaceLoad = GetSurfaceLoad(slab);

            var endPoint = new Point3D(insertionPoint.X, insertionPoint.Y, parameters.MainLineLength);
            var line = new CustomLineEntity(insertionPoint, endPoint);
            Apply(line, parameters);
            entities.Add(line);

            var direction = surfaceLoad.Wz < 0 ? -1 : 1;

            endPoint = direction > 0 ? endPoint : insertionPoint;
            // The two head segments go ArrowHeadWidth forward and backward along the edge, forming
            // a V in the vertical plane of the edge.
            var firstHeadSegment = new CustomLineEntity(endPoint, endPoint + arrowDirection * parameters.ArrowHeadWidth);
            firstHeadSegment.EndPoint.Z -= direction * parameters.ArrowHeadHeight;
            Apply(firstHeadSegment, parameters);

            var secondHeadSegment = new CustomLineEntity(endPoint, endPoint - arrowDirection * parameters.ArrowHeadWidth);
            secondHeadSegment.EndPoint.Z -= direction * parameters.ArrowHeadHeight;
            Apply(secondHeadSegment, parameters);

            entities.Add(firstHeadSegment);
            entities.Add(secondHeadSegment);
        }

        /// <summary>
        /// The plane sits at arrow length plus 0.000001 times SlabOrder. For example, length 10 and
        /// SlabOrder 3 give 10.000003, which keeps equal-load slabs from sharing exactly one plane.
        /// </summary>
        private Point3D CalculateAreaLoadPlanePosition(ShapeModel slab)
        {
            var parameters = CalculateAreaLoadSizeParameters(slab);
            var offsetZ = parameters.MainLineLength;
            var tinyOffsetZ = 0.000001 * slab.Assignments.SlabOrder;
            return new Point3D(0, 0, offsetZ + tinyOffsetZ);
        }

        /// <summary>
        /// Lines start in the primary colour; InvalidateMaterials later switches selected slabs to
        /// the selection colour.
        /// </summary>
        private void Apply(devDept.Eyeshot.Entities.Entity entity, AreaLoadsSizeParameters parameters)
        {
            entity.Color = primaryColor;
            entity.ColorMethod = colorMethodType.byEntity;
            entity.LineWeight = parameters.LineThickness;
            entity.LineWeightMethod = colorMethodType.byEntity;
        }

        /// <summary>
        /// The cached entities of one slab and the values they were built from.
        /// </summary>
        private sealed class AreaLoadRenderInfo
        {
            public CustomMeshEntity Mesh3D { get; set; }
            public CustomMeshEntity Mesh2D { get; set; }
            public List<devDept.Eyeshot.Entities.Entity> Arrows { get; set; } = new List<devDept.Eyeshot.Entities.Entity>();
            public Point3D Offset { get; set; }
            public string Tag { get; set; }
            public bool ArrowDirectionUp { get; set; }
        }

        /// <summary>
        /// One polygon side: its two end points as a set, and the arrow positions between them.
        /// </summary>
        private sealed class AreaLoadEdge
        {
            public HashSet<Point3D> VerticesPoints { get; set; }

            public HashSet<Point3D> MiddlePoints { get; set; }

            public bool ShouldRenderVertices { get; set; } = true;
        }

        /// <summary>
        /// Every field except LineThickness is replaced by CalculateAreaLoadSizeParameters;
        /// LineThickness is also set there, to 1.
        /// </summary>
        private sealed class AreaLoadsSizeParameters
        {
            public double MainLineLength { get; set; } = 14.0;

            public double ArrowHeadWidth { get; set; } = 1.5;

            public double ArrowHeadHeight { get; set; } = 2;

            public float LineThickness { get; set; } = 1;
        }
    }
}
