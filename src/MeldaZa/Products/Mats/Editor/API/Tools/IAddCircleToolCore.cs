namespace MeldaZa.Products.Mats.Editor.API.Tools
{
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using Point3D = devDept.Geometry.Point3D;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IAddCircleToolCore : IMatsEditorTool
    {
        bool IsEnabled { get; set; }

        ToolWrapper Wrapper { get; set; }

        ISlabsEditorScopeToolbarManager Toolbar { get; set; }

        bool HandleInputPoint(Point3D point, bool isPreciseInput = false);
    }
}
