using MeldaZa.Products.Mats.Editor.API;

namespace MeldaZa.Products.Mats.Editor.Select.Tools.Select
{
    /// <summary>
    /// A tool run beside others by the multi-tool manager, which forwards every event to it.
    /// </summary>
    internal interface IMultiToolChild : IMatsEditorTool
    {
        bool IsWorking { get; }

        void InvalidateContext();
    }
}
