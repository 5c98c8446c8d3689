/*
 * Static helpers for the pile editor. AddNewPileToEditor attaches a pile definition and id to a
 * node and adds both to the model. DrawPile turns a definition into screen-space outline lines:
 * GetUniformDimensions first converts the pile's measurements into structure units, and
 * GetPilePoints then builds the outline from those converted values. RedrawAfterPileChange
 * refreshes the pile drawing and the extruded model after a pile edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Drafting;
using GeometryModel;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Editor.Loads;
using MeldaZa.Products.Mats.Editor.Loads.Tools;
using MeldaZa.Products.Mats.Editor.Piles.Tools;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.Viewports.API;
using devDept.Geometry;

namespace MeldaZa.Products.Mats.Editor.Piles
{
    internal static class MatsPilesHelper
    {
        /// <summary>
        /// Piles are redrawn first, and then the extruded model is rendered again.
        /// </summary>
        public static void RedrawAfterPileChange( IViewportsRenderer renderer )
        {
            renderer.RedrawPiles( true );
            renderer.ExtrudedModelRenderer.Render();
        }

        /// <summary>
        /// The node always gets the passed pile and an id; a new id is taken from the model only
        /// when pileId is null. The node is added last, whether or not the definition was new.
        /// </summary>
        public static void AddNewPileToEditor( MatsModel model, PileDefinitionModel pile, 
            NodeModel node, int? pileId = null )
        {
            node.Assignments.PileDefinition = pile;
            node.Assignments.PileId = pileId ?? model.GetNewPileId();
            // Definitions are matched by Label with an ordinal comparison. When a definition with
            // that label already exists, the passed pile is not stored and its spring constant is
            // not recomputed, but the node still refers to the passed object.
            if( !model.PileDefinitions.Any( item => string.Equals( item.Label, pile.Label ) ) )
            {
                var calculator = new PileSpringConstantCalculator( model );
                // A null result from the calculator keeps the pile's current spring constant.
                pile.SpringConstant = calculator.CalculateSpringConstant( pile, null ) ?? pile.SpringConstant;
                model.PileDefinitions.Add( pile );
            }
            model.Nodes.Add( node );
        }

        /// <summary>
        /// Builds the outline points for the pile type around the center from dimensions A to D.
        /// Pass geometry already in structure units, such as from GetUniformDimensions.
        /// </summary>
        /// <summary>
        /// Draws a pile's outline at a point while it is added, moved or hovered, in the colours
        /// the columns use for the same states.
        /// </summary>
        public static void DrawPile( Point3D center, PileDefinitionModel pile, IEditorContext editorContext, MatsEditor editor,
            devDept.Graphics.RenderContextBase renderContext, CoreAssets.GUI.DesktopControls.Editor.Core.ObjectDrawContext drawContext )
        {
            // Any null argument turns the draw into a no-op.
            if( center == null || pile == null || editorContext == null || editor == null || renderContext == null )
            {
                return;
            }

            var points = GetPilePoints( center, GetUniformDimensions( editorContext, pile ) );
            // Moving uses the move colour and Adding uses the add colour; any other context gets
            // the hover colour.
            renderContext.SetColorWireframe( drawContext == CoreAssets.GUI.DesktopControls.Editor.Core.ObjectDrawContext.Moving
                ? RendererConstants.MoveColumnBorderColor
                : drawContext == CoreAssets.GUI.DesktopControls.Editor.Core.ObjectDrawContext.Adding
                    ? RendererConstants.AddColumnBorderColor
                    : RendererConstants.HoveredColumnBorderColor, false );
            // Each point is joined to the next one in screen space, and the modulo closes the
            // outline. With four points, i = 3 draws 3 → 0. A single point draws a zero-length
            // line onto itself.
            for( var i = 0; i < points.Count; i++ )
            {
                renderContext.DrawLine( editor.WorldToScreen( points[i] ), editor.WorldToScreen( points[( i + 1 ) % points.Count] ) );
            }
        }

        public static List<Point3D> GetPilePoints( Point3D center, PileGeometry geometry )
        {
            return PilePointFactory.GetPilePoints( geometry.PileType, center,
                geometry.DimensionA, geometry.DimensionB, geometry.DimensionC, geometry.DimensionD );
        }

        /// <summary>
        /// Embedment, length and dimensions A to D each convert from their own selected unit into
        /// the structure-dimension unit, using the structure unit set as the converter. The pile
        /// type is copied unchanged.
        /// </summary>
        public static PileGeometry GetUniformDimensions( IEditorContext editorContext, PileDefinitionModel pile )
        {
            var modelAttributes = editorContext.ProjectContext.Model.Units;
            var unitConverter = modelAttributes.StructureDimensionAttributeSet.UnitSet;

            var result = new PileGeometry
            {
                PileType = pile.PileGeometry.PileType,
                Embedment = unitConverter.Convert( modelAttributes.PilesEmbedment.SelectedUnit, 
                    modelAttributes.StructureDimensionAttributeSet.SelectedUnit, pile.Embedment ),
                Length = unitConverter.Convert( modelAttributes.PilesLength.SelectedUnit, 
                    modelAttributes.StructureDimensionAttributeSet.SelectedUnit, pile.Length ),
                DimensionA = unitConverter.Convert( modelAttributes.PilesDimensions.SelectedUnit, 
                    modelAttributes.StructureDimensionAttributeSet.SelectedUnit, pile.DimensionA ),
                DimensionB = unitConverter.Convert( modelAttributes.PilesDimensions.SelectedUnit, 
                    modelAttributes.StructureDimensionAttributeSet.SelectedUnit, pile.DimensionB ),
                DimensionC = unitConverter.Convert( modelAttributes.PilesDimensions.SelectedUnit, 
                    modelAttributes.StructureDimensionAttributeSet.SelectedUnit, pile.DimensionC ),
                DimensionD = unitConverter.Convert( modelAttributes.PilesDimensions.SelectedUnit, 
                    modelAttributes.StructureDimensionAttributeSet.SelectedUnit, pile.DimensionD )
            };

            return result;
        }

        /// <summary>
        /// Returns true when every quaternion component of the camera rotation has a magnitude
        /// below 0.51. For example, (0.5, 0.5, 0.5, 0.5) gives 0 &lt; 0.01 for each component.
        /// </summary>
        private static bool IsCameraInTopPosition( MatsEditor editor )
        {
            var rotation = editor.Camera.Rotation;
            return Math.Abs( rotation.W ) - 0.5 < 0.01 && Math.Abs( rotation.X ) - 0.5 < 0.01 &&
                   Math.Abs( rotation.Y ) - 0.5 < 0.01 && Math.Abs( rotation.Z ) - 0.5 < 0.01;
        }
    }
}
