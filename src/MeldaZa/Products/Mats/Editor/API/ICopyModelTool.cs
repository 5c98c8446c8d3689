namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using System.Collections.Generic;
    using Point3D = devDept.Geometry.Point3D;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ICopyModelTool : IChildMatsEditorTool
    {
        bool IsEnabled { get; set; }
        bool PerformCopyPasteObjects( Point3D startPos, Point3D destination, List<NodeModel> nodes, List<NodeModel> piles, List<NodeModel> columns, List<ShapeModel> slabs, bool isPreciseInput = false);
    }
}
