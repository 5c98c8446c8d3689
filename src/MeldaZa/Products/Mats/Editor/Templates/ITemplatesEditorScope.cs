namespace MeldaZa.Products.Mats.Editor.Templates
{
    using MeldaZa.Products.Mats.Editor.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ITemplatesEditorScope : IEditorScope
    {
        ITemplatesEditorPanelViewModel Panel { get; }
    }
}
