namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IEditorContextMenu
    {

    }
}
