/*
 * Provides the grid editor scope. It wraps a grid panel view model supplied at construction and
 * exposes that view model and its view as the scope's panel. The toolbar view is built only when
 * first requested and is bound to the same panel view model. The scope can activate only when the
 * base scope allows it and the active viewport is a model editor viewport. Activation and
 * deactivation run the base step first and then forward to the panel view model.
 */
using System;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    internal sealed class GridEditorScope : EditorScope, IGridEditorScope
    {
        #region private fields

        private readonly IViewportsManager viewports;
        /// <summary>
        /// Created on the first read of ToolBarView, so the toolbar view is not built until the
        /// scope asks for it.
        /// </summary>
        private readonly Lazy<IGridEditorScopeToolbarView> toolbarViewLazy;

        #endregion //private fields

        #region constructors

        public GridEditorScope( IGridEditorPanelViewModel gridEditorPanelViewModel, IViewportsManager viewports, Lazy<IGridEditorScopeToolbarView> toolbarViewLazy, IProjectContext project ) : base( Strings.StringGrid, project )
        {
            this.viewports = viewports ?? throw new ArgumentNullException( "viewports" );
            this.toolbarViewLazy = toolbarViewLazy ?? throw new ArgumentNullException( "toolbarViewLazy" );

            GridEditorPanelViewModel = gridEditorPanelViewModel ?? throw new ArgumentNullException( "gridEditorPanelViewModel" );
        }

        #endregion //constructors

        #region properties

        public override IEditorPanelViewModel PanelViewModel => GridEditorPanelViewModel;

        public override IView PanelView => GridEditorPanelViewModel.View;

        public override bool IsPanelViewCreated => GridEditorPanelViewModel.IsViewCreated;

        public override IView ToolBarView
        {
            get
            {
                // Only the first read sets the DataContext to the panel view model; later reads
                // return the same instance, which is already bound.
                if( toolbarViewLazy.IsValueCreated == false )
                {
                    var viewModel = toolbarViewLazy.Value;
                    viewModel.DataContext = GridEditorPanelViewModel;
                }
                return toolbarViewLazy.Value;
            }
        }

        public IGridEditorPanelViewModel GridEditorPanelViewModel { get; }

        #endregion //properties

        #region method overrides

        public override bool CanActivate()
        {
            // Any other kind of active viewport, or a null one, makes the scope unavailable even
            // when the base check passes.
            return base.CanActivate() == true && viewports.ActiveViewport is IModelEditorViewport;
        }

        public override void Activate()
        {
            base.Activate();
            GridEditorPanelViewModel.Activate();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            GridEditorPanelViewModel.Deactivate();
        }

        #endregion //method overrides
    }
}
