/*
 * Extends a block reference with styling that is applied to its block's shared region only while
 * this reference is drawn. Draw looks up the block by name and takes its first entity as a region.
 * It overrides the region's material and, when selection styling is on, its edge color, line width
 * and plane origin, then calls the base drawing and restores the saved values. The piles renderer
 * sets NodePoint, Label and VisualOrder to tie each reference back to its pile node.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Editor.Core;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using static devDept.Eyeshot.Environment;
using devDept.Geometry;

namespace MeldaZa.Products.Mats.Rendering {
    internal sealed class ShapeWithLabelBlockReferenceEntity : BlockReference, IVisuallyOrderedEntity {
        /// <summary>
        /// Each constructor passes its arguments unchanged to BlockReference; the added properties
        /// start at their defaults, with ApplySelectionStyle off and ShapeMaterial null.
        /// </summary>
        public ShapeWithLabelBlockReferenceEntity(double x, double y, double z, string blockName, double rotationAngleInRadians)
            : base(x, y, z, blockName, rotationAngleInRadians) { }

        public ShapeWithLabelBlockReferenceEntity(double x, double y, double z, string blockName, linearUnitsType globalUnits, BlockKeyedCollection blocks, double rotationAngleInRadians)
            : base(x, y, z, blockName, globalUnits, blocks, rotationAngleInRadians) { }

        public ShapeWithLabelBlockReferenceEntity(double x, double y, double z, string blockName, double sx, double sy, double sz, double rotationAngleInRadians)
            : base(x, y, z, blockName, sx, sy, sz, rotationAngleInRadians) { }

        public ShapeWithLabelBlockReferenceEntity(Point3D insPoint, string blockName, double rotationAngleInRadians)
            : base(insPoint, blockName, rotationAngleInRadians) { }

        public ShapeWithLabelBlockReferenceEntity(Point3D insPoint, string blockName, double sx, double sy, double sz, double rotationAngleInRadians)
            : base(insPoint, blockName, sx, sy, sz, rotationAngleInRadians) { }

        public ShapeWithLabelBlockReferenceEntity(string blockName)
            : base(blockName) { }

        public ShapeWithLabelBlockReferenceEntity(Transformation t, string blockName)
            : base(t, blockName) { }

        public ShapeWithLabelBlockReferenceEntity(Transformation t, string blockName, linearUnitsType globalUnits, BlockKeyedCollection blocks)
            : base(t, blockName, globalUnits, blocks) { }

        #region Serialization
        /// <summary>
        /// Copies only the BlockReference state through the base constructor; the properties
        /// declared here keep their defaults.
        /// </summary>
        protected ShapeWithLabelBlockReferenceEntity(BlockReference another) : base(another) { }

        /// <summary>
        /// Deserialization constructor; the properties declared here are not read from info, so
        /// they come back at their defaults.
        /// </summary>
        public ShapeWithLabelBlockReferenceEntity(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion


        #region Instance Properties
        
        #region Data
        /// <summary>
        /// Gets or sets a value indicating whether to hide text.
        /// </summary>
        public bool HideText { get; set; }

        /// <summary>
        /// Gets or sets a value representing the material of the shape
        /// </summary>
        public string ShapeMaterial { get; set; }

        /// <summary>
        /// Gets or sets a value representing the edge color of the shape
        /// </summary>
        public Color ShapeEdgeSelectionColor { get; set; }

        /// <summary>
        /// Gets or sets a value representing the edge thickness of the shape
        /// </summary>
        public float ShapeEdgeSelectionThickness { get; set; }

        /// <summary>
        /// When true, Draw applies ShapeEdgeSelectionColor, ShapeEdgeSelectionThickness and
        /// ShapePlaneShift to the region; the piles renderer turns it on for selected piles.
        /// </summary>
        public bool ApplySelectionStyle { get; set; }

        /// <summary>
        /// An offset from where the plane of the shape is located
        /// </summary>
        public Point3D ShapePlaneShift { get; set; } = new Point3D();
        #endregion

        #region Data partners
        /// <summary>
        /// Null when no NodePoint has been set.
        /// </summary>
        public NodeModel Node => NodePoint?.Node;

        public NodePoint NodePoint { get; set; }
        /// <summary>
        /// Label of the pile definition this reference was built for, compared by the renderer
        /// against the current definition.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Drawing order value; the piles renderer sets PilesZ or SelectedPileZ depending on
        /// selection.
        /// </summary>
        public double VisualOrder { get; set; }
        #endregion
        #endregion

        /// <summary>
        /// Every reference with the same block name shares one block definition and so one region,
        /// which is why the values are saved first and restored after drawing; without the restore,
        /// one reference's style would stay on the others.
        /// </summary>
        protected override void Draw<T>(T myParams, drawCallback<T> drawCall) {
            var customRegion = ((DrawBaseParams<Entity>)(object)myParams).GfxParams.Blocks[BlockName].Entities[0] as CustomRegion;
            var tmpMaterial = customRegion.MaterialName;
            var tmpColor = customRegion.EdgeColor;
            var tmpLineSize = customRegion.LineSize;
            var tmpVector = customRegion.Plane.Origin;

            // An empty or whitespace ShapeMaterial keeps the block's own material.
            if (!string.IsNullOrWhiteSpace(ShapeMaterial)) {
                customRegion.MaterialName = ShapeMaterial;
            }
            if (ApplySelectionStyle) {
                customRegion.EdgeColor = ShapeEdgeSelectionColor;
                customRegion.LineSize = ShapeEdgeSelectionThickness;
                // With the default zero shift the origin stays where it was.
                customRegion.Plane.Origin += ShapePlaneShift;
            }

            base.Draw(myParams, drawCall);

            // Restores under the same conditions as above, so values that were not overridden are
            // not rewritten.
            if (!string.IsNullOrWhiteSpace(ShapeMaterial)) {
                customRegion.MaterialName = tmpMaterial;
            }
            if (ApplySelectionStyle) {
                customRegion.EdgeColor = tmpColor;
                customRegion.LineSize = tmpLineSize;
                customRegion.Plane.Origin = tmpVector;
            }
        }
    }
}
