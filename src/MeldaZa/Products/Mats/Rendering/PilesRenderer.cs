/*
 * Draws a filled outline for every node that has a pile definition, as Eyeshot block references on
 * the piles layer. Render prepares the layer and materials, then RegenerateBlocks builds two
 * blocks per pile label and records which ones it replaced. One block is normal and one, for
 * selection, is lifted higher. RenderEntities then compares the node points in the snapping cache
 * with the references it already holds, and keeps, recreates or removes each one.
 * InvalidateSelection only swaps each reference between its normal and selected block. The
 * geometries, blockReferences and updatedBlocks collections persist between calls, and
 * RenderEntities depends on updatedBlocks having been filled by RegenerateBlocks in the same pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Piles;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Editor;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Editor.Core;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MeldaZa.Products.Mats.Model;
using Region = devDept.Eyeshot.Entities.Region;

namespace MeldaZa.Products.Mats.Rendering {
    #region PilesRenderer
    internal sealed class PilesRenderer : BaseRenderer, IPilesRenderer {
        #region Constants
        /// <summary>
        /// Material names given to the region inside the normal and selected blocks; Initialize
        /// creates or updates the material under each name before any block is built.
        /// </summary>
        private const string PilesMaterial = "PilesMaterial";
        private const string SelectedPilesMaterial = "SelectedPilesMaterial";
        #endregion

        #region Fields
        /// <summary>
        /// Outline of each pile label as a polygon around the origin, kept between passes so
        /// RegenerateBlocks can tell whether an outline changed and so each node's geometry can be
        /// moved to its position.
        /// </summary>
        private readonly Dictionary<string, EyeshotPolygon> geometries = new Dictionary<string, EyeshotPolygon>();
        /// <summary>
        /// The reference currently in the editor for each node point; RenderEntities diffs against
        /// it and InvalidateSelection walks it.
        /// </summary>
        private readonly Dictionary<NodePoint, ShapeWithLabelBlockReferenceEntity> blockReferences = new Dictionary<NodePoint, ShapeWithLabelBlockReferenceEntity>();
        /// <summary>
        /// Names of blocks that already existed and were replaced during the latest
        /// RegenerateBlocks; cleared at its start, and RenderEntities recreates any reference to
        /// such a block.
        /// </summary>
        private readonly HashSet<string> updatedBlocks = new HashSet<string>();
        #endregion

        #region Instance Methods
        public PilesRenderer(IProjectContext projectContext, IEditorContext editorContext)
            : base(projectContext, editorContext) { }

        public static int NumberOfCircleSides => 40;

        /// <summary>
        /// Removes every pile entity and forgets the references, after making sure the layer and
        /// materials exist; blocks and stored outlines stay for the next Render.
        /// </summary>
        public void ClearAll() {
            Initialize();
            Editor.Entities.RemoveFast(item => item.LayerName == PilesLayer);
            blockReferences.Clear();
        }

        public void Render() {
            Editor.BeginInit();

            Initialize();
            // Blocks must be rebuilt before RenderEntities, because its keep-or-recreate choice
            // reads updatedBlocks from this pass.
            RegenerateBlocks();

            // Piles show only in the flat, undeformed view; in any other state everything on the
            // layer is removed and the map emptied, so a later Render recreates all references.
            if (Options.ShowPiles && !Options.Extrude && !IsDeformedContourShown) {
                RenderEntities();
            } else {
                Editor.Entities.RemoveFast(item => item.LayerName == PilesLayer);
                blockReferences.Clear();
            }

            Editor.EndInit();
        }

        /// <summary>
        /// Switches each held reference between its normal and selected block without rebuilding
        /// anything, and regenerates the editor entities only when at least one reference changed.
        /// </summary>
        public void InvalidateSelection() {
            var hasInvalidated = false;
            foreach (var blockReference in blockReferences.ToList()) {
                var blockEntity = blockReference.Value;
                var pile = ProjectContext.TemporaryAssignments.GetPile(blockEntity.Node);
                if (IsPileCurrentlySelected(blockEntity.NodePoint)) {
                    // A reference already styled as selected is left alone, so repeated calls with
                    // an unchanged selection do no work.
                    if (!blockEntity.ApplySelectionStyle) {
                        blockEntity.BlockName = GetBlockName(pile, true);
                        // The entity's Draw reads this edge color and thickness only while
                        // ApplySelectionStyle is true.
                        blockEntity.ShapeEdgeSelectionColor = System.Drawing.Color.FromArgb(255, 171, 206, 130);
                        blockEntity.ShapeEdgeSelectionThickness = 2f;
                        blockEntity.ApplySelectionStyle = true;
                        blockEntity.VisualOrder = RendererConstants.SelectedPileZ;
                        blockEntity.RegenMode = regenType.RegenAndCompile;
                        hasInvalidated = true;
                    }
                } else {
                    var blockName = GetBlockName(pile, false);
                    // Comparing names catches both a reference leaving the selection and one whose
                    // pile now has a different label.
                    if (!string.Equals(blockName, blockEntity.BlockName)) {
                        blockEntity.BlockName = blockName;
                        blockEntity.ApplySelectionStyle = false;
                        blockEntity.VisualOrder = RendererConstants.PilesZ;
                        blockEntity.RegenMode = regenType.RegenAndCompile;
                        hasInvalidated = true;
                    }
                }
            }
            if (hasInvalidated) {
                Editor.Entities.Regen();
            }
        }

        /// <summary>
        /// Recreates the piles layer if it is missing and refreshes both materials, the normal one
        /// from the current settings color and the selected one from a fixed color.
        /// </summary>
        private void Initialize() {
            if (!LayerExists(PilesLayer)) {
                RecreateLayer(PilesLayer);
            }
            var pileColor = Settings.ObjectsSettings.PilesColor.Convert();
            var selectedPileColor = Color.FromArgb(255, 192, 186, 167);
            CreateOrUpdateMaterial(PilesMaterial, pileColor);
            CreateOrUpdateMaterial(SelectedPilesMaterial, selectedPileColor);
        }

        private void RenderEntities() {
            var entitiesToAdd = new List<BlockReference>();
            var entitiesToKeep = new HashSet<BlockReference>();
            var outdatedEntities = new HashSet<Entity>();
            // Only nodes that currently carry a pile definition get a reference; nodes without one
            // fall through and their old references are removed below.
            foreach (var nodePoint in EditorContext.SnappingCache.NodePoints) {
                var pileDefinition = ProjectContext.TemporaryAssignments.GetPile(nodePoint.Node);
                if (pileDefinition != null) {
                    var existingEntity = blockReferences.GetValueOrDefault(nodePoint);
                    var blockName = GetBlockName(pileDefinition, false);
                    // An existing reference is reused only when it points at the normal block for
                    // the current label and that block was not replaced this pass; a reference
                    // showing the selected block fails the name match and is rebuilt as
                    // unselected.
                    if (existingEntity != null && existingEntity.BlockName == blockName && !updatedBlocks.Contains(blockName)) {
                        var regen = false;
                        // A moved node keeps its reference but gets a new insertion point and a
                        // full regen.
                        if (existingEntity.InsertionPoint != nodePoint.Node.Point) {
                            existingEntity.InsertionPoint = nodePoint.Node.Point;
                            existingEntity.RegenMode = regenType.RegenAndCompile;
                            regen = true;
                        }
                        if (existingEntity.BlockName != blockName) {
                            existingEntity.BlockName = blockName;
                        }
                        if (pileDefinition.Label != existingEntity.Label || regen) {
                            // PileGeometry is re-translated from the label's outline so it stays
                            // at the node's current point; it is null when no outline is stored
                            // for the label.
                            nodePoint.PileGeometry = geometries.GetValueOrDefault(pileDefinition.Label)?.Translate(nodePoint.Node.Point);
                        }
                        if (updatedBlocks.Contains(existingEntity.BlockName)) {
                            existingEntity.RegenMode = regenType.RegenAndCompile;
                        }
                        entitiesToKeep.Add(existingEntity);
                    } else {
                        // The stale reference is queued for removal; the new one overwrites its
                        // map entry below.
                        if (existingEntity != null) {
                            outdatedEntities.Add(existingEntity);
                        }
                        existingEntity = CreatePileEntity(nodePoint, pileDefinition);
                        existingEntity.Label = pileDefinition.Label;
                        entitiesToAdd.Add(existingEntity);
                        entitiesToKeep.Add(existingEntity);
                        blockReferences[nodePoint] = existingEntity;
                    }
                }
            }
            // Keys are collected first and removed after the loop, because a dictionary cannot be
            // changed while it is being enumerated.
            var nodePointsToRemove = new List<NodePoint>();
            foreach (var pair in blockReferences) {
                if (!entitiesToKeep.Contains(pair.Value)) {
                    outdatedEntities.Add(pair.Value);
                    nodePointsToRemove.Add(pair.Key);
                }
            }
            AddRange(entitiesToAdd, PilesLayer);
            Editor.Entities.RemoveFast(outdatedEntities);
            nodePointsToRemove.ForEachItem(item => blockReferences.Remove(item));
        }

        private bool IsPileCurrentlySelected(NodePoint pile) => EditorContext.Selection.Piles.SelectedObjects.Contains(pile.Node);

        private string GetBlockName(PileDefinitionModel definition, bool selected) => GetBlockName(definition.Label, selected);

        /// <summary>
        /// Builds block names from the label, for example label P1 gives PileBlock_P1 and
        /// PileBlock_Selected_P1; both start with PileBlock_, the prefix RegenerateBlocks uses to
        /// find its own blocks.
        /// </summary>
        private string GetBlockName(string definition, bool selected) {
            if (selected) {
                return "PileBlock_Selected_" + definition;
            }
            return "PileBlock_" + definition;
        }

        /// <summary>
        /// Rebuilds the normal and selected block for each distinct pile definition in use, reuses
        /// blocks whose outline is unchanged, and deletes pile blocks and outlines no longer in
        /// use.
        /// </summary>
        private void RegenerateBlocks() {
            updatedBlocks.Clear();
            var usedBlocks = new HashSet<string>();
            // The hash set collapses nodes that share one definition, so each definition is built
            // once; the null from nodes without a pile is filtered in the loop.
            var pileDefinitions = EditorContext.SnappingCache.NodePoints
                .Select(item => ProjectContext.TemporaryAssignments.GetPile(item.Node))
                .ToHashSet();
            foreach (var pileDefinitionModel in pileDefinitions.Where(item => item != null)) {
                var pileDimension = MatsPilesHelper.GetUniformDimensions(EditorContext, pileDefinitionModel);
                // The outline is computed at the origin; references place it at each node through
                // their insertion point.
                var pilePoints = MatsPilesHelper.GetPilePoints(new Point3D(), pileDimension);
                pilePoints.RemoveLast();
                var blockName = GetBlockName(pileDefinitionModel, false);
                // The previous outline is read before it is overwritten so the two can be
                // compared.
                var oldPoints = geometries.GetValueOrDefault(pileDefinitionModel.Label)?.Points;
                geometries[pileDefinitionModel.Label] = new EyeshotPolygon(pilePoints);
                // When the outline is unchanged and the block still exists, the block is kept as
                // it is. Nothing is marked as updated, so the references to it survive. The
                // selected twin block is not checked on this path, and is kept with it.
                if (oldPoints.AreEqual(geometries[pileDefinitionModel.Label].Points)) {
                    Editor.Blocks.TryGetValue(blockName, out var blockCheck);
                    if (blockCheck != null) {
                        usedBlocks.Add(blockName);
                        usedBlocks.Add(GetBlockName(pileDefinitionModel, true));
                        continue;
                    }
                }
                // The normal block holds a single region lifted to PilesZ; the reference entity's
                // Draw takes the block's first entity as that region.
                var block = new Block(blockName);
                var customRegion = new CustomRegion(Region.CreatePolygon(pilePoints.ToArray())) {
                    ColorMethod = colorMethodType.byEntity,
                    MaterialName = PilesMaterial
                };
                customRegion.Translate(0, 0, RendererConstants.PilesZ);
                block.Entities.Add(customRegion);
                AddBlock(blockName, block, usedBlocks);

                // The selected block is a clone whose region is translated again, so it ends at
                // PilesZ plus SelectedPileZ rather than at SelectedPileZ alone.
                block = (Block)block.Clone();
                block.Entities[0].MaterialName = SelectedPilesMaterial;
                block.Entities[0].Translate(0, 0, RendererConstants.SelectedPileZ);
                blockName = GetBlockName(pileDefinitionModel, true);
                AddBlock(blockName, block, usedBlocks);
            }
            // Any pile block not used in this pass, such as one whose label no longer appears, is
            // removed, and an outline is dropped once neither of its two blocks is in use.
            var allBlocks = Editor.Blocks.Where(item => item.Name.StartsWith("PileBlock_")).ToList();
            var toRemove = allBlocks.Where(item => !usedBlocks.Contains(item.Name)).ToList();
            Editor.Blocks.RemoveFast(toRemove);
            var geometriesToRemove = geometries
                .Where(item => !usedBlocks.Contains(GetBlockName(item.Key, false)) && !usedBlocks.Contains(GetBlockName(item.Key, true)))
                .Select(item => item.Key).ToList();
            geometriesToRemove.ForEach(item => geometries.Remove(item));
        }

        /// <summary>
        /// Adds or replaces the block, marks it used, and records a replacement in updatedBlocks so
        /// references to the old definition are recreated.
        /// </summary>
        private void AddBlock(string blockName, Block block, ISet<string> usedBlock) {
            block.Name = blockName;
            if (Editor.Blocks.Any(item => item.Name == blockName)) {
                updatedBlocks.Add(blockName);
            }
            Editor.Blocks.AddOrReplace(block);
            usedBlock.Add(blockName);
        }

        /// <summary>
        /// Creates an unrotated reference to the normal block at the node's location and stores the
        /// outline moved there on the node point; the caller sets Label and adds the reference to
        /// the editor.
        /// </summary>
        private ShapeWithLabelBlockReferenceEntity CreatePileEntity(NodePoint nodePoint, PileDefinitionModel definition) {
            var node = nodePoint.Node;
            var position = node.Location.Convert();
            var blockName = GetBlockName(definition, false);
            nodePoint.PileGeometry = geometries.GetValueOrDefault(definition.Label)?.Translate(position);
            var blockEntity = new ShapeWithLabelBlockReferenceEntity(position, blockName, 0) {
                EntityData = nodePoint,
                NodePoint = nodePoint,
                VisualOrder = RendererConstants.PilesZ
            };
            return blockEntity;
        }
        #endregion
    }
    #endregion
}
