namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.ViewModels.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ILoadsEditorPanelViewModel : IEditorPanelViewModel
    {
        ILoadsEditorPanelView View { get; }
        bool IsViewCreated { get; }
        ILoadEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        void Activate();
        void Deactivate();
    }
}
