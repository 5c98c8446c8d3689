namespace MeldaZa.Products.Mats.Editor.API.Tools
{
    using MeldaZa.Products.Mats.Editor.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IMoveModelTool : IChildMatsEditorTool
    {
        bool IsEnabled { get; set; }
    }
}
