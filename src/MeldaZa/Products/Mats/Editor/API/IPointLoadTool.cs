namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Loads;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IPointLoadTool : IMatsEditorTool
    {
        IPointLoadPanelViewModel Panel { get; }
    }
}
