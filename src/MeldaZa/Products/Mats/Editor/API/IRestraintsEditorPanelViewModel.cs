/*
 * Describes the restraints editor panel's view model: its view and whether that view exists yet,
 * its scope toolbar, display options popup, restraint size and label settings, properties editor,
 * and a pair of activation calls.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Restraints;
    using MeldaZa.Products.Mats.ViewModels.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IRestraintsEditorPanelViewModel : IEditorPanelViewModel
    {
        IRestraintsEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IRestraintsEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        /// <summary>
        /// These two are the only members callers can set; everything else here is read-only.
        /// </summary>
        double RestraintsSize { get; set; }
        bool ShowRestraintLabels { get; set; }
        RestraintsPropertiesEditorViewModel PropertiesEditor { get; }
        void Activate();
        void Deactivate();
    }
}
