namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Columns;
    using MeldaZa.Products.Mats.Views.Core;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IColumnsEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        Editor.Columns.IColumnPropertiesEditor PropertiesEditor { get; }
    }
}
