/*
 * Column editor panel state: its view and whether that view exists yet, the toolbar, display
 * options, the column text categories with commands to step through them, and the properties
 * editor, plus activation, deactivation and tool cancelling.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Columns;
    using System.Collections.ObjectModel;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels.API;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IColumnsEditorPanelViewModel : IEditorPanelViewModel
    {
        /// <summary>
        /// The view exposes its own properties editor, while PropertiesEditor below is the view
        /// model side.
        /// </summary>
        API.IColumnsEditorPanelView View { get; }
        bool IsViewCreated { get; }
        API.IColumnsEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        DelegateCommand GoToNextCategoryCommand { get; }
        DelegateCommand GoToPreviousCategoryCommand { get; }
        /// <summary>
        /// Items wrap each category for display, but the selection below holds the bare category.
        /// </summary>
        ObservableCollection<ComboItem<ObjectTextCategory>> ColumnTextCategories { get; }
        ObjectTextCategory SelectedColumnTextCategory { get; set; }
        ColumnPropertiesEditorViewModel PropertiesEditor { get; }
        void Activate();
        void Deactivate();
        void CancelTools();
    }
}
