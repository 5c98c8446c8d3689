/*
 * Describes the view model behind the piles editor panel: its view and toolbar, the
 * display-options popup, the pile text settings with a selectable category and previous and next
 * category commands, and the pile properties editor. Callers drive it through Activate, Deactivate
 * and CancelTools, and IsViewCreated sits next to View as a separate flag.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Piles;
    using System.Collections.ObjectModel;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels.API;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IPilesEditorPanelViewModel : IEditorPanelViewModel
    {
        IPilesEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IPilesEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        DelegateCommand GoToNextCategoryCommand { get; }
        DelegateCommand GoToPreviousCategoryCommand { get; }
        bool ShowPilesTexts { get; set; }
        ObservableCollection<ComboItem<ObjectTextCategory>> PileTextCategories { get; }
        ObjectTextCategory SelectedPileTextCategory { get; set; }
        PilePropertiesEditorViewModel PropertiesEditor { get; }
        void Activate();
        void Deactivate();
        void CancelTools();
    }
}
