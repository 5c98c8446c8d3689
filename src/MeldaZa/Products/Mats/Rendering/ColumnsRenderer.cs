/*
 * Keeps the editor's column layer in step with the column assignments of the snapped node points.
 * Render first rebuilds the shared block definitions, one unselected and one selected block per
 * column label. It reuses blocks whose outline has not changed and deletes those that are no
 * longer used. It then creates, moves or removes one block reference per node that has a column.
 * The geometries, blockReferences and updatedBlocks fields carry state between passes, and
 * RegenerateBlocks must fill updatedBlocks before RenderColumnEntities reads it.
 * InvalidateSelection only swaps block names and styles on existing references.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;

using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

using devDept.Eyeshot.Entities;
using devDept.Geometry;

using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Columns;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;

using Block = devDept.Eyeshot.Block;
using Color = System.Drawing.Color;

#endregion

namespace MeldaZa.Products.Mats.Rendering
{
    #region Classes

    internal sealed class ColumnsRenderer : BaseRenderer, IColumnsRenderer
    {
        #region Fields

        private const string ColumnsMaterial = "ColumnsMaterial";

        private const string SelectedColumnsMaterial = "SelectedColumnsMaterial";

        /// <summary>
        /// Origin-based column outline per column label; it is compared on the next pass to decide
        /// whether a block must be rebuilt, and translated to each node to give that node's
        /// ColumnGeometry.
        /// </summary>
        private readonly Dictionary<string, EyeshotPolygon> geometries = new Dictionary<string, EyeshotPolygon>();

        /// <summary>
        /// One reference entity per node point, reused across renders while its block and position
        /// still fit.
        /// </summary>
        private readonly Dictionary<NodePoint, ShapeWithLabelBlockReferenceEntity> blockReferences = new Dictionary<NodePoint, ShapeWithLabelBlockReferenceEntity>();

        /// <summary>
        /// Names of blocks rebuilt in the current RegenerateBlocks pass; references to these blocks
        /// are recreated so they pick up the new definition.
        /// </summary>
        private readonly HashSet<string> updatedBlocks = new HashSet<string>();

        #endregion

        #region  Constructors and Destructors

        public ColumnsRenderer(IProjectContext projectContext, IEditorContext editorContext)
            : base(projectContext, editorContext)
        {

        }

        #endregion

        #region Properties

        public static int NumberOfCircleSides => 40;

        #endregion

        #region Public methods

        /// <summary>
        /// Only re-ensures the layer and the material colors; cached blocks, geometries and
        /// references are left as they are.
        /// </summary>
        public void ClearAll()
        {
            this.Initialize();
        }

        public void Render()
        {
            // All block and entity changes of the pass happen between BeginInit and EndInit.
            Editor.BeginInit();

            this.Initialize();

            // Blocks are regenerated even when columns are hidden, so the definitions are current
            // when columns are shown again.
            this.RegenerateBlocks();

            if (Options.ShowColumns && !Options.Extrude && !IsDeformedContourShown)
            {
                this.RenderEntities();
            }
            else
            {
                // When columns are hidden, every entity on the columns layer is removed and both
                // caches are emptied, so the next visible render starts with no cached outlines or
                // references.
                Editor.Entities.RemoveFast(item => item.LayerName == ColumnsLayer);
                this.blockReferences.Clear();
                this.geometries.Clear();
            }

            Editor.EndInit();
        }

        public void InvalidateSelection()
        {
            // Tracks whether any reference changed, so Regen runs at most once and not at all when
            // nothing changed.
            var changed = false;

            foreach (var item in this.blockReferences)
            {
                var nodeReference = item.Value;

                var columnDefinition = this.ProjectContext.TemporaryAssignments.GetColumn(nodeReference.Node);

                if (EditorContext.Selection.Columns.SelectedObjects.Contains(nodeReference.Node))
                {
                    // ApplySelectionStyle marks references that were already switched, so a
                    // reference is left untouched while it stays selected.
                    if(!nodeReference.ApplySelectionStyle)
                    {
                        nodeReference.BlockName = this.GetBlockName(columnDefinition, true);
                        nodeReference.ShapeEdgeSelectionColor = Color.FromArgb(255, 171, 206, 130);
                        nodeReference.ShapeEdgeSelectionThickness = 2;
                        nodeReference.ApplySelectionStyle = true;
                        nodeReference.VisualOrder = RendererConstants.SelectedColumnsZ;
                        nodeReference.RegenMode = regenType.RegenAndCompile;
                        changed = true;
                    }                 
                }
                else
                {
                    // An unselected reference changes only when its block name differs from the
                    // unselected name, e.g. 'ColumnBlock_Selected_C1' reverts to 'ColumnBlock_C1'.
                    var blockName = this.GetBlockName(columnDefinition, false);

                    if(!string.Equals(blockName, nodeReference.BlockName))
                    {
                        nodeReference.BlockName = blockName;
                        nodeReference.ApplySelectionStyle = false;
                        nodeReference.VisualOrder = RendererConstants.ColumnsZ;
                        nodeReference.RegenMode = regenType.RegenAndCompile;
                        changed = true;
                    }
                }
            }

            if (changed)
            {
                Editor.Entities.Regen(null);
            }
        }

        #endregion
        #region Methods

        private void Initialize()
        {
            // Recreates the columns layer only when it is missing; the materials are created or
            // updated every time, so a changed columns color takes effect.
            if (!LayerExists(ColumnsLayer))
            {
                this.RecreateLayer(ColumnsLayer);
            }

            var columnsColor = EyeshotHelper.Convert(this.Settings.ObjectsSettings.ColumnsColor);
            var selectedColumnsColor = Color.FromArgb(255, 192, 186, 167);

            CreateOrUpdateMaterial(ColumnsMaterial, columnsColor);
            CreateOrUpdateMaterial(SelectedColumnsMaterial, selectedColumnsColor);
        }

        private void RenderEntities()
        {
            this.RenderColumnEntities();
        }

        private string GetBlockName(ColumnDefinitionModel definition, bool selected)
        {
            return this.GetBlockName(definition.Label, selected);
        }

        /// <summary>
        /// Example: label 'C1' gives 'ColumnBlock_C1', or 'ColumnBlock_Selected_C1' when selected;
        /// both carry the 'ColumnBlock_' prefix that RegenerateBlocks uses to find stale blocks.
        /// </summary>
        private string GetBlockName(string definition, bool selected)
        {
            if (selected)
            {
                return "ColumnBlock_Selected_" + definition;
            }

            return "ColumnBlock_" + definition;
        }

        private void RegenerateBlocks()
        {
            this.updatedBlocks.Clear();

            var usedBlock = new HashSet<string>();

            // Distinct column definitions across all node points; nodes without a column yield
            // null, which is filtered out below.
            var columns = new HashSet<ColumnDefinitionModel>(EditorContext.SnappingCache.NodePoints.Select(item => this.ProjectContext.TemporaryAssignments.GetColumn(item.Node)));
            foreach (var column in columns.Where(item => item != null))
            {
                var columnSize = MatsColumnsHelper.GetColumnGeometry(EditorContext, column);
                var points = MatsColumnsHelper.GetColumnPoints(column.Type, new Point3D(), columnSize);
                points.RemoveLast();

                var blockName = this.GetBlockName(column, false);
                // Geometries are keyed by label, so definitions that share a label share one
                // outline and one block pair, and the last one processed wins.
                var existingPoints = this.geometries.GetValueOrDefault(column.Label)?.Points;
                this.geometries[column.Label] = new EyeshotPolygon(points);
                // If the outline is unchanged and the block exists, both names are marked in use
                // and nothing is rebuilt.
                if (existingPoints.AreEqual(this.geometries[column.Label].Points))
                {
                    Editor.Blocks.TryGetValue(blockName, out var block);
                    if (block is not null)
                    {
                        usedBlock.Add(blockName);
                        usedBlock.Add(this.GetBlockName(column, true));
                        continue;
                    }
                }

                // The unselected block holds a single region at ColumnsZ, filled with the columns
                // material.
                var cornerBlock = new Block(blockName);
                var cornersRegion = new CustomRegion(Region.CreatePolygon(points.ToArray()));
                cornersRegion.ColorMethod = colorMethodType.byLayer;
                cornersRegion.MaterialName = ColumnsMaterial;
                cornersRegion.Translate(0, 0, RendererConstants.ColumnsZ);
                cornerBlock.Entities.Add(cornersRegion);

                this.updatedBlocks.Add(blockName);
                Editor.Blocks.AddOrReplace(cornerBlock);
                usedBlock.Add(blockName);

                blockName = this.GetBlockName(column, true);
                // The selected variant is a clone renamed, moved a further SelectedColumnsZ along
                // Z and given the selected material.
                cornerBlock = (Block)cornerBlock.Clone();
                cornerBlock.Name = blockName;
                cornerBlock.Entities[0].Translate(0, 0, RendererConstants.SelectedColumnsZ);
                cornerBlock.Entities[0].MaterialName = SelectedColumnsMaterial;
                this.updatedBlocks.Add(blockName);
                Editor.Blocks.AddOrReplace(cornerBlock);
                usedBlock.Add(blockName);
            }

            // Any 'ColumnBlock_' block not marked in use during this pass is deleted, e.g. the
            // blocks of a label that no node uses any more.
            var firstPassBlocks = Editor.Blocks.Where(item => item.Name.StartsWith("ColumnBlock_")).ToList();
            var oldBlocks = firstPassBlocks.Where(item => !usedBlock.Contains(item.Name)).ToList();

            Editor.Blocks.RemoveFast(oldBlocks);

            // An outline is kept while either block name of its label is still in use.
            var oldBlockGeometries = this.geometries.Where(item => !usedBlock.Contains(this.GetBlockName(item.Key, false)) && !usedBlock.Contains(this.GetBlockName(item.Key, true))).Select(item => item.Key).ToList();
            oldBlockGeometries.ForEach(item => this.geometries.Remove(item));
        }

        private void RenderColumnEntities()
        {
            // Holds references to add, references kept or created this pass, and entities to
            // delete; additions and deletions are applied together after the loop.
            var newBlockReferences = new List<BlockReference>();
            var usedBlockReferences = new HashSet<BlockReference>();
            var entitiesToRemove = new HashSet<Entity>();

            foreach (var nodePoint in EditorContext.SnappingCache.NodePoints)
            {
                var columnDefinition = this.ProjectContext.TemporaryAssignments.GetColumn(nodePoint.Node);

                if (columnDefinition is null)
                {
                    continue;
                }

                var nodeReference = this.blockReferences.GetValueOrDefault(nodePoint);
                var blockName = this.GetBlockName(columnDefinition, false);

                // A reference is reused only if it already points at this node's unselected block
                // and that block was not rebuilt this pass. A reference that currently shows the
                // selected block does not match, so it is replaced by a new unselected one.
                if (nodeReference is not null && nodeReference.BlockName == blockName && !this.updatedBlocks.Contains(blockName))
                {
                    var changed = false;
                    // A moved node gets its insertion point updated in place, and the entity is
                    // flagged for regeneration.
                    if (nodeReference.InsertionPoint != nodePoint.Node.Point)
                    {
                        nodeReference.InsertionPoint = nodePoint.Node.Point;
                        nodeReference.RegenMode = regenType.RegenAndCompile;
                        changed = true;
                    }

                    if (nodeReference.BlockName != blockName)
                    {
                        nodeReference.BlockName = blockName;
                    }

                    // The node's ColumnGeometry is refreshed when the label differs or the node
                    // moved, using the cached outline translated to the node point.
                    if ((columnDefinition.Label != nodeReference.Label) || changed)
                    {
                        nodePoint.ColumnGeometry = this.geometries.GetValueOrDefault(columnDefinition.Label)?.Translate(nodePoint.Node.Point);
                    }

                    if (this.updatedBlocks.Contains(nodeReference.BlockName))
                    {
                        nodeReference.RegenMode = regenType.RegenAndCompile;
                    }

                    usedBlockReferences.Add(nodeReference);
                    continue;
                }

                // The stale reference is removed from the editor; its dictionary entry is
                // overwritten further down.
                if (nodeReference is not null)
                {
                    entitiesToRemove.Add(nodeReference);
                }

                nodeReference = this.CreateEntity(nodePoint, columnDefinition);
                nodeReference.Label = columnDefinition.Label;
                newBlockReferences.Add(nodeReference);
                usedBlockReferences.Add(nodeReference);
                this.blockReferences[nodePoint] = nodeReference;
            }

            var nodePointsForReset = new List<NodePoint>();
            // Unused references belong to nodes that left the snapping cache or lost their column;
            // these are deleted and their entries removed.
            foreach (var item in this.blockReferences)
            {
                if (usedBlockReferences.Contains(item.Value))
                {
                    continue;
                }

                entitiesToRemove.Add(item.Value);
                nodePointsForReset.Add(item.Key);
            }

            this.AddRange(newBlockReferences, ColumnsLayer);
            Editor.Entities.RemoveFast(entitiesToRemove);

            // Entries are removed after the loop because the dictionary cannot change while it is
            // being enumerated.
            nodePointsForReset.ForEachItem(item => this.blockReferences.Remove(item));
        }

        private ShapeWithLabelBlockReferenceEntity CreateEntity(NodePoint nodePoint, ColumnDefinitionModel columnDefinition)
        {
            var node = nodePoint.Node;

            // The insertion point comes from the node location with rotation 0, and the outline is
            // translated to the same point so ColumnGeometry matches the drawn block.
            var point = node.Location.Convert();
            var blockName = this.GetBlockName(columnDefinition, false);

            nodePoint.ColumnGeometry = this.geometries.GetValueOrDefault(columnDefinition.Label)?.Translate(point);
            var result = new ShapeWithLabelBlockReferenceEntity(point, blockName, 0);
            // Both EntityData and NodePoint carry the node point, which ties the entity back to
            // its node.
            result.EntityData = nodePoint;
            result.NodePoint = nodePoint;
            result.VisualOrder = RendererConstants.ColumnsZ;

            return result;
        }

        #endregion
    }

    #endregion
}
