/*
 * Describes the view model of the project editor panel: the project name and description, the
 * design codes and unit systems offered as combo items, the chosen item of each, and the view and
 * toolbar it works with. Callers start and stop it through Activate and Deactivate.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.Units;
    using Telerik.Windows.Data;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IProjectEditorPanelViewModel : IEditorPanelViewModel
    {
        IProjectEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IProjectEditorScopeToolbarManager Toolbar { get; }
        RadObservableCollection<ComboItem<DesignCodeId>> DesignCodes { get; }
        RadObservableCollection<ComboItem<UnitSystem>> UnitSystems { get; }
        ComboItem<DesignCodeId> SelectedDesignCode { get; set; }
        ComboItem<UnitSystem> SelectedUnitSystem { get; set; }
        string ProjectName { get; set; }
        string ProjectDescription { get; set; }
        void Activate();
        void Deactivate();
    }
}
