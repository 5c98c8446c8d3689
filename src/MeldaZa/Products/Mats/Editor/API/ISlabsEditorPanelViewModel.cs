namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Slabs;
    using JetBrains.Annotations;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
    using MeldaZa.Products.Mats.Viewports.API;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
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
