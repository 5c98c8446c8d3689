namespace MeldaZa.Products.Mats.Editor.Columns
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IColumnPropertiesEditor : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
