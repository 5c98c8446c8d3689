/*
 * Editor scope for columns, named with the localized "Columns" string, which hands its panel view
 * and view model to the editor through the panel view model. It can activate only while the active
 * viewport is a model editor viewport. In both Activate and Deactivate the base scope's work runs
 * before the panel's.
 */
using System;

using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;


using MeldaZa.Products.Mats.Viewports.API;

using MeldaZa.Products.Mats.Core.API;

namespace MeldaZa.Products.Mats.Editor.Columns
{
    /// <summary>
    /// Class <see cref="ColumnsEditorScope"/> represents Columns Editor scope.
    /// </summary>
    internal sealed class ColumnsEditorScope : EditorScope, IColumnsEditorScope
    {
        private readonly IViewportsManager viewports;

        public ColumnsEditorScope(
           IColumnsEditorPanelViewModel columnsEditorPanelViewModel,
           IViewportsManager viewports,
           IProjectContext project)
           : base(CoreAssets.Localizer.Strings.StringColumns, project)
        {
            this.viewports = viewports ?? throw new ArgumentNullException(nameof(viewports));
            ColumnsEditorPanelViewModel = columnsEditorPanelViewModel;
        }

        public IColumnsEditorPanelViewModel ColumnsEditorPanelViewModel { get; }

        public override IEditorPanelViewModel PanelViewModel => ColumnsEditorPanelViewModel;

        public override Views.API.Core.IView PanelView => ColumnsEditorPanelViewModel.View;
        public override bool IsPanelViewCreated => ColumnsEditorPanelViewModel.IsViewCreated;

        public override bool CanActivate()
        {
            // Required because the panel view model casts the active viewport to
            // IModelEditorViewport when reading render options and redrawing.
            return base.CanActivate() && viewports.ActiveViewport is IModelEditorViewport;
        }

        public override void Activate()
        {
            // Base activation runs before the panel activates its toolbar, tools and display
            // options.
            base.Activate();

            ColumnsEditorPanelViewModel.Activate();
        }

        public override void Deactivate()
        {
            // The base scope is deactivated first, then the panel commits or cancels any edit and
            // deactivates its toolbar and properties editor.
            base.Deactivate();

            ColumnsEditorPanelViewModel.Deactivate();
        }
    }
}
