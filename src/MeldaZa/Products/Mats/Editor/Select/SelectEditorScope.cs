/*
 * Connects the select editing scope to its panel view model. Requests for the panel view, the
 * toolbar view, activation and tools all pass through to that view model, while the base scope
 * keeps its own activation state. Activation runs the base first and then the panel, and
 * deactivation runs them in reverse order. So the panel starts inside an already active scope and
 * shuts down before the scope itself.
 */
using System;
using JetBrains.Annotations;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Select
{
    internal sealed class SelectEditorScope : EditorScope, IEditorScope, ISelectEditorScope
    {
        private readonly ISelectEditorScopePanelViewModel panelViewModel;
        private readonly Lazy<ISelectScopeToolbarView> toolBarView;
        private readonly IViewportsManager viewports;

        public SelectEditorScope([NotNull] ISelectEditorScopePanelViewModel panelViewModel, [NotNull] Lazy<ISelectScopeToolbarView> toolBarView, [NotNull] IViewportsManager viewports, [NotNull] IProjectContext project)
            : base(Strings.StringSelect, project)
        {
            this.panelViewModel = panelViewModel;
            this.toolBarView = toolBarView;
            this.viewports = viewports;
        }

        /// <inheritdoc />        
        public override IView PanelView => panelViewModel.View;

        /// <inheritdoc />
        public override bool IsPanelViewCreated => panelViewModel.IsViewCreated;

        /// <inheritdoc />        
        public override IView ToolBarView
        {
            get
            {
                // The toolbar view is built on first access only, and its data context is bound to
                // the panel view model at that moment. Later reads return the same instance
                // without binding again.
                if(!toolBarView.IsValueCreated)
                {
                    var view = toolBarView.Value;
                    view.DataContext = panelViewModel;
                }

                return toolBarView.Value;
            }
        }

        /// <inheritdoc />
        public override bool CanActivate()
        {
            // On top of the base checks, activation needs the viewports manager to report a
            // non-null active editor.
            return base.CanActivate() && viewports.ActiveEditor != null;
        }

        /// <inheritdoc />
        public override void Activate()
        {
            base.Activate();
            panelViewModel.Activate();
        }

        /// <inheritdoc />
        public override void Deactivate()
        {
            panelViewModel.Deactivate();
            base.Deactivate();
        }

        /// <summary>
        /// Tool requests go straight to the panel view model, which maps the tool type to a toolbar
        /// wrapper and ignores types it can't map.
        /// </summary>
        public void ActivateTool(SelectToolType tool)
        {
            panelViewModel.ActivateTool(tool);
        }

        public bool CanActivateTool(SelectToolType tool)
        {
            return panelViewModel.CanActivateTool(tool);
        }
    }
}
