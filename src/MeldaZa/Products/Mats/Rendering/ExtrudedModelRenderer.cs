/*
 * Draws slabs, piles and columns as extruded solids on the extrude layer and keeps one 2D and one
 * 3D entity per object, reusing cached ones between Render calls unless their inputs changed.
 * Render first builds materials, then, per enabled category, rebuilds shared blocks per definition
 * (piles and columns) or meshes per slab, and collects every entity into rendered2DEntities and
 * rendered3DEntities. ProcessVisibility then puts one of these two lists into the editor and takes
 * the other out, depending on whether the camera sits in its default position. Camera and mouse
 * events call ProcessVisibility again, so the view swaps while the user rotates. The constructor
 * subscribes these handlers and Dispose unsubscribes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Columns;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Piles;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using devDept.Geometry;

using Mesh = devDept.Eyeshot.Entities.Mesh;
using System.Windows.Input;

using Block = devDept.Eyeshot.Block;
using Color = System.Drawing.Color;
using Environment = devDept.Eyeshot.Environment;
using Region = devDept.Eyeshot.Entities.Region;

namespace MeldaZa.Products.Mats.Rendering
{
    internal sealed class ExtrudedModelRenderer : BaseRenderer, IDisposable, IExtrudedModelRenderer
    {
        #region Fields

        /// <summary>
        /// Material names are shared keys: Initialize creates or updates them each Render and every
        /// slab, pile and column entity refers to them by name.
        /// </summary>
        private const string SlabsMaterial = "ExtrudeSlabsMaterial";
        private const string OpeningMaterial = "ExtrudeOpeningMaterial";

        private readonly IModelRenderingContext modelContext;
        /// <summary>
        /// Slab meshes keyed by the slab's SlabId; entries stay here even when their meshes are
        /// taken out of the editor, so a later Render can reuse them.
        /// </summary>
        private readonly Dictionary<int, SlabRenderInfo> renderCache = new Dictionary<int, SlabRenderInfo>();
        /// <summary>
        /// Both lists are cleared at the start of each Render and refilled by the render methods;
        /// ProcessVisibility shows exactly one of them.
        /// </summary>
        private readonly List<Entity> rendered3DEntities = new List<Entity>();
        private readonly List<Entity> rendered2DEntities = new List<Entity>();
        /// <summary>
        /// Edge colour for 3D meshes: black at alpha 100 out of 255.
        /// </summary>
        private readonly Color edgesColor = Color.FromArgb(100, Color.Black);
        private SlabsAlignmentInExtrudeView slabAlignment;
        private bool isMovingCamera;
        /// <summary>
        /// These flags tell which list is in the editor now; Render clears both so the next
        /// ProcessVisibility always swaps the fresh lists in.
        /// </summary>
        private bool added2D;
        private bool added3D;
        private const string PilesMaterial = "ExtrudedPilesMaterial";
        /// <summary>
        /// Pile footprints at the origin, keyed by definition label; pruned when a label's 2D block
        /// is not used in a pass.
        /// </summary>
        private readonly Dictionary<string, EyeshotPolygon> pilesGeometries = new Dictionary<string, EyeshotPolygon>();
        /// <summary>
        /// One pair of block references per node point; a node loses its entry when it no longer
        /// has a pile or piles are hidden.
        /// </summary>
        private readonly Dictionary<NodePoint, PileRenderInfo> pilesBlockReferences = new Dictionary<NodePoint, PileRenderInfo>();
        /// <summary>
        /// Names of pile blocks rebuilt in the current pass; references to these blocks are
        /// recreated rather than reused.
        /// </summary>
        private readonly HashSet<string> pilesUpdatedBlocks = new HashSet<string>();
        /// <summary>
        /// Last pile length per label, in the geometry unit, compared to skip rebuilding unchanged
        /// blocks.
        /// </summary>
        private readonly Dictionary<string, double> pilesLengths = new Dictionary<string, double>();

        private sealed class PileRenderInfo
        {
            public BlockReference Entity2D { get; set; }
            public BlockReference Entity3D { get; set; }
            public double PileLength { get; set; }
        }

        private const string ColumnsMaterial = "ExtrudedColumnsMaterial";
        private readonly Dictionary<string, EyeshotPolygon> columnGeometries = new Dictionary<string, EyeshotPolygon>();
        private readonly Dictionary<NodePoint, ColumnRenderInfo> columnBlockReferences = new Dictionary<NodePoint, ColumnRenderInfo>();
        private readonly HashSet<string> columnUpdatedBlocks = new HashSet<string>();
        private double lastColumnHeight = 0;

        /// <summary>
        /// Records the inputs a slab's meshes were built with; RenderSlabs rebuilds the meshes when
        /// Tag, VerticalOffset or Thickness differ.
        /// </summary>
        private sealed class SlabRenderInfo
        {
            public CustomMeshEntity Mesh3D { get; set; }
            public CustomMeshEntity Mesh2D { get; set; }

            public string Tag { get; set; }
            public double VerticalOffset { get; set; }
            public double Thickness { get; set; }
        }

        private sealed class ColumnRenderInfo
        {
            public BlockReference Entity2D { get; set; }
            public BlockReference Entity3D { get; set; }
        }
        #endregion

        private readonly LengthConverter lengthConverter = new LengthConverter();

        #region Constructors

        /// <summary>
        /// The four handlers attached here must be detached in Dispose against the same editor.
        /// </summary>
        public ExtrudedModelRenderer(IProjectContext projectContext, IEditorContext editorContext)
            : base(projectContext, editorContext)
        {
            modelContext = editorContext.ModelContext;

            // Layers visibility.
            Environment editor = editorContext.Editor;
            editor.CameraMoveBegin += EditorCameraMoveBegin;
            editor.CameraMoveEnd += EditorCameraMoveEnd;
            editor.MouseMove += EditorMouseMove;
            editorContext.Editor.ViewFitted += Editor_ViewFitted;
        }

        #endregion

        #region Public Interface

        /// <summary>
        /// Entry point: refreshes materials, renders or removes each category, then swaps in the 2D
        /// or 3D list for the current camera.
        /// </summary>
        public void Render()
        {
            Initialize();

            added2D = false;
            added3D = false;
            rendered3DEntities.Clear();
            rendered2DEntities.Clear();

            // Extruded entities are drawn only when extrude is on and neither mesh nor contours
            // are shown; otherwise the else branch clears the whole extrude layer.
            if (Options.Extrude && !Options.ShowMesh && !Options.ShowContours)
            {
                if (Options.ShowPiles)
                {
                    RenderPiles();
                }
                else
                {
                    // Hiding piles removes their references from the editor and forgets them, so
                    // showing piles again creates new references.
                    Editor.Entities.RemoveFast(pilesBlockReferences.Select(item => item.Value.Entity2D).ToHashSet());
                    Editor.Entities.RemoveFast(pilesBlockReferences.Select(item => item.Value.Entity3D).ToHashSet());
                    pilesBlockReferences.Clear();
                }

                if (Options.ShowSlabs)
                {
                    RenderSlabs();
                }
                else
                {
                    // Hidden slabs keep their renderCache entries; when slabs are shown again with
                    // unchanged inputs the cached meshes are reused.
                    Editor.Entities.RemoveFast(renderCache.Select(item => item.Value.Mesh3D).ToHashSet());
                    Editor.Entities.RemoveFast(renderCache.Select(item => item.Value.Mesh2D).ToHashSet());
                }

                if (Options.ShowColumns)
                {
                    RenderColumns();
                }
                else
                {
                    Editor.Entities.RemoveFast(columnBlockReferences.Select(item => item.Value.Entity2D).ToHashSet());
                    Editor.Entities.RemoveFast(columnBlockReferences.Select(item => item.Value.Entity3D).ToHashSet());
                    columnBlockReferences.Clear();
                }
            }
            else
            {
                // Only the editor entities are removed here; renderCache and the block reference
                // maps keep their contents.
                Editor.Entities.RemoveFast(item => item.LayerName == ExtrudeLayer);
            }

            // Passes false, and added2D and added3D were cleared above, so one full swap happens
            // here.
            ProcessVisibility(false);
        }

        #endregion

        /// <summary>
        /// Must run on the same editor the constructor subscribed to, or the handlers stay
        /// attached.
        /// </summary>
        public void Dispose()
        {
            Environment editor = EditorContext.Editor;
            editor.CameraMoveBegin -= EditorCameraMoveBegin;
            editor.CameraMoveEnd -= EditorCameraMoveEnd;
            editor.MouseMove -= EditorMouseMove;
            EditorContext.Editor.ViewFitted -= Editor_ViewFitted;
        }

        #region Event Handlers

        private void Editor_ViewFitted(object sender, EventArgs e)
        {
            ProcessVisibility();
        }

        /// <summary>
        /// While the camera moves, each mouse move re-checks the camera position, so the 2D/3D swap
        /// happens during the drag and not only at its end.
        /// </summary>
        private void EditorMouseMove(object sender, MouseEventArgs e)
        {
            if (isMovingCamera)
            {
                ProcessVisibility();
            }
        }

        private void EditorCameraMoveBegin(object sender, Environment.CameraMoveEventArgs e)
        {
            isMovingCamera = true;
        }

        /// <summary>
        /// The last check after a move settles which list stays visible.
        /// </summary>
        private void EditorCameraMoveEnd(object sender, Environment.CameraMoveEventArgs e)
        {
            isMovingCamera = false;
            ProcessVisibility();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Swaps only when the camera state changed since the last swap. Example: rotating away
        /// from the default view removes the 2D list, adds the 3D list and sets added3D; later
        /// mouse moves during the same rotation do nothing until the camera returns to its default
        /// position.
        /// </summary>
        private void ProcessVisibility(bool invalidate = true)
        {
            if (EditorContext.Editor.IsCameraInDefaultPosition())
            {
                if (!added2D)
                {
                    Editor.Entities.RemoveFast(rendered3DEntities);
                    ReAddRange(rendered2DEntities, ExtrudeLayer);
                    added2D = true;
                    added3D = false;
                }
            }
            else
            {
                if (!added3D)
                {
                    Editor.Entities.RemoveFast(rendered2DEntities);
                    ReAddRange(rendered3DEntities, ExtrudeLayer);
                    added3D = true;
                    added2D = false;
                }
            }
        }

        /// <summary>
        /// Recreates the extrude layer when missing and reads colours and slab alignment from
        /// settings each Render, so changes in settings apply on the next Render.
        /// </summary>
        private void Initialize()
        {
            if (!LayerExists(ExtrudeLayer))
            {
                RecreateLayer(ExtrudeLayer);
            }

            Color color = Settings.ObjectsSettings.SlabsColor.Convert();
            Color openingsColor = Settings.ObjectsSettings.OpeningsColor.Convert();

            // Stored in a field because CalculateOFfset reads it both in RenderSlabs and in
            // GetSingleSlabEntity.
            slabAlignment = Options.SlabsAlignmentInExtrudeView;

            // Slabs, columns and piles use alpha 254; openings keep the colour as converted.
            CreateOrUpdateMaterial(SlabsMaterial, Color.FromArgb(254, color));
            CreateOrUpdateMaterial(OpeningMaterial, openingsColor);

            color = Settings.ObjectsSettings.ColumnsColor.Convert();
            CreateOrUpdateMaterial(ColumnsMaterial, Color.FromArgb(254, color));

            color = Settings.ObjectsSettings.PilesColor.Convert();
            CreateOrUpdateMaterial(PilesMaterial, Color.FromArgb(254, color));
        }

        #region Piles

        /// <summary>
        /// Blocks must be rebuilt first, because RenderPilesEntities reads pilesUpdatedBlocks and
        /// pilesGeometries filled here.
        /// </summary>
        private void RenderPiles()
        {
            RegeneratePilesBlocks();
            RenderPilesEntities();
        }

        /// <summary>
        /// Walks every node point with a pile, reusing or recreating its 2D and 3D references, then
        /// drops references for nodes with no pile left.
        /// </summary>
        private void RenderPilesEntities()
        {
            List<BlockReference> entitiesToAdd = new List<BlockReference>();
            HashSet<BlockReference> entitiesUsedAfter = new HashSet<BlockReference>();
            HashSet<Entity> entitiesToRemove = new HashSet<Entity>();

            foreach (NodePoint nodePoint in EditorContext.SnappingCache.NodePoints)
            {
                PileDefinitionModel definition = ProjectContext.TemporaryAssignments.GetPile(nodePoint.Node);
                // Nodes with no pile assignment get no reference; any old reference of theirs is
                // removed by the sweep below.
                if (definition == null)
                    continue;

                PileRenderInfo renderInfo = pilesBlockReferences.GetValueOrDefault(nodePoint);
                BlockReference entity2D = renderInfo?.Entity2D;
                BlockReference entity3D = renderInfo?.Entity3D;

                string block2dName = GetPileBlockName(definition, false);
                string block3dName = GetPileBlockName(definition, true);

                // A reference is reused only when it already points to this definition's 2D block
                // and that block was not rebuilt this pass; a new definition or rebuilt block goes
                // to the else branch.
                if (entity2D != null && entity2D.BlockName == block2dName &&
                    !pilesUpdatedBlocks.Contains(block2dName)) // Update
                {
                    // True when the node moved since the reference was placed.
                    bool updateGeometry = entity2D.InsertionPoint != nodePoint.Node.Point;

                    if (updateGeometry)
                    {
                        entity2D.InsertionPoint = nodePoint.Node.Point;
                        entity3D.InsertionPoint = nodePoint.Node.Point;
                    }

                    if (entity2D.BlockName != block2dName)
                    {
                        entity2D.BlockName = block2dName;
                    }
                    if (entity3D.BlockName != block3dName)
                    {
                        entity3D.BlockName = block3dName;
                    }
                    if (updateGeometry)
                    {
                        // The footprint cached at the origin is translated to the node's new
                        // point.
                        nodePoint.PileGeometry = pilesGeometries.GetValueOrDefault(definition.Label)?.Translate(nodePoint.Node.Point);
                    }

                    if (pilesUpdatedBlocks.Contains(entity2D.BlockName))
                    {
                        entity2D.RegenMode = regenType.RegenAndCompile;
                        entity3D.RegenMode = regenType.RegenAndCompile;
                    }

                    // Reused pile references are re-listed for the visibility swap, since the
                    // rendered lists were cleared at the start of Render.
                    rendered2DEntities.Add(entity2D);
                    rendered3DEntities.Add(entity3D);

                    renderInfo.Entity2D = entity2D;
                    renderInfo.Entity3D = entity3D;

                    entitiesUsedAfter.Add(entity2D);
                    entitiesUsedAfter.Add(entity3D);
                }
                else // Add / Replace
                {
                    // Old references are queued for removal before the new pair replaces them in
                    // pilesBlockReferences.
                    if (entity2D != null)
                    {
                        entitiesToRemove.Add(entity2D);
                    }

                    if (entity3D != null)
                    {
                        entitiesToRemove.Add(entity3D);
                    }

                    entity2D = CreatePileEntity(nodePoint, definition, false);
                    entity3D = CreatePileEntity(nodePoint, definition, true);

                    renderInfo = new PileRenderInfo();
                    renderInfo.Entity2D = entity2D;
                    renderInfo.Entity3D = entity3D;
                    pilesBlockReferences[nodePoint] = renderInfo;

                    entitiesToAdd.Add(entity2D);
                    entitiesToAdd.Add(entity3D);

                    entitiesUsedAfter.Add(entity2D);
                    entitiesUsedAfter.Add(entity3D);

                    rendered2DEntities.Add(entity2D);
                    rendered3DEntities.Add(entity3D);
                }
            }

            // Remove old entities.
            List<NodePoint> keysToRemove = new List<NodePoint>();
            // Any cached pair whose 2D reference was neither reused nor created this pass belongs
            // to a node that lost its pile or left the snapping cache.
            foreach (KeyValuePair<NodePoint, PileRenderInfo> item in pilesBlockReferences)
            {
                if (!entitiesUsedAfter.Contains(item.Value.Entity2D))
                {
                    entitiesToRemove.Add(item.Value.Entity2D);
                    entitiesToRemove.Add(item.Value.Entity3D);
                    keysToRemove.Add(item.Key);
                }
            }

            Editor.Entities.RemoveFast(entitiesToRemove);

            keysToRemove.ForEachItem(item => pilesBlockReferences.Remove(item));
        }
        
        /// <summary>
        /// Block names join a fixed prefix with the definition label, so all nodes with the same
        /// label share one 2D and one 3D block.
        /// </summary>
        private string GetPileBlockName(PileDefinitionModel definition, bool block3D)
        {
            return GetPileBlockName(definition.Label, block3D);
        }

        private string GetPileBlockName(string definition, bool block3D)
        {
            return (block3D ? "ExtrudePileBlock3D_" : "ExtrudePileBlock_") + definition;
        }

        /// <summary>
        /// Rebuilds one 2D and one 3D block per distinct pile definition in use, skipping unchanged
        /// ones, then deletes pile blocks and footprints no definition uses.
        /// </summary>
        private void RegeneratePilesBlocks()
        {
            pilesUpdatedBlocks.Clear();
            HashSet<string> usedBlock = new HashSet<string>();
            // Nodes without a pile yield null here; the hash set keeps one null and the loop
            // filters it.
            HashSet<PileDefinitionModel> pileModelsToRegeneratePiles = EditorContext.SnappingCache.NodePoints
                .Select(item => ProjectContext.TemporaryAssignments.GetPile(item.Node)).ToHashSet();

            foreach (PileDefinitionModel currentPileModelToRegenrate in pileModelsToRegeneratePiles.Where(item => item != null))
            {
                var dimensions = MatsPilesHelper.GetUniformDimensions(EditorContext, currentPileModelToRegenrate);
                List<Point3D> newGeometry = MatsPilesHelper.GetPilePoints(new Point3D(), dimensions);
                string block2d_Name = GetPileBlockName(currentPileModelToRegenrate, false);
                // Length converted from the pile-length unit to the geometry unit before comparing
                // with pilesLengths.
                double lengthInCurrentUnit = ConvertPileLengthToStructureUnit(currentPileModelToRegenrate.Length);
                IList<Point3D> oldGeometry = pilesGeometries.GetValueOrDefault(currentPileModelToRegenrate.Label)?.Points;

                // The new footprint is cached before the comparison, so it replaces the old one
                // whether or not the block is rebuilt.
                pilesGeometries[currentPileModelToRegenrate.Label] = new EyeshotPolygon(newGeometry);
                // Avoid Pile geometry regenerating if it is the same in the existing block
                if (pilesLengths.GetValueOrDefault(currentPileModelToRegenrate.Label) ==
                    lengthInCurrentUnit &&
                    oldGeometry.AreEqual(pilesGeometries[currentPileModelToRegenrate.Label].Points))
                {
                    Editor.Blocks.TryGetValue(block2d_Name, out Block existingBlock);
                    // The skip applies only when the block still exists in the editor. A missing
                    // block is rebuilt even with the same geometry and length.
                    if (existingBlock != null)
                    {
                        // Keep both 2D and 3D blocks
                        usedBlock.Add(block2d_Name);
                        usedBlock.Add(GetPileBlockName(currentPileModelToRegenrate, true));
                        continue;
                    }
                }
                // Cache  regenerated pile length
                pilesLengths[currentPileModelToRegenrate.Label] = lengthInCurrentUnit;

                // Below here the pile is rebuilt: a flat region for 2D, then an extruded mesh for
                // 3D.
                Block pileBlockModel = new Block(block2d_Name);
                // The last point is dropped before building the region; the footprint cached above
                // was made from the list before this call.
                newGeometry.RemoveLast();
                CustomRegion pileRegion = new CustomRegion(Region.CreatePolygon(newGeometry.ToArray()));

                pileRegion.ColorMethod = colorMethodType.byEntity;

                // To make sure region will be part of small letters rendering
                pileRegion.Plane.Origin += new Point3D(0, 0, RendererConstants.PilesZ);
                pileRegion.MaterialName = PilesMaterial;
                pileRegion.Regen(null);
                pileBlockModel.Entities.Add(pileRegion);

                // The 2D name counts as updated only when a block with this name existed, so
                // references to it are replaced; a brand-new block has no references yet.
                if (Editor.Blocks.Any(item => item.Name == block2d_Name))
                {
                    pilesUpdatedBlocks.Add(block2d_Name);
                }

                Editor.Blocks.AddOrReplace(pileBlockModel);
                usedBlock.Add(block2d_Name);

                //Prepare 3d block:
                string block3d_name = GetPileBlockName(currentPileModelToRegenrate, true);
                pileBlockModel = new Block(block3d_name);
                // The 3D mesh starts from a copy of the region's triangulated vertices, so both
                // blocks share the same footprint.
                CustomMeshEntity pile3D = new CustomMeshEntity((Point3D[])pileRegion.Vertices.Clone(), pileRegion.Triangles);

                pile3D.MaterialName = PilesMaterial;
                pile3D.ColorMethod = colorMethodType.byEntity;
                pile3D.EdgesColor = edgesColor;
                pile3D.EdgeStyle = Mesh.edgeStyleType.VisibleSharp;
                pile3D.LineWeight = RendererConstants.LineWeightOne;
                // Moves the mesh down by the length plus 0.02, then extrudes upward by the length.
                // Example: length 3 gives translate by -3.02 and extrude by 3, so the top face
                // ends 0.02 below the region's vertices.
                pile3D.Translate(0, 0, -0.02 - lengthInCurrentUnit);
                pile3D.ExtrudePlanar(0, 0, lengthInCurrentUnit);
                pileBlockModel.Entities.Add(pile3D);

                // Unlike the 2D name, the 3D name is always marked as updated when rebuilt.
                pilesUpdatedBlocks.Add(block3d_name);

                Editor.Blocks.AddOrReplace(pileBlockModel);
                usedBlock.Add(block3d_name);
            }

            // The prefix also matches the 3D names, so one filter finds both kinds of pile block.
            List<Block> customBlocks = Editor.Blocks.Where(item => item.Name.StartsWith("ExtrudePileBlock")).ToList();
            List<Block> unusedBlock = customBlocks.Where(item => !usedBlock.Contains(item.Name)).ToList();
            Editor.Blocks.RemoveFast(unusedBlock);
            // Footprints are kept only for labels whose 2D block survived this pass.
            List<string> unusedBlocksTile = pilesGeometries.Where(item => !usedBlock.Contains(GetPileBlockName(item.Key, false))).Select(item => item.Key).ToList();
            unusedBlocksTile.ForEach(item => pilesGeometries.Remove(item));
        }

        /// <summary>
        /// Builds a reference at the node's location to the named block and stores the node point
        /// as EntityData; also sets the node's footprint at that location.
        /// </summary>
        private BlockReference CreatePileEntity(NodePoint nodePoint, PileDefinitionModel definition, bool block3D)
        {
            NodeModel nodeModel = nodePoint.Node;
            Point3D nodePosition = nodeModel.Location.Convert();
            string name = GetPileBlockName(definition, block3D);

            nodePoint.PileGeometry = pilesGeometries.GetValueOrDefault(definition.Label)?.Translate(nodePosition);
            CustomBlockReference blockReference = new CustomBlockReference(nodePosition, name)
            {
                EntityData = nodePoint
            };
            // Pile references use visual order -0.5 and column references 0.5.
            blockReference.VisualOrder = -0.5;

            return blockReference;
        }

        /// <summary>
        /// Converts from the pile-length unit to the geometry-dimension unit selected in the model.
        /// </summary>
        private double ConvertPileLengthToStructureUnit(double value)
        {
            LengthUnit toUnit = (LengthUnit)Model.Units.GeometryDimension.SelectedUnit.UnitCode;

            return lengthConverter.Convert((LengthUnit)Model.Units.PilesLength.SelectedUnit.UnitCode, toUnit, value);
        }
        #endregion

        #region Slabs

        /// <summary>
        /// Converts from the slab-thickness unit to the geometry-dimension unit, so extrusion
        /// heights match the shape coordinates.
        /// </summary>
        private double ConvertThicknessToStructureUnit(double value)
        {
            LengthUnit toUnit = (LengthUnit)Model.Units.GeometryDimension.SelectedUnit.UnitCode;

            return lengthConverter.Convert((LengthUnit)Model.Units.SlabThickness.SelectedUnit.UnitCode, toUnit, value);
        }

        /// <summary>
        /// Walks every shape, reusing cached meshes whose inputs are unchanged and building new
        /// ones otherwise, then removes meshes of slabs not rendered this pass.
        /// </summary>
        private void RenderSlabs()
        {
            CustomObservableCollection<ShapeModel> shapes = EditorContext.ProjectContext.Model.Shapes;
            List<CustomMeshEntity> entitiesForAdd = new List<CustomMeshEntity>();
            HashSet<int> renderedSlabs = new HashSet<int>();
            List<Entity> entitiesForRemove = new List<Entity>();
            HashSet<Entity> previousExtrudeEntities = Editor.Entities.Where(item => item.LayerName == ExtrudeLayer && item is CustomMeshEntity).ToHashSet();

            foreach (ShapeModel slab in shapes)
            {
                SlabRenderInfo renderInfo = renderCache.GetValueOrDefault(slab.Assignments.SlabId);
                ShapeGeometry geometry = modelContext.Geometry.Get(slab);

                // A slab is drawn only when its geometry exists, is non-empty and triangulated,
                // and a slab definition is assigned.
                if (geometry != null && !geometry.IsEmpty && geometry.IsTriangulated && slab.Assignments.SlabDefinition != null)
                {
                    renderedSlabs.Add(slab.Assignments.SlabId);

                    string tag = geometry.GetEffectiveText();
                    double thickness = ConvertThicknessToStructureUnit(slab.Assignments.SlabDefinition.Thickness);
                    double verticalOffsetFactor = CalculateOFfset(thickness);

                    // The offset depends on both alignment and thickness, so an alignment change
                    // from Bottom to Middle or Top forces a rebuild.
                    bool update = renderInfo != null && renderInfo.Tag == tag && renderInfo.VerticalOffset == verticalOffsetFactor;
                    if (update && renderInfo.Thickness == thickness)
                    {
                        // The reused mesh gets the current slab object as EntityData, since the
                        // shape instance for this id may differ.
                        renderInfo.Mesh3D.EntityData = slab;
                        if (!previousExtrudeEntities.Contains(renderInfo.Mesh3D))
                        {
                            entitiesForAdd.Add(renderInfo.Mesh3D);
                        }
                        if (!previousExtrudeEntities.Contains(renderInfo.Mesh2D))
                        {
                            entitiesForAdd.Add(renderInfo.Mesh2D);
                        }
                    }
                    else // Add / Replace
                    {
                        if (renderInfo != null)
                        {
                            entitiesForRemove.Add(renderInfo.Mesh3D);
                            entitiesForRemove.Add(renderInfo.Mesh2D);
                        }

                        // The new entry replaces the cache entry for this id before the meshes are
                        // built.
                        renderInfo = new SlabRenderInfo
                        {
                            Tag = tag,
                            VerticalOffset = verticalOffsetFactor,
                            Thickness = thickness,
                        };
                        renderCache[slab.Assignments.SlabId] = renderInfo;

                        renderInfo.Mesh3D = GetSingleSlabEntity(slab, thickness, true);
                        entitiesForAdd.Add(renderInfo.Mesh3D);

                        renderInfo.Mesh2D = GetSingleSlabEntity(slab, thickness, false);
                        entitiesForAdd.Add(renderInfo.Mesh2D);
                    }

                    // Both reused and new meshes go into the render lists, which ProcessVisibility
                    // adds to the editor.
                    rendered3DEntities.Add(renderInfo.Mesh3D);
                    rendered2DEntities.Add(renderInfo.Mesh2D);
                }
                else
                {
                    // The slab has no usable triangulated geometry or no slab definition. Its old
                    // meshes are removed but its cache entry stays, and the unused-cache sweep below
                    // does not catch it either, because the id is not in renderedSlabs.
                    if (renderInfo != null)
                    {
                        entitiesForRemove.Add(renderInfo.Mesh3D);
                        entitiesForRemove.Add(renderInfo.Mesh2D);
                    }
                }
            }

            // Slabs whose id was not rendered this pass, such as deleted shapes; their meshes are
            // removed from the editor below while their entries stay in renderCache.
            List<KeyValuePair<int, SlabRenderInfo>> notUsedInRendered =
                renderCache.Where(item => !renderedSlabs.Contains(item.Key)).ToList();
            entitiesForRemove.AddRange(notUsedInRendered.Select(item => item.Value.Mesh3D));
            entitiesForRemove.AddRange(notUsedInRendered.Select(item => item.Value.Mesh2D));

            Editor.Entities.RemoveFast(entitiesForRemove);
        }

        /// <summary>
        /// Returns the base z of the extruded slab. Example for thickness 0.3: Bottom gives 0 (slab
        /// from 0 to 0.3), Middle gives -0.15 (from -0.15 to 0.15), Top gives -0.3 (from -0.3 to
        /// 0). Any other alignment value throws.
        /// </summary>
        private double CalculateOFfset(double slabThickness)
        {
            switch (slabAlignment)
            {
                case SlabsAlignmentInExtrudeView.Bottom:
                    return 0;
                case SlabsAlignmentInExtrudeView.Middle:
                    return -slabThickness / 2;
                case SlabsAlignmentInExtrudeView.Top:
                    return -slabThickness;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds one slab mesh from a copy of the shape's triangulated vertices: extruded by
        /// thickness when extrude is true, otherwise left flat and lifted to SolidsBaseZ.
        /// </summary>
        private CustomMeshEntity GetSingleSlabEntity(ShapeModel slab, double slabThickness, bool extrude)
        {
            ShapeGeometry geometry = modelContext.Geometry.Get(slab);
            CustomMeshEntity slab3D = new CustomMeshEntity(geometry.MeshVertices.Clone(), geometry.MeshTriangles);

            MatsGeometryHelper geometryHelper = new MatsGeometryHelper();
            // A slab counts as round when its polygon type is Circle or when its first polygon's
            // ordered points form a circle; only polygon 0 is checked.
            bool circleShape = slab.PolygonType == PolygonType.Circle ||
                (slab.PolygonsCount > 0 && geometryHelper.IsCircularPolygon(slab.GetOrderedPoints(0)));

            slab3D.LineTypeMethod = colorMethodType.byEntity;
            slab3D.ColorMethod = colorMethodType.byEntity;
            slab3D.EntityData = slab;
            slab3D.MaterialName = SlabsMaterial;
            slab3D.EdgesColor = edgesColor;
            slab3D.LineWeight = RendererConstants.LineWeightOne;
            slab3D.LightWeight = false;
            slab3D.NormalAveragingMode = Mesh.normalAveragingType.None;
            // Round slabs smooth normals across edges up to 30 degrees so the side looks curved;
            // other slabs use 0.01 radians, keeping every edge sharp.
            slab3D.SmoothingAngle = circleShape ? Utility.DegToRad(30) : 0.01;
            slab3D.EdgeStyle = Mesh.edgeStyleType.VisibleSharp;

            if (extrude)
            {
                double VerticalOffsetFactor = CalculateOFfset(slabThickness);
                // The mesh is moved to its aligned base first, then extruded upward by the full
                // thickness.
                slab3D.Translate(new Vector3D(0, 0, VerticalOffsetFactor));
                slab3D.ExtrudePlanar(0, 0, slabThickness);
            }
            else
            {
                slab3D.Translate(0, 0, RendererConstants.SolidsBaseZ);
            }

            slab3D.VisualOrder = RendererConstants.SolidsBaseZ;

            return slab3D;
        }
        #endregion

        #region Columns

        /// <summary>
        /// Block names join a fixed prefix with the definition label, so all columns with the same
        /// label share one 2D and one 3D block.
        /// </summary>
        private string GetColumnBlockName(ColumnDefinitionModel definition, bool block3D)
        {
            return GetColumnBlockName(definition.Label, block3D);
        }

        private string GetColumnBlockName(string definition, bool block3D)
        {
            return (block3D ? "ExtrudedColumnBlock3D_" : "ExtrudedColumnBlock_") + definition;
        }

        /// <summary>
        /// Blocks must be rebuilt first, because RenderColumnEntities reads columnUpdatedBlocks and
        /// columnGeometries filled here.
        /// </summary>
        private void RenderColumns()
        {
            RegenerateBlocks();
            RenderColumnEntities();
        }

        /// <summary>
        /// Column height is the larger of 6 feet and 4 feet plus the thickest slab, in the geometry
        /// unit. Example in feet: thickest slab 1 gives max(6, 5) = 6; thickest slab 2.5 gives 6.5.
        /// With no slab definitions the thickness is 0 and the height is 6 feet.
        /// </summary>
        private double CalculateColumnHeight()
        {
            // Slabs are ordered by their raw thickness values, which share the slab-thickness
            // unit, so the maximum is found before conversion.
            ShapeModel maxThicknessSlab = this.Model.Shapes.Where(item => item.Assignments.SlabDefinition != null)
                .OrderByDescending(item => item.Assignments.SlabDefinition.Thickness).FirstOrDefault();

            double maxSlabThickness = maxThicknessSlab?.Assignments?.SlabDefinition?.Thickness ?? 0;

            LengthUnit toUnit = (LengthUnit)Model.Units.GeometryDimension.SelectedUnit.UnitCode;

            double sixFeetInCurrentUnit = lengthConverter.Convert(LengthUnit.Foot, toUnit, 6);
            double fourFeetInCurrentUnit = lengthConverter.Convert(LengthUnit.Foot, toUnit, 4);

            maxSlabThickness = ConvertThicknessToStructureUnit(maxSlabThickness);

            return Math.Max(sixFeetInCurrentUnit, fourFeetInCurrentUnit + maxSlabThickness);
        }

        /// <summary>
        /// Rebuilds one 2D and one 3D block per distinct column definition in use, skipping
        /// unchanged ones, then deletes column blocks and footprints no definition uses.
        /// </summary>
        private void RegenerateBlocks()
        {
            columnUpdatedBlocks.Clear();

            HashSet<string> usedBlock = new HashSet<string>();
            // Nodes without a column yield null here; the hash set keeps one null and the loop
            // filters it.
            HashSet<ColumnDefinitionModel> columnModelsToRegenerate = new HashSet<ColumnDefinitionModel>(EditorContext.SnappingCache.NodePoints
                .Select(item => ProjectContext.TemporaryAssignments.GetColumn(item.Node)));

            double columnHeight = CalculateColumnHeight();

            // lastColumnHeight starts at 0 and the height is at least 6 feet, so the first pass
            // rebuilds every column block; later passes rebuild all of them whenever the thickest
            // slab changes the height.
            bool heightChanged = !columnHeight.Equals(lastColumnHeight);
            lastColumnHeight = columnHeight;

            foreach (ColumnDefinitionModel currentColumnModelToRegenrate in columnModelsToRegenerate.Where(item => item != null))
            {
                Point2D dimensions = MatsColumnsHelper.GetColumnGeometry(EditorContext, currentColumnModelToRegenrate);

                List<Point3D> newGeometry = MatsColumnsHelper.GetColumnPoints(currentColumnModelToRegenrate.Type, new Point3D(), dimensions);
                string block2d_Name = GetColumnBlockName(currentColumnModelToRegenrate, false);

                IList<Point3D> oldGeometry = columnGeometries.GetValueOrDefault(currentColumnModelToRegenrate.Label)?.Points;
                // The new footprint is cached before the comparison, so it replaces the old one
                // whether or not the block is rebuilt.
                columnGeometries[currentColumnModelToRegenrate.Label] = new EyeshotPolygon(newGeometry);

                // Avoid column geometry regenerating if it is the same in the existing block
                if (!heightChanged && oldGeometry.AreEqual(columnGeometries[currentColumnModelToRegenrate.Label].Points))
                {
                    Editor.Blocks.TryGetValue(block2d_Name, out Block existingBlock);
                    if (existingBlock != null)
                    {
                        // Keep both 2D and 3D blocks
                        usedBlock.Add(block2d_Name);
                        usedBlock.Add(GetColumnBlockName(currentColumnModelToRegenrate, true));
                        continue;
                    }
                }

                Block columnBlockModel = new Block(block2d_Name);
                // The last point is dropped before building the region; the footprint cached above
                // was made from the list before this call.
                newGeometry.RemoveLast();
                CustomRegion columnRegion = new CustomRegion(Region.CreatePolygon(newGeometry.ToArray()));

                columnRegion.ColorMethod = colorMethodType.byEntity;

                // To make sure region will be part of small letters rendering
                columnRegion.Plane.Origin += new Point3D(0, 0, RendererConstants.ColumnsZ);
                columnRegion.MaterialName = ColumnsMaterial;
                columnRegion.Regen(null);
                columnBlockModel.Entities.Add(columnRegion);

                // Unlike piles, a rebuilt 2D column block is always marked as updated, so
                // references to it are always recreated.
                columnUpdatedBlocks.Add(block2d_Name);

                Editor.Blocks.AddOrReplace(columnBlockModel);
                usedBlock.Add(block2d_Name);

                //Prepare 3d block:
                string block3d_name = GetColumnBlockName(currentColumnModelToRegenrate, true);
                columnBlockModel = new Block(block3d_name);
                CustomMeshEntity column3D = new CustomMeshEntity((Point3D[])columnRegion.Vertices.Clone(), columnRegion.Triangles);

                column3D.MaterialName = ColumnsMaterial;
                column3D.ColorMethod = colorMethodType.byEntity;
                column3D.EdgesColor = edgesColor;
                column3D.EdgeStyle = Mesh.edgeStyleType.VisibleSharp;
                column3D.LineWeight = RendererConstants.LineWeightOne;
                column3D.ShaderType = shaderType.Basic;
                // The column is extruded upward from the region's vertices by the computed height,
                // unlike piles, which extend downward.
                column3D.ExtrudePlanar(0, 0, columnHeight);
                column3D.VisualOrder = RendererConstants.ColumnsZ;

                columnBlockModel.Entities.Add(column3D);
                columnUpdatedBlocks.Add(block3d_name);
                Editor.Blocks.AddOrReplace(columnBlockModel);
                usedBlock.Add(block3d_name);
            }

            // The prefix also matches the 3D names, so one filter finds both kinds of column
            // block.
            List<Block> customBlocks = Editor.Blocks.Where(item => item.Name.StartsWith("ExtrudedColumnBlock")).ToList();
            List<Block> unusedBlock = customBlocks.Where(item => !usedBlock.Contains(item.Name)).ToList();
            Editor.Blocks.RemoveFast(unusedBlock);
            List<string> unusedBlocksTile = columnGeometries.Where(item => !usedBlock.Contains(GetColumnBlockName(item.Key, false))).Select(item => item.Key).ToList();
            unusedBlocksTile.ForEach(item => columnGeometries.Remove(item));
        }

        /// <summary>
        /// Walks every node point with a column, reusing or recreating its 2D and 3D references,
        /// then drops references for nodes with no column left.
        /// </summary>
        private void RenderColumnEntities()
        {
            List<BlockReference> entitiesToAdd = new List<BlockReference>();
            HashSet<BlockReference> entitiesUsedAfter = new HashSet<BlockReference>();
            HashSet<Entity> entitiesToRemove = new HashSet<Entity>();

            foreach (NodePoint nodePoint in EditorContext.SnappingCache.NodePoints)
            {
                ColumnDefinitionModel definition = ProjectContext.TemporaryAssignments.GetColumn(nodePoint.Node);
                if (definition == null)
                    continue;

                ColumnRenderInfo renderInfo = columnBlockReferences.GetValueOrDefault(nodePoint);
                BlockReference entity2D = renderInfo?.Entity2D;
                BlockReference entity3D = renderInfo?.Entity3D;

                string block2dName = GetColumnBlockName(definition, false);
                string block3dName = GetColumnBlockName(definition, true);

                // A reference is reused only when it already points to this definition's 2D block
                // and that block was not rebuilt this pass.
                if (entity2D != null && entity2D.BlockName == block2dName &&
                    !columnUpdatedBlocks.Contains(block2dName)) // Update
                {
                    bool updateGeometry = entity2D.InsertionPoint != nodePoint.Node.Point;

                    if (updateGeometry)
                    {
                        entity2D.InsertionPoint = nodePoint.Node.Point;
                        entity3D.InsertionPoint = nodePoint.Node.Point;
                    }

                    if (entity2D.BlockName != block2dName)
                    {
                        entity2D.BlockName = block2dName;
                    }
                    if (entity3D.BlockName != block3dName)
                    {
                        entity3D.BlockName = block3dName;
                    }
                    if (updateGeometry)
                    {
                        // The footprint cached at the origin is translated to the node's new
                        // point.
                        nodePoint.ColumnGeometry = columnGeometries.GetValueOrDefault(definition.Label)?.Translate(nodePoint.Node.Point);
                    }

                    if (columnUpdatedBlocks.Contains(entity2D.BlockName))
                    {
                        entity2D.RegenMode = regenType.RegenAndCompile;
                        entity3D.RegenMode = regenType.RegenAndCompile;
                    }

                    rendered2DEntities.Add(entity2D);
                    rendered3DEntities.Add(entity3D);

                    renderInfo.Entity2D = entity2D;
                    renderInfo.Entity3D = entity3D;

                    entitiesUsedAfter.Add(entity2D);
                    entitiesUsedAfter.Add(entity3D);
                }
                else // Add / Replace
                {
                    if (entity2D != null)
                    {
                        entitiesToRemove.Add(entity2D);
                    }

                    if (entity3D != null)
                    {
                        entitiesToRemove.Add(entity3D);
                    }

                    entity2D = CreateColumnEntity3D(nodePoint, definition, false);
                    entity3D = CreateColumnEntity3D(nodePoint, definition, true);

                    renderInfo = new ColumnRenderInfo();
                    renderInfo.Entity2D = entity2D;
                    renderInfo.Entity3D = entity3D;
                    columnBlockReferences[nodePoint] = renderInfo;

                    entitiesToAdd.Add(entity2D);
                    entitiesToAdd.Add(entity3D);

                    entitiesUsedAfter.Add(entity2D);
                    entitiesUsedAfter.Add(entity3D);

                    rendered2DEntities.Add(entity2D);
                    rendered3DEntities.Add(entity3D);
                }
            }

            // Remove old entities.
            List<NodePoint> keysToRemove = new List<NodePoint>();
            // Any cached pair whose 2D reference was neither reused nor created this pass belongs
            // to a node that lost its column or left the snapping cache.
            foreach (KeyValuePair<NodePoint, ColumnRenderInfo> item in columnBlockReferences)
            {
                if (!entitiesUsedAfter.Contains(item.Value.Entity2D))
                {
                    entitiesToRemove.Add(item.Value.Entity2D);
                    entitiesToRemove.Add(item.Value.Entity3D);
                    keysToRemove.Add(item.Key);
                }
            }

            Editor.Entities.RemoveFast(entitiesToRemove);

            keysToRemove.ForEachItem(item => columnBlockReferences.Remove(item));
        }

        /// <summary>
        /// Builds both the 2D and 3D column references; block3D only picks the block name. Stores
        /// the node point as EntityData and sets the node's footprint at its location.
        /// </summary>
        private BlockReference CreateColumnEntity3D(NodePoint nodePoint, ColumnDefinitionModel definition, bool block3D)
        {
            NodeModel nodeModel = nodePoint.Node;
            Point3D nodePosition = nodeModel.Location.Convert();
            string name = GetColumnBlockName(definition, block3D);

            nodePoint.ColumnGeometry = columnGeometries.GetValueOrDefault(definition.Label)?.Translate(nodePosition);
            CustomBlockReference blockReference = new CustomBlockReference(nodePosition, name)
            {
                EntityData = nodePoint
            };
            // Unlike pile references, column references also carry the columns material
            // themselves.
            blockReference.MaterialName = ColumnsMaterial;
            blockReference.VisualOrder = 0.5;

            return blockReference;
        }
        #endregion

        #endregion
    }
}
