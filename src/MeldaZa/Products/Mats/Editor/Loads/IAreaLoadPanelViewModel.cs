namespace MeldaZa.Products.Mats.Editor.Loads
{
    using Telerik.Windows.Controls;
    using ViewModels.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IAreaLoadPanelViewModel
    {
        IAreaLoadPanelView View { get; }
        bool IsViewCreated { get; }
        IAreaLoadEditorContextAddMode AreaLoadContext { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        DelegateCommand GoToPreviousLoadCommand { get; }
        DelegateCommand GoToNextLoadCommand { get; }
        AreaLoadPropertiesEditorViewModel PropertiesEditor { get; }
        void OnDeactivated();
        void OnActivated();
    }
}
