/*
 * Registers the slabs editing mode under a localized title, handing its panel, panel view and
 * activation over to the slabs panel view model. It can only activate when the active viewport is
 * a model editor viewport, the same viewport type the panel view model casts to when it reads
 * render options. Activation and deactivation run the base scope first and the panel view model
 * second.
 */
using JetBrains.Annotations;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Editor.Slabs {
    internal sealed class SlabsEditorScope : EditorScope, ISlabsEditorScope {
        public SlabsEditorScope([NotNull] ISlabsEditorPanelViewModel slabsEditorPanelViewModel, [NotNull] IViewportsManager viewports,
            [NotNull] Products.Mats.Core.API.IProjectContext project) : base(Strings.StringSlabs, project) {
            this.viewports = viewports ?? throw new System.ArgumentNullException(nameof(viewports));
            SlabsEditorPanelViewModel = slabsEditorPanelViewModel;
        }

        public ISlabsEditorPanelViewModel SlabsEditorPanelViewModel { get; }
        public override IEditorPanelViewModel PanelViewModel => SlabsEditorPanelViewModel;
        public override bool IsPanelViewCreated => SlabsEditorPanelViewModel.IsViewCreated;
        public override IView PanelView => SlabsEditorPanelViewModel.View;

        public override bool CanActivate() {
            // Guards the panel view model's hard cast of the active viewport to
            // IModelEditorViewport.
            return base.CanActivate() && viewports.ActiveViewport is IModelEditorViewport;
        }

        public override void Activate() {
            // Base activation runs before the panel activates.
            base.Activate();
            SlabsEditorPanelViewModel.Activate();
        }

        public override void Deactivate() {
            base.Deactivate();
            SlabsEditorPanelViewModel.Deactivate();
        }

        private readonly IViewportsManager viewports;
    }
}
