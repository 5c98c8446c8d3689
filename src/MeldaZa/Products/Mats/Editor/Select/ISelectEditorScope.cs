namespace MeldaZa.Products.Mats.Editor.Select
{
    using MeldaZa.Products.Mats.Editor.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISelectEditorScope : IEditorScope
    {
        void ActivateTool(SelectToolType tool);
        bool CanActivateTool(SelectToolType tool);
    }
}
