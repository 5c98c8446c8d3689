namespace MeldaZa.Products.Mats.Editor.Select
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ISelectEditorScopePanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        Nodes.INodesPropertiesEditor NodesPropertiesEditor { get; }
        Slabs.ISlabPropertiesEditor SlabPropertiesEditor { get; }
        Columns.IColumnPropertiesEditor ColumnPropertiesEditor { get; }
        Piles.IPilePropertiesEditorView PilePropertiesEditor { get; }
    }
}
