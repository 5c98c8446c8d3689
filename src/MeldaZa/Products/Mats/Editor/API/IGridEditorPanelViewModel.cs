/*
 * Grid panel state: view, toolbar, display options, a settings command and settable display values
 * for label size, model visibility, units and dimensions.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.ViewModels.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridEditorPanelViewModel : IEditorPanelViewModel
    {
        IGridEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IGridEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        /// <summary>
        /// A Telerik DelegateCommand, bound from the view.
        /// </summary>
        Telerik.Windows.Controls.DelegateCommand OpenSettingsCommand { get; }
        /// <summary>
        /// A double, unlike the boolean switches below.
        /// </summary>
        double LabelSize { get; set; }
        bool HideModel { get; set; }
        bool ShowUnits { get; set; }
        bool ShowDimensions { get; set; }
        void Activate();
        void Deactivate();
        void CancelTools();
    }
}
