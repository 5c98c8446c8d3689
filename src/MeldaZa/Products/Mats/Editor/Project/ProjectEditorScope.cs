/*
 * Editor scope for project data that ties the project panel view model into the editor's scope
 * framework. Activate and Deactivate call the base class first, then forward to the view model.
 * The panel view and its created state are read from the view model. The constructor sets both
 * selection mode flags to false.
 */
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Editor.Project
{
    /// <summary>
    /// This is an input scope, so layer visibility settings doesn't apply here
    /// </summary>
    internal sealed class ProjectEditorScope : EditorScope, IProjectEditorScope
    {
        private readonly IProjectEditorPanelViewModel projectEditorPanelViewModel;

        public ProjectEditorScope(
            IProjectEditorPanelViewModel projectEditorPanelViewModel,
            IProjectContext project) : base(Strings.StringDisplay, project)
        {
            this.projectEditorPanelViewModel = projectEditorPanelViewModel;
            // Both flags are set to false, so this scope neither enters nor leaves selection mode.
            CanEnterSelectionMode = false;
            CanLeaveSelectionMode = false;
        }

        public override void Activate()
        {
            base.Activate();
            projectEditorPanelViewModel.Activate();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            projectEditorPanelViewModel.Deactivate();
        }

        public override IView PanelView => projectEditorPanelViewModel.View;

        public override bool IsPanelViewCreated => projectEditorPanelViewModel.IsViewCreated;

        /// <summary>
        /// This get-only auto-property is never assigned, so it is always false.
        /// </summary>
        public override bool AffectsCurrentDisplay { get; }
    }
}
