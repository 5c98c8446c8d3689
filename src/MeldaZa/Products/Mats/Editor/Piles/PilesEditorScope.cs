/*
 * Editor scope for piles, titled with the localized pile string. It hands panel, view and
 * view-creation state to the piles panel view model. It can activate only when the base allows it
 * and the active viewport is a model editor viewport. Activation and deactivation each run the
 * base scope step before the panel's.
 */
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Piles
{
    internal sealed class PilesEditorScope : EditorScope, IPilesEditorScope
    {
        private readonly IViewportsManager viewports;

        public PilesEditorScope(
            IPilesEditorPanelViewModel panelViewModel,
            IViewportsManager viewports, IProjectContext project)
            : base( Strings.StringPile, project )
        {
            // The viewports manager is used only by the CanActivate check.
            this.viewports = viewports;
            this.PilesPanelViewModel = panelViewModel;
        }

        public IPilesEditorPanelViewModel PilesPanelViewModel { get; }

        public override IEditorPanelViewModel PanelViewModel => this.PilesPanelViewModel;

        public override bool IsPanelViewCreated => this.PilesPanelViewModel.IsViewCreated;

        public override Views.API.Core.IView PanelView => this.PilesPanelViewModel.View;

        public override bool CanActivate()
        {
            return base.CanActivate() && this.viewports.ActiveViewport is IModelEditorViewport;
        }

        public override void Activate()
        {
            base.Activate();
            this.PilesPanelViewModel.Activate();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            this.PilesPanelViewModel.Deactivate();
        }
    }
}
