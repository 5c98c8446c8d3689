/*
 * Registers the loads panel as an editor scope under a localized title. The scope can be activated
 * only when the base allows it, the active viewport is a model editor viewport and the project
 * model defines at least one load case. Activation and deactivation run the base step first and
 * then pass on to the panel view model.
 */
using System.Linq;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Editor.Loads
{
    internal sealed class LoadsEditorScope : EditorScope, ILoadsEditorScope
    {
        private readonly IViewportsManager viewports;

        public LoadsEditorScope(ILoadsEditorPanelViewModel loadsPanel, IViewportsManager viewports, IProjectContext projectContext)
            : base(Strings.StringLoads, projectContext)
        {
            this.viewports = viewports;
            LoadsPanel = loadsPanel;
        }

        public ILoadsEditorPanelViewModel LoadsPanel { get; }

        public override bool IsPanelViewCreated => LoadsPanel.IsViewCreated;

        public override IView PanelView => LoadsPanel.View;

        /// <summary>
        /// The viewport type check matters because LoadsEditorPanelViewModel casts the active
        /// viewport to IModelEditorViewport without checking.
        /// </summary>
        public override bool CanActivate()
        {
            return base.CanActivate() &&
                   viewports.ActiveViewport is IModelEditorViewport &&
                   Project.Model.LoadCaseDefinitions.Any();
        }

        public override void Activate()
        {
            base.Activate();
            LoadsPanel.Activate();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            LoadsPanel.Deactivate();
        }
    }
}
