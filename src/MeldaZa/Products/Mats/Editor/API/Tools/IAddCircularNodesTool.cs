namespace MeldaZa.Products.Mats.Editor.API.Tools
{
    /// <summary>
    /// The tool that places nodes evenly on a circle.
    /// </summary>
    internal interface IAddCircularNodesTool : IMatsEditorTool
    {
    }
}
