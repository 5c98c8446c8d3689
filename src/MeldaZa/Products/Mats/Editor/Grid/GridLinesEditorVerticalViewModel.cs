/*
 * Vertical-direction grid-lines editor view-model: it binds the shared base logic to the vertical
 * view and passes the direction flag, so its table shows and edits only the project's
 * non-horizontal grid lines.
 */
using System;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.CoreAssets.AppManager.Mats.Core;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    internal sealed class GridLinesEditorVerticalViewModel : GridLinesEditorViewModelBase<IGridLinesEditorVerticalView>, IGridLinesEditorVerticalViewModel
    {
        public GridLinesEditorVerticalViewModel(Lazy<IGridLinesEditorVerticalView> view, IViewModelServices services, IGridEditorScopeToolbarManager toolbar, IMatsLimits matsLimits)
            : base(view, services, false, toolbar, matsLimits)
        {
        }
    }
}
