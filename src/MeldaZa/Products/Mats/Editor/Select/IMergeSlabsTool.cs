namespace MeldaZa.Products.Mats.Editor.Select
{
    using MeldaZa.Products.Mats.Editor.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IMergeSlabsTool : IChildMatsEditorTool
    {
        bool IsEnabled { get; set; }
    }
}
