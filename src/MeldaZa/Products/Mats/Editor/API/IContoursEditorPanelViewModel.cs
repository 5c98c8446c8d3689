/*
 * Contours panel state: its view, toolbar, the tree of contour items with the selected one,
 * display options and the deformed contour size, plus activation and resetting of expanded tree
 * items.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Contours;
    using MeldaZa.Products.Mats.Editor.Contours.Tools;
    using MeldaZa.Products.Mats.ViewModels.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IContoursEditorPanelViewModel : IEditorPanelViewModel
    {
        IContoursEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IContoursEditorScopeToolbarManager Toolbar { get; }
        ContourItemsContainer ItemsContainer { get; }
        /// <summary>
        /// Settable, so callers can change which tree item is selected.
        /// </summary>
        ContourTreeItem SelectedItem { get; set; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        double DeformedContourSize { get; set; }
        void Activate();
        void Deactivate();
        void ResetIsExpanded();
    }
}
