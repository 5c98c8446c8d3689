namespace MeldaZa.Products.Mats.Editor.Loads
{
    using Telerik.Windows.Controls;
    using ViewModels.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IPointLoadPanelViewModel
    {
        IPointLoadPanelView View { get; }
        bool IsViewCreated { get; }
        IPointLoadEditorContextAddMode PointLoadContext { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        DelegateCommand GoToPreviousLoadCommand { get; }
        DelegateCommand GoToNextLoadCommand { get; }
        PointLoadPropertiesEditorViewModel PropertiesEditor { get; set; }
        void OnDeactivated();
        void OnActivated();
    }
}
