/*
 * View model for the horizontal grid lines editor. It passes true to the shared base constructor,
 * together with its lazy view, services, toolbar manager and limits.
 */
using System;

using MeldaZa.CoreAssets.AppManager.Mats.Core;

using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    internal sealed class GridLinesEditorHorizontalViewModel : GridLinesEditorViewModelBase<IGridLinesEditorHorizontalView>, IGridLinesEditorHorizontalViewModel
    {
        #region constructors

        public GridLinesEditorHorizontalViewModel( Lazy<IGridLinesEditorHorizontalView> view, IViewModelServices services, IGridEditorScopeToolbarManager toolbar, IMatsLimits matsLimits ) : base( view, services, true, toolbar, matsLimits )
        {
        }

        #endregion //constructors

        #region IGridLinesEditorHorizontalViewModel

        /// <summary>
        /// Explicit interface member that returns the base class IsValid value unchanged.
        /// </summary>
        bool IGridLinesEditorViewModelBase<IGridLinesEditorHorizontalView>.IsValid => base.IsValid;

        #endregion //IGridLinesEditorHorizontalViewModel
    }
}
