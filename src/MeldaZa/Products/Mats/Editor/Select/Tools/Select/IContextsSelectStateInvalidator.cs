namespace MeldaZa.Products.Mats.Editor.Select.Tools.Select
{
    using MeldaZa.Products.Mats.Editor.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IContextsSelectStateInvalidator
    {
        bool SynchronizeLoadCaseForPointLoads(IEditorContext editorContext, IPointLoadEditorContext pointContext = null);
        bool SynchronizeLoadCaseForAreaLoads(IEditorContext editorContext, IAreaLoadEditorContext areaContext = null);
        void Invalidate(IEditorContext editorContext, bool force = false);
    }
}
