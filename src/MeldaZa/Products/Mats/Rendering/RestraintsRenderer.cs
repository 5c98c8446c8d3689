/*
 * Draws restraint and spring symbols for the project's nodes in the Eyeshot editor. Render first
 * clears the restraints layer and refreshes colors and symbol sizes. If anything changed, it
 * rebuilds the shared block definitions. It then creates one block reference for each fixed or
 * slaved degree of freedom and for each nodal spring. Block definitions are named after the
 * RenderType values, and every reference is stored with its node point, so PlaceEntities can
 * offset it around the node again whenever the offset size changes. After a view fit, sizes are
 * recomputed on the application thread. If they differ, the blocks are rebuilt and the existing
 * references are placed and added again without building the list anew.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.RestraintType;
using Block = devDept.Eyeshot.Block;
using Color = System.Drawing.Color;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using Entity = devDept.Eyeshot.Entities.Entity;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using Environment = devDept.Eyeshot.Environment;


namespace MeldaZa.Products.Mats.Rendering
{
    /// <summary>
    /// Responsible for rendering restraints
    /// </summary>
    internal sealed class RestraintsRenderer : BaseRenderer, IRestraintsRenderer
    {
        /// <summary>
        /// Names of the two materials that Initialize creates or updates on every call: the fixed
        /// one takes the restraint color and the slaved one is fully transparent.
        /// </summary>
        private const string FixedRestraintMaterial = "FixedRestraintMaterial";
        private const string SlavedRestraintMaterial = "SlavedRestraintMaterial";

        /// <summary>
        /// Runs parallel to entities: each block reference added to entities gets exactly one
        /// metadata entry here, so PlaceEntities can move it. Both lists are filled together by
        /// CreateEntity and CreateSpringEntity and cleared together by RenderEntities.
        /// </summary>
        private readonly List<RestraintRenderMetadata> renderMetadata = new List<RestraintRenderMetadata>();
        private readonly IGridRenderer gridRenderer;
        /// <summary>
        /// The block references currently making up the restraints layer. ProcessOnCameraChange
        /// uses this list both to decide whether any work is needed and to add the references to
        /// the layer again.
        /// </summary>
        private readonly List<Entity> entities = new List<Entity>();
        /// <summary>
        /// Cached colors that Initialize compares against the current settings to report whether
        /// the block geometry must be rebuilt.
        /// </summary>
        private Color restraintColor;
        private Color springColor;
        /// <summary>
        /// Readonly as a reference only: the static CalculateSizeParameters overwrites its
        /// properties in place, and CreateBlocks and PlaceEntities read them afterwards.
        /// </summary>
        private readonly RestraintsSizeParameters sizeParameters = new RestraintsSizeParameters();

        /// <inheritdoc/>
        public RestraintsRenderer(IProjectContext projectContext, IEditorContext editorContext, IGridRenderer gridRenderer)
            : base(projectContext, editorContext)
        {
            this.gridRenderer = gridRenderer;
            // Refits change the grid box, so symbol sizes and offsets are recomputed after each
            // fit. Dispose detaches this handler.
            editorContext.Editor.ViewFitted += Editor_ViewFitted;
        }

        /// <summary>
        /// Symbols are drawn only when nodes are shown, at least one of springs or fixed/slaved
        /// restraints is enabled, and the view is not an extrude, mesh or contours view.
        /// </summary>
        private bool ShowRestraints => Options.ShowNodes && (Options.ShowSprings || Options.ShowSlavedAndFixed) && 
                   !IsExtrudeOrMeshOrContours;

        /// <inheritdoc/>
        public void ClearAll()
        {
            // Only re-runs Initialize. The layer is recreated if it is missing, and colors and
            // materials are refreshed. The returned color-change flag is discarded, and the
            // entities and metadata lists are left as they are.
            Initialize();
        }

        /// <inheritdoc/>
        public void Render()
        {
            // Removal happens before the visibility check, so turning restraints off still clears
            // any symbols already on the layer.
            var anyRemoved = Editor.Entities.RemoveFast(item => item.LayerName == RestraintsLayer);
            // Initialize must run before CalculateSizeParameters and CreateBlocks, because the
            // block styles read the restraintColor and springColor fields it sets.
            var updateColors = Initialize();
            if (!ShowRestraints)
                return;

            // A node counts when it has a spring label, any restraint or any slaved node, as
            // HasAnyRestraintsAssigned checks.
            var anyRestraintsAssigned = ProjectContext.Model.Nodes.Any(HasAnyRestraintsAssigned);
            var sizeOrColorsChanged = CalculateSizeParameters() | updateColors;
            // Blocks are rebuilt when sizes or colors changed, when restraints exist, or when old
            // symbols were removed, so references never point at stale definitions.
            if (sizeOrColorsChanged | anyRestraintsAssigned | anyRemoved)
                CreateBlocks();

            // RenderEntities runs whenever any node has assignments, or sizes or colors changed.
            // It also runs when symbols were removed and no node has assignments; in that case it
            // only empties both lists. It is skipped only when nothing is assigned, nothing was
            // removed and nothing changed.
            if ((sizeOrColorsChanged || anyRemoved != anyRestraintsAssigned) | anyRestraintsAssigned)
                RenderEntities();
        }

        /// <summary>
        /// Derives every symbol dimension from symbolSize and the restraints size percentage in the
        /// render options, writing the results into sizeParameters in place.
        /// </summary>
        internal static void CalculateSizeParameters(IEditorContext context, RestraintsSizeParameters sizeParameters,
            MatsRenderOptions renderOptions, double symbolSize)
        {
            // RestraintsSize is a percentage: 100 gives a factor of 1 and 50 gives 0.5.
            var scaleFactor = renderOptions.RestraintsSize / 100d;
            // The circle sizes and shift below are fractions of this length. With MainLineLength
            // L, LargeCircleSize is 0.5L, SmallCircleSize 0.35L, MediumCircleSize 0.425L and
            // CircleShift 0.75L.
            var mainLineLength = symbolSize * scaleFactor * PointLoadsRenderer.BaseMainLineLengthFactor * 0.32;
            sizeParameters.MainLineLength = mainLineLength;
            sizeParameters.LargeCircleSize = mainLineLength * 0.5;
            sizeParameters.SmallCircleSize = sizeParameters.LargeCircleSize * 0.7;
            sizeParameters.MediumCircleSize = sizeParameters.LargeCircleSize * 0.85;
            sizeParameters.CircleShift = mainLineLength * 0.75;
            sizeParameters.LineThickness = 1;
            // Example: with symbolSize 10 and RestraintsSize 50, the factor is 0.5, so
            // ArrowHeadWidth is 2 and ArrowHeadHeight is 5. SpringWidth is then 1.8 and
            // SpringHeight 8.8, and the Dz arrow is 1.6 wide and 4 high.
            sizeParameters.ArrowHeadWidth = symbolSize * scaleFactor * 0.4;
            sizeParameters.ArrowHeadHeight = symbolSize * scaleFactor;
            sizeParameters.SpringWidth = (float)sizeParameters.ArrowHeadWidth * 0.9f;
            sizeParameters.SpringHeight = (float)sizeParameters.ArrowHeadWidth * 4.4f;
            sizeParameters.DzArrowHeadHeight = sizeParameters.ArrowHeadHeight * 0.8;
            sizeParameters.DzArrowHeadWidth = sizeParameters.ArrowHeadWidth * 0.8;
            context.Editor.UpdateExtremeCoordinates();
            // The offset that separates symbols around a node is half the current snapping
            // distance. The editor's extreme coordinates are updated just before that distance is
            // read.
            sizeParameters.OffsetAroundNode = context.Snapping.GetDistance() * 0.5;
        }

        /// <summary>
        /// Dispose method. Un-subscribe the event listeners.
        /// </summary>
        public new void Dispose()
        {
            // Only detaches the ViewFitted handler added in the constructor; it does not call
            // base.Dispose.
            EditorContext.Editor.ViewFitted -= Editor_ViewFitted;
        }

        private void Editor_ViewFitted(object sender, EventArgs e)
        {
            // Nothing is scheduled while restraints are hidden.
            if (!ShowRestraints)
                return;
            // The work is queued asynchronously on the application thread and is not run inside
            // the event handler.
            LayoutHelper.BeginInvokeOnApplicationThread(ProcessOnCameraChange);
        }

        private void ProcessOnCameraChange()
        {
            try
            {
                // Short-circuits: with no existing references the sizes are not recalculated here,
                // and the next Render recalculates them. Work happens only when a recalculation
                // actually changes a size.
                if (entities.Any() && CalculateSizeParameters())
                {
                    CreateBlocks();
                    // Blocks are redefined at the new size, and the existing references are moved
                    // to the new offset without scanning the nodes again. Any exception on this
                    // path is swallowed by the catch below.
                    PlaceEntities();
                    this.ReAddRange(entities, RestraintsLayer);
                }
            }
            catch
            {
                //ignore
            }
        }

        /// <summary>
        /// Fits a cut circle next to the main line of a block. Each call also flattens the arc to
        /// the XY plane.
        /// </summary>
        private void TransformRestraint(Entity entity, double translation, bool rotate90)
        {
            // Scaling about the origin squeezes X to 0.4, keeps Y and zeroes Z. The round arc
            // becomes a narrow ellipse across the line. Scaling comes first so the later
            // translation is not scaled.
            entity.Scale(new Point3D(), 0.4, 1, 0);
            // Moves the arc along +X to the given distance from the node end of the main line.
            entity.Translate(translation, 0, 0);
            // Rotating after translating turns the shift with the arc, so it sits along +Y and
            // matches the rotated main line of the Ry blocks.
            if (rotate90)
                entity.Rotate(Math.PI / 2, Vector3D.AxisZ, Point3D.Origin);
        }

        /// <summary>
        /// CustomLineEntity and CustomLinearPath get the same style through two overloads,
        /// StyleLine and StyleLinePath. Color and weight come from the entity and not from the
        /// layer, so the restraint color and thickness apply.
        /// </summary>
        private void StyleLine(CustomLineEntity thisLine)
        {
            thisLine.ColorMethod = colorMethodType.byEntity;
            thisLine.Color = restraintColor;
            thisLine.LineWeight = sizeParameters.LineThickness;
            thisLine.LineWeightMethod = colorMethodType.byEntity;
            thisLine.VisualOrder = RendererConstants.RestraintsZ;
        }

        private void StyleLinePath(CustomLinearPath thisLine)
        {
            thisLine.ColorMethod = colorMethodType.byEntity;
            thisLine.Color = restraintColor;
            thisLine.LineWeight = sizeParameters.LineThickness;
            thisLine.LineWeightMethod = colorMethodType.byEntity;
            thisLine.VisualOrder = RendererConstants.RestraintsZ;
        }

        /// <summary>
        /// Block names are fixed, so AddOrReplace overwrites the previous definition on every
        /// rebuild. Existing references pick up the new geometry by name. A non-zero translateZ
        /// lifts every entity of the block by that amount first.
        /// </summary>
        private void AddBlock(Block block, double translateZ)
        {
            if (translateZ != 0)
            {
                block.Entities.ForEach(item =>
                {
                    item.Translate(0, 0, translateZ);
                });
            }
            Editor.Blocks.AddOrReplace(block);
        }

        /// <summary>
        /// Builds the seven block definitions. Their names must equal the RenderType member names,
        /// because CreateEntity references blocks by renderType.ToString(). Each symbol is drawn
        /// around the origin, which becomes the reference's insertion point.
        /// </summary>
        private void CreateBlocks()
        {
            // All three circle radii use MediumCircleSize, so the two-radius CreateCutCircle
            // overload still produces a round arc here.
            double mainLineLength = sizeParameters.MainLineLength;
            double circleSize = sizeParameters.MediumCircleSize;
            double circleSizeX = sizeParameters.MediumCircleSize;
            double circleSizeY = sizeParameters.MediumCircleSize;
            double circleShift = sizeParameters.CircleShift;
            // The slave blocks' second arc sits at 0.8 of the first shift. With L = 10 the arcs
            // sit at 7.5 and 6, giving the double mark that distinguishes slaved from fixed.
            double secondCircleShift = sizeParameters.CircleShift * 0.8;

            #region Fixed support

            // Fixed Rx: a line along +X from the node end, plus one arc at CircleShift.
            CustomLineEntity mainLine = new CustomLineEntity(new Point3D(0, 0), new Point3D(mainLineLength, 0));
            StyleLine(mainLine);
            CustomLinearPath leftCircle =
                new CustomLinearPath(CreateCutCircle(circleSize))
                    .Also(item => TransformRestraint(item, circleShift, false));
            StyleLinePath(leftCircle);

            Block fixedBlockRx = new Block("FixedRx");
            fixedBlockRx.Entities.Add(mainLine);
            fixedBlockRx.Entities.Add(leftCircle);
            AddBlock(fixedBlockRx, RendererConstants.RestraintsZ);

            #region Rotation restraints Y
            mainLine = new CustomLineEntity(new Point3D(0, 0), new Point3D(mainLineLength, 0));
            // For Ry the same line is rotated 90° about Z, so it runs along +Y.
            // TransformRestraint's rotate90 flag rotates the arcs to match.
            mainLine.Rotate(Math.PI / 2, Vector3D.AxisZ);
            StyleLine(mainLine);
            leftCircle =
                new CustomLinearPath(CreateCutCircle(circleSize))
                    .Also(item => TransformRestraint(item, circleShift, true));
            StyleLinePath(leftCircle);

            Block fixedBlockRy = new Block("FixedRy");
            fixedBlockRy.Entities.Add(mainLine);
            fixedBlockRy.Entities.Add(leftCircle);

            AddBlock(fixedBlockRy, RendererConstants.RestraintsZ);
            #endregion

            #region Horizontal Displacement restraints

            mainLine = new CustomLineEntity(new Point3D(0, 0), new Point3D(mainLineLength, 0));
            StyleLine(mainLine);
            leftCircle =
                new CustomLinearPath(CreateCutCircle(circleSize))
                    .Also(item => TransformRestraint(item, circleShift, false));
            StyleLinePath(leftCircle);
            // The second arc makes slave blocks differ from fixed ones, which have a single arc.
            CustomLinearPath leftCircle2 =
                new CustomLinearPath(CreateCutCircle(circleSizeX, circleSizeY))
                    .Also(item => TransformRestraint(item, secondCircleShift, false));
            StyleLinePath(leftCircle2);

            Block slaveBlockRx = new Block("SlaveRx");
            slaveBlockRx.Entities.Add(mainLine);
            slaveBlockRx.Entities.Add(leftCircle);
            slaveBlockRx.Entities.Add(leftCircle2);

            AddBlock(slaveBlockRx, RendererConstants.RestraintsZ);
            #endregion
            #region Rotation Displacement Y

            mainLine = new CustomLineEntity(new Point3D(0, 0), new Point3D(mainLineLength, 0));
            mainLine.Rotate(Math.PI / 2, Vector3D.AxisZ);
            StyleLine(mainLine);
            leftCircle =
                new CustomLinearPath(CreateCutCircle(circleSize))
                    .Also(item => TransformRestraint(item, circleShift, true));
            StyleLinePath(leftCircle);
            leftCircle2 =
                new CustomLinearPath(CreateCutCircle(circleSizeX, circleSizeY))
                    .Also(item => TransformRestraint(item, secondCircleShift, true));
            StyleLinePath(leftCircle2);

            Block slaveBlockRy = new Block("SlaveRy");
            slaveBlockRy.Entities.Add(mainLine);
            slaveBlockRy.Entities.Add(leftCircle);
            slaveBlockRy.Entities.Add(leftCircle2);

            AddBlock(slaveBlockRy, RendererConstants.RestraintsZ);
            #endregion

            #endregion
            #region Restraints dZ
            // The Dz arrow uses its own sizes, each 0.8 of the point-load arrow head.
            double arrowHeight = sizeParameters.DzArrowHeadHeight;
            double arrowWidth = sizeParameters.DzArrowHeadWidth;

            {
                // Before moving, the stem runs from y = -h to 0 and the triangle's base lies on y
                // = 0 with its apex at y = h.
                mainLine = new CustomLineEntity(new Point3D(0, -arrowHeight), new Point3D(0, 0));
                StyleLine(mainLine);
                leftCircle = new CustomLinearPath(
                    new Point3D(-arrowWidth, 0),
                    new Point3D(arrowWidth, 0),
                    new Point3D(0, arrowHeight),
                    new Point3D(-arrowWidth, 0)
                );
                StyleLinePath(leftCircle);

                fixedBlockRx = new Block("FixedDz");
                fixedBlockRx.Entities.Add(mainLine);
                fixedBlockRx.Entities.Add(leftCircle);
                // Shifting by -h puts the triangle's apex exactly at the origin, so the tip of the
                // arrow touches the node and the stem trails behind it.
                fixedBlockRx.Entities.ForEach(entity => entity.Translate(0, -arrowHeight, 0));
                // Rotating -45° about the origin turns the stem from pointing down to pointing
                // down-left. This matches PlaceEntities, which moves Dz symbols by -offset in both
                // X and Y.
                fixedBlockRx.Entities.ForEach(entity => entity.Rotate(-Math.PI / 4, Vector3D.AxisZ, Point3D.Origin));
                AddBlock(fixedBlockRx, RendererConstants.RestraintsZ);
            }

            {
                mainLine = new CustomLineEntity(new Point3D(0, -arrowHeight), new Point3D(0, 0));
                StyleLine(mainLine);
                leftCircle = new CustomLinearPath(
                    new Point3D(-arrowWidth, 0),
                    new Point3D(arrowWidth, 0),
                    new Point3D(0, arrowHeight),
                    new Point3D(-arrowWidth, 0)
                );
                StyleLinePath(leftCircle);
                // Slaved Dz adds a smaller open chevron inside the arrow head, half the width and
                // 0.7 of the height, to tell it apart from fixed Dz.
                leftCircle2 = new CustomLinearPath(
                    new Point3D(-arrowWidth / 2, 0),
                    new Point3D(0, arrowHeight * 0.7),
                    new Point3D(arrowWidth / 2, 0)
                );
                StyleLinePath(leftCircle2);

                Block slaveBlockDz = new Block("SlaveDz");
                slaveBlockDz.Entities.Add(mainLine);
                slaveBlockDz.Entities.Add(leftCircle);
                slaveBlockDz.Entities.Add(leftCircle2);
                slaveBlockDz.Entities.ForEach(entity => entity.Translate(0, -arrowHeight, 0));
                slaveBlockDz.Entities.ForEach(entity => entity.Rotate(-Math.PI / 4, Vector3D.AxisZ, Point3D.Origin));
                AddBlock(slaveBlockDz, RendererConstants.RestraintsZ);

            }
            #endregion

            #region Spring Restraint
            {
                // The spring uses its own color and visual order instead of StyleLinePath, so
                // springs can be colored and layered separately from restraints.
                CustomLinearPath spring = new CustomLinearPath(GetSpringLinePoints(Point3D.Origin));
                spring.ColorMethod = colorMethodType.byEntity;
                spring.Color = springColor;
                spring.LineWeightMethod = colorMethodType.byEntity;
                spring.LineWeight = sizeParameters.LineThickness;
                spring.VisualOrder = RendererConstants.SpringsZ;

                // A base bar 1.5 times the zigzag width, at the spring's lower end (y =
                // -SpringHeight/2).
                CustomLineEntity springHorizontalLine = new CustomLineEntity(new Point3D(-sizeParameters.SpringWidth * 0.75, -sizeParameters.SpringHeight / 2f), new Point3D(sizeParameters.SpringWidth * 0.75, -sizeParameters.SpringHeight / 2f));
                springHorizontalLine.ColorMethod = colorMethodType.byEntity;
                springHorizontalLine.Color = springColor;
                springHorizontalLine.LineWeightMethod = colorMethodType.byEntity;
                springHorizontalLine.LineWeight = sizeParameters.LineThickness;
                springHorizontalLine.VisualOrder = RendererConstants.SpringsZ;

                Block springBlock = new Block("Spring");
                springBlock.Entities.Add(spring);
                springBlock.Entities.Add(springHorizontalLine);
                // Moving down by half the height places the spring's top end at the origin, with
                // the spring hanging below it.
                springBlock.Entities.ForEach(entity => entity.Translate(0, -sizeParameters.SpringHeight / 2f, 0));
                // Rotating +45° points the spring down-right. This matches PlaceEntities, which
                // offsets springs by +X and -Y.
                springBlock.Entities.ForEach(entity => entity.Rotate(Math.PI / 4, Vector3D.AxisZ, Point3D.Origin));
                AddBlock(springBlock, RendererConstants.SpringsZ);
                
            }
            #endregion
        }

        /// <summary>
        /// Makes sure the restraints layer exists, then reloads colors from settings with alpha
        /// forced to 255. Returns true when either color differs from the cached one. On the first
        /// call the fields still hold the default Color, so the result is true.
        /// </summary>
        private bool Initialize()
        {
            if (!LayerExists(RestraintsLayer))
            {
                RecreateLayer(RestraintsLayer);
            }

            var rc = Color.FromArgb(255, EyeshotHelper.Convert(Settings.ObjectsSettings.RestraintsColor));
            var sc = Color.FromArgb(255, EyeshotHelper.Convert(Settings.ObjectsSettings.SpringsColor));
            var colorsChanged = rc != restraintColor || springColor != sc;
            restraintColor = rc;
            springColor = sc;
            var transparent = Color.FromArgb(0, 0, 0, 0);

            CreateOrUpdateMaterial(FixedRestraintMaterial, restraintColor);
            // The slaved material is set to fully transparent black whatever the settings say.
            CreateOrUpdateMaterial(SlavedRestraintMaterial, transparent);
            return colorsChanged;
        }

        /// <summary>
        /// Each member name is also a block name created in CreateBlocks, so renaming one side
        /// breaks the lookup.
        /// </summary>
        private enum RenderType
        {
            FixedRx, FixedRy, FixedDz,
            SlaveRx, SlaveRy, SlaveDz,
            Spring
        }

        /// <summary>
        /// Adds one block reference for a restraint symbol at the node and records it for
        /// PlaceEntities. EntityData carries the node itself.
        /// </summary>
        private void CreateEntity(RenderType renderType, NodeModel node)
        {
            var position = (Point3D)node.Point.Clone();
            // The point is cloned so setting Z does not alter the node.
            position.Z = RendererConstants.RestraintsZ;
            var blockReference = new CustomBlockReference(position, renderType.ToString(), 0d)
                { EntityData = node, VisualOrder = RendererConstants.RestraintsZ };
            entities.Add(blockReference);
            // OriginalPoint keeps the node's own point rather than the Z-adjusted clone, so the
            // insertion point set later by PlaceEntities carries the node's Z.
            renderMetadata.Add(new RestraintRenderMetadata { OriginalPoint = node.Point, Reference = blockReference, Type = renderType });
        }

        /// <summary>
        /// Links a block reference to its symbol type and base point, so it can be moved again when
        /// the offset changes without scanning the nodes.
        /// </summary>
        private sealed class RestraintRenderMetadata
        {
            public BlockReference Reference { get; set; }
            public RenderType Type { get; set; }
            public Point3D OriginalPoint { get; set; }
        }

        /// <summary>
        /// Sets each reference's insertion point to its base point shifted by OffsetAroundNode in a
        /// direction chosen by type, so symbols on the same node do not overlap. Example: offset 1
        /// at node (10, 5) puts Rx at (11, 5), Ry at (10, 6), Dz at (9, 4) and the spring at (11,
        /// 4).
        /// </summary>
        private void PlaceEntities()
        {
            foreach (RestraintRenderMetadata item in renderMetadata)
            {
                // Cloning keeps the stored base point, and therefore the node's point, unmodified
                // across repeated placements.
                var translatedPoint = (Point3D)item.OriginalPoint.Clone();
                switch (item.Type)
                {
                    case RenderType.FixedRx:
                    case RenderType.SlaveRx:
                        translatedPoint.X += sizeParameters.OffsetAroundNode;
                        break;

                    case RenderType.FixedRy:
                    case RenderType.SlaveRy:
                        translatedPoint.Y += sizeParameters.OffsetAroundNode;
                        break;

                    case RenderType.FixedDz:
                    case RenderType.SlaveDz:
                        translatedPoint.X -= sizeParameters.OffsetAroundNode;
                        translatedPoint.Y -= sizeParameters.OffsetAroundNode;
                        break;

                    case RenderType.Spring:
                        translatedPoint.X += sizeParameters.OffsetAroundNode;
                        translatedPoint.Y -= sizeParameters.OffsetAroundNode;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // The references are already in the lists. RegenMode is set to compile only, and
                // no full regeneration is requested.
                item.Reference.InsertionPoint = translatedPoint;
                item.Reference.RegenMode = regenType.CompileOnly;
            }
        }

        /// <summary>
        /// Rebuilds both lists from the model. For each node, it adds a spring and at most one
        /// reference each for DZ, RY and RX, then places them and adds them to the restraints
        /// layer.
        /// </summary>
        private void RenderEntities()
        {
            renderMetadata.Clear();
            entities.Clear();
            // The spring flag comes from the editor's render options, while the fixed/slaved flag
            // comes from Options.
            var renderSprings = EditorContext.RenderOptions.ShowSprings;
            var showSlavedAndFixed = Options.ShowSlavedAndFixed;
            foreach (var item in ProjectContext.Model.Nodes)
            {
                if (!HasAnyRestraintsAssigned(item))
                    continue;

                // Whitespace-only labels create no spring here, although HasAnyRestraintsAssigned
                // counts them because it only tests for empty.
                if (!string.IsNullOrWhiteSpace(item.Assignments.NodalSpringLabel) && renderSprings)
                    CreateSpringEntity(item);

                // Fixed restraints are looked up among the RestraintType values, and slaved ones
                // among DegreeOfFreedom values.
                bool hasFixedDz = item.Assignments.Restraints.Contains(DZ);
                if (showSlavedAndFixed)
                {
                    if (hasFixedDz || item.Assignments.SlavedNodes.Any(slavedNode => slavedNode.Slave == DegreeOfFreedom.DZ))
                    {
                        // When a degree of freedom is both fixed and slaved, only the fixed symbol
                        // is drawn.
                        var renderType = hasFixedDz ? RenderType.FixedDz : RenderType.SlaveDz;
                        CreateEntity(renderType, item);
                    }
                }

                bool hasFixedRy = item.Assignments.Restraints.Contains(RY);
                if (showSlavedAndFixed)
                {
                    if (hasFixedRy || item.Assignments.SlavedNodes.Any(slavedNode => slavedNode.Slave == DegreeOfFreedom.RY))
                    {
                        var renderType = hasFixedRy ? RenderType.FixedRy : RenderType.SlaveRy;
                        CreateEntity(renderType, item);
                    }
                }

                bool hasFixedRx = item.Assignments.Restraints.Contains(RX);
                if (showSlavedAndFixed)
                {
                    // RX is the last check in the loop, so continue here only skips the RX symbol
                    // for this node.
                    if (!hasFixedRx &&
                        !item.Assignments.SlavedNodes.Any(slavedNode => slavedNode.Slave == DegreeOfFreedom.RX)) continue;
                    var renderType = hasFixedRx ? RenderType.FixedRx : RenderType.SlaveRx;
                    CreateEntity(renderType, item);
                }
            }

            // Placement must follow creation, because new references start at the node point
            // without the type's offset.
            PlaceEntities();
            this.AddRange(entities, RestraintsLayer);
        }

        /// <summary>
        /// True when the node has a non-empty spring label, any restraint or any slaved node.
        /// </summary>
        private bool HasAnyRestraintsAssigned(NodeModel node)
        {
            NodeAssignmentsModel nodeAssignmentsModel = node.Assignments;
            return !string.IsNullOrEmpty(node.Assignments.NodalSpringLabel) ||
                   nodeAssignmentsModel.Restraints.Any() ||
                   nodeAssignmentsModel.SlavedNodes.Any() ||
                   nodeAssignmentsModel.Restraints.Any();
        }

        /// <summary>
        /// Returns 21 points on an ellipse with radii sizeX and sizeY. The arc runs from 30° to
        /// 330° in 15° steps, leaving a 60° gap centred on the +X axis.
        /// </summary>
        private IList<Point3D> CreateCutCircle(double sizeX, double sizeY)
        {
            var list = new List<Point3D>();
            // Twenty segments of 15° cover 300°. The step comes from a 24-part division of the
            // full circle, not from the segment count.
            var segments = 20;
            var initialAngle = 30d;
            var anglePerStep = 360f / 24;
            for (int i = 0; i <= segments; i++)
            {
                double angleRadians = GeometryHelper.DegreeToRadian(initialAngle + anglePerStep * i);
                // Example: with radius r, the first point at 30° is (0.866r, 0.5r) and the last at
                // 330° is (0.866r, -0.5r).
                var x = sizeX * Math.Cos(angleRadians);
                var y = sizeY * Math.Sin(angleRadians);
                list.Add(new Point3D(x, y));
            }

            return list;
        }

        /// <summary>
        /// Gives a round arc with both radii equal.
        /// </summary>
        private IList<Point3D> CreateCutCircle(double sizeX) => CreateCutCircle(sizeX, sizeX);

        /// <summary>
        /// Adds the spring reference for a node, with Z set to SpringsZ, and records it as a Spring
        /// for PlaceEntities.
        /// </summary>
        private void CreateSpringEntity(NodeModel node)
        {
            var point = (Point3D)node.Point.Clone();
            point.Z = RendererConstants.SpringsZ;
            var blockReference = new CustomBlockReference(point, "Spring", 0d)
            {
                EntityData = node,
                VisualOrder = RendererConstants.SpringsZ
            };
            entities.Add(blockReference);
            // Here OriginalPoint is the Z-adjusted clone, so spring insertion points keep
            // SpringsZ.
            renderMetadata.Add(new RestraintRenderMetadata
            {
                Type = RenderType.Spring, Reference = blockReference, OriginalPoint = point
            });
        }

        /// <summary>
        /// Builds the six-point zigzag, centred vertically on the given point. With height H and
        /// width W around the origin, the points run from (0, -H/2) through (-W, -0.05H) and (W,
        /// 0.05H) to (0, H/2).
        /// </summary>
        private Point3D[] GetSpringLinePoints(Point3D point)
        {
            var width = sizeParameters.SpringWidth;
            var height = sizeParameters.SpringHeight;

            var shift = height / 2f;
            double pointX = point.X;
            double pointY = point.Y - shift;
            return new[]
            {
                new Point3D(pointX, pointY),
                new Point3D(pointX, pointY + 0.25 * height),
                new Point3D(pointX - width, pointY + 0.45 * height),
                new Point3D(pointX + width, pointY + 0.55 * height),
                new Point3D(pointX, pointY + 0.75 * height),
                new Point3D(pointX, pointY + height)
            };
        }

        /// <summary>
        /// Calculates size parameters.
        /// </summary>
        /// <returns><see langword="false"/> if parameters didn't change, otherwise <see langword="true"/>.</returns>
        private bool CalculateSizeParameters()
        {
            // Symbol size is derived from the grid renderer's current grid box, so it follows zoom
            // and view changes.
            var symbolSize = this.CalculateSymbolSize(gridRenderer.SmartGridBox, 0.045);
            // The snapshot is taken before the static overload overwrites sizeParameters in place,
            // so the two can be compared afterwards.
            var copiedParameters = sizeParameters.Clone();
            CalculateSizeParameters(EditorContext, sizeParameters, EditorContext.RenderOptions, symbolSize);
            // Compares every field with exact equality, so any difference, however small, counts
            // as a change and triggers rebuilding.
            return !sizeParameters.AreEqual(copiedParameters);
        }

        /// <summary>
        /// Holds every dimension used to build and place restraint symbols. The initial values
        /// apply only until the first calculation overwrites them.
        /// </summary>
        public sealed class RestraintsSizeParameters
        {
            public double MainLineLength { get; set; } = 14;
            public float SpringWidth { get; set; }
            public float SpringHeight { get; set; }
            public double ArrowHeadWidth { get; set; } = 1.5;
            public double ArrowHeadHeight { get; set; } = 2;

            public double DzArrowHeadWidth { get; set; } = 1.5;
            public double DzArrowHeadHeight { get; set; } = 2;

            /// <summary>
            /// LabelOffset is not assigned by the shown size calculation, but it still takes part
            /// in comparison and cloning.
            /// </summary>
            public float LabelOffset { get; set; }

            public double LargeCircleSize { get; set; }
            public double SmallCircleSize { get; set; }
            public double MediumCircleSize { get; set; }
            public double CircleShift { get; set; }
            public double OffsetAroundNode { get; set; }
            public float LineThickness { get; set; } = 1f;

            /// <summary>
            /// Exact field-by-field comparison. Any new property must be added both here and in
            /// Clone, or its changes will not trigger a rebuild.
            /// </summary>
            public bool AreEqual(RestraintsSizeParameters parameters)
            {
                return ArrowHeadHeight == parameters.ArrowHeadHeight &&
                       ArrowHeadWidth == parameters.ArrowHeadWidth &&
                       LargeCircleSize == parameters.LargeCircleSize &&
                       SmallCircleSize == parameters.SmallCircleSize &&
                       MainLineLength == parameters.MainLineLength &&
                       MediumCircleSize == parameters.MediumCircleSize &&
                       LineThickness == parameters.LineThickness &&
                       SpringHeight == parameters.SpringHeight &&
                       SpringWidth == parameters.SpringWidth &&
                       LabelOffset == parameters.LabelOffset &&
                       CircleShift == parameters.CircleShift &&
                       OffsetAroundNode == parameters.OffsetAroundNode &&
                       DzArrowHeadHeight == parameters.DzArrowHeadHeight &&
                       DzArrowHeadWidth == parameters.DzArrowHeadWidth;
            }

            /// <summary>
            /// Copies all fourteen properties, so the result stays independent of later in-place
            /// updates to the original.
            /// </summary>
            public RestraintsSizeParameters Clone() =>
                new RestraintsSizeParameters
                {
                    ArrowHeadHeight = ArrowHeadHeight,
                    ArrowHeadWidth = ArrowHeadWidth,
                    LargeCircleSize = LargeCircleSize,
                    SmallCircleSize = SmallCircleSize,
                    MainLineLength = MainLineLength,
                    MediumCircleSize = MediumCircleSize,
                    LineThickness = LineThickness,
                    SpringHeight = SpringHeight,
                    SpringWidth = SpringWidth,
                    LabelOffset = LabelOffset,
                    CircleShift = CircleShift,
                    OffsetAroundNode = OffsetAroundNode,
                    DzArrowHeadHeight = DzArrowHeadHeight,
                    DzArrowHeadWidth = DzArrowHeadWidth
                };
        }
    }
}
