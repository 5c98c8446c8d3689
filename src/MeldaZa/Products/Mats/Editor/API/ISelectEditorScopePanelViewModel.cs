/*
 * Describes the view model of the select scope's panel: its view, toolbar and display options, the
 * editor context it is bound to, and one properties editor each for nodes, slabs, columns and
 * piles. Select-scope tools are switched on by SelectToolType through ActivateTool, and
 * CanActivateTool reports for a given tool type whether it can be activated.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Select;
    using MeldaZa.Products.Mats.Editor.Columns;
    using MeldaZa.Products.Mats.Editor.Nodes;
    using MeldaZa.Products.Mats.Editor.Piles;
    using MeldaZa.Products.Mats.Editor.Slabs;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISelectEditorScopePanelViewModel : IEditorPanelViewModel
    {
        ISelectEditorScopePanelView View { get; }
        bool IsViewCreated { get; }
        ISelectEditorScopeToolbarManager Toolbar { get; }
        ISelectScopeDisplayOptionsViewModel DisplayOptions { get; }
        IEditorContext EditorContext { get; set; }
        NodesPropertiesEditorViewModel NodesPropertiesEditor { get; }
        SlabPropertiesEditorViewModel SlabPropertiesEditor { get; }
        ColumnPropertiesEditorViewModel ColumnPropertiesEditor { get; }
        PilePropertiesEditorViewModel PilePropertiesEditor { get; }
        void Activate();
        void Deactivate();
        void ActivateTool(SelectToolType toolType);
        bool CanActivateTool(SelectToolType toolType);
    }
}
