namespace MeldaZa.Products.Mats.Editor.Loads
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IPointLoadEditorContextAddMode : API.IPointLoadEditorContext
    {

    }
}
