/*
 * Describes the view model behind the slabs editor panel: its view and toolbar, the
 * display-options popup, the slab label settings with a category chosen from SlabTextCategories,
 * the previous and next category commands, and the slab properties editor. It matches the piles
 * panel view model member for member, with slab labels in place of pile texts. Changes to one of
 * the two may therefore need the same change in the other.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Slabs;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels.API;
    using System.Collections.ObjectModel;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISlabsEditorPanelViewModel : IEditorPanelViewModel
    {
        ISlabsEditorPanelView View { get; }
        bool IsViewCreated { get; }
        ISlabsEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        DelegateCommand GoToNextCategoryCommand { get; }
        DelegateCommand GoToPreviousCategoryCommand { get; }
        bool ShowSlabLabels { get; set; }
        ObservableCollection<ComboItem<ObjectTextCategory>> SlabTextCategories { get; }
        ObjectTextCategory SelectedSlabTextCategory { get; set; }
        SlabPropertiesEditorViewModel PropertiesEditor { get; }
        void Activate();
        void Deactivate();
        void CancelTools();
    }
}
