/*
 * An editor scope: its panel and toolbar views, activation with matching checks, selection mode
 * flags, title building for a viewport and expander handling.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Viewports.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IEditorScope : System.ComponentModel.INotifyPropertyChanged
    {
        IView PanelView { get; }
        IView ToolBarView { get; }
        bool IsPanelViewCreated { get; }
        /// <summary>
        /// Checked before Activate, as CanDeactivate is before Deactivate.
        /// </summary>
        bool CanActivate();
        void Activate();
        void Deactivate();
        bool AffectsCurrentDisplay { get; }
        string BaseTitle { get; }
        IEditorPanelViewModel PanelViewModel { get; }
        IProjectContext Project { get; }
        /// <summary>
        /// Settable, with separate checks for toggling, entering and leaving this mode.
        /// </summary>
        bool IsSelectionModeEnabled { get; set; }
        bool CanToggleSelectionMode { get; }
        bool CanEnterSelectionMode { get; }
        bool CanLeaveSelectionMode { get; }
        bool IsActive { get; }
        void ExpandItems();
        void ResetExpanders();
        /// <summary>
        /// The title depends on the viewport passed in, with BaseTitle as its fixed part.
        /// </summary>
        string CreateTitle(IViewport viewport);
        bool CanDeactivate();
        void UnsubscribeAllEvents();
    }
}
