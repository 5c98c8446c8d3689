using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Editor
{
    /// <summary>
    /// Steps the editor panels take on the active viewport when their scope becomes active.
    /// </summary>
    internal static class EditorPanelViewModelExtensions
    {
        /// <summary>
        /// Shows the active viewport's model again instead of the outdated-content overlay.
        /// </summary>
        public static void SetActiveViewportToRegularView<TView>(this MatsViewModelBase<TView> viewModel) where TView : class, IView
        {
            if (viewModel.Services.Viewports.ActiveViewport is IModelEditorViewport viewport && viewport.Host != null)
            {
                viewport.Host.DiplayMode = ViewportDisplayMode.Regular;
            }
        }

        /// <summary>
        /// Ends a built-in action of the editor control (zoom window, pan...) so the scope's tool
        /// gets the mouse.
        /// </summary>
        public static void TurnOffActiveViewportBuiltInTool<TView>(this MatsViewModelBase<TView> viewModel) where TView : class, IView
        {
            if (viewModel.Services.Viewports.ActiveViewport is IModelEditorViewport viewport && viewport.Editor != null)
            {
                viewport.Editor.ActionMode = devDept.Eyeshot.actionType.None;
            }
        }
    }
}
