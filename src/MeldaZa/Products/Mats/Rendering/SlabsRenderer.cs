using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Eyeshot.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Rendering.API;
using Region = devDept.Eyeshot.Entities.Region;

namespace MeldaZa.Products.Mats.Rendering
{
    /// <summary>
    /// Draws the slabs of the plan view: a filled region per slab in the slab colour (openings in
    /// their colour) with its outline, selected slabs in the selection colour. The 3D view is drawn by
    /// the extruded model renderer instead.
    /// </summary>
    internal sealed class SlabsRenderer : BaseRenderer, ISlabsRenderer
    {
        private string slabMaterial;

        public SlabsRenderer(IProjectContext projectContext, IEditorContext editorContext)
            : base(projectContext, editorContext)
        {
        }

        public void ClearAll()
        {
            this.Initialize();
            this.Editor.Entities.RemoveFast(entity => entity.LayerName == SlabsLayer);
        }

        public void Render()
        {
            // The layer is emptied on every call, even when slabs end up hidden.
            this.ClearAll();
            if (!this.Options.ShowSlabs || this.IsExtrudeOrMeshOrContours)
            {
                return;
            }

            var selected = new HashSet<Model.Entities.Others.ShapeModel>(this.EditorContext.Selection.Slabs.SelectedObjects);
            var entities = new List<Entity>();
            foreach (var slab in this.Model.Shapes.OrderBy(item => item.Assignments.SlabOrder))
            {
                var outline = MeldaZa.Products.Mats.Editor.Slabs.MatsSlabsHelper.GetRenderPoints(this.Settings, slab);
                if (outline == null || outline.Count < 3)
                {
                    continue;
                }

                var isOpening = slab.Assignments.Type == ShapeType.Opening;
                var fill = selected.Contains(slab) ? this.Settings.SelectionColor : EyeshotHelper.Convert(isOpening ? this.Settings.ObjectsSettings.OpeningsColor : this.Settings.ObjectsSettings.SlabsColor);
                entities.Add(new Region(outline) { Color = fill, ColorMethod = colorMethodType.byEntity, MaterialName = isOpening ? null : this.slabMaterial });
                entities.Add(new LinearPath(outline.Concat(new[] { outline[0] }).ToList()) { Color = Color.Black, ColorMethod = colorMethodType.byEntity });
            }

            this.AddRange(entities, SlabsLayer);
        }

        private void Initialize()
        {
            if (!this.LayerExists(SlabsLayer))
            {
                this.RecreateLayer(SlabsLayer);
            }

            if (this.slabMaterial == null)
            {
                this.InvalidateSlabMaterial();
            }
        }

        /// <summary>
        /// Rebuilds the slab material after the slab colour changed in the settings.
        /// </summary>
        public void InvalidateSlabMaterial()
        {
            this.slabMaterial = this.GetOrCreateMaterial(EyeshotHelper.Convert(this.Settings.ObjectsSettings.SlabsColor));
        }
    }
}
