namespace MeldaZa.Products.Mats.Editor.Select.Tools.Select
{
    using System.Collections.Generic;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using devDept.Geometry;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IModelClipboardService
    {
        List<NodeModel> Nodes { get; }
        List<NodeModel> Piles { get; }
        List<NodeModel> Columns { get; }
        List<ShapeModel> Slabs { get; }
        bool ContainsAnyItem { get; }
        void Clear();
        void AppendSelection(SelectionManager selection);
        Point3D CalculateCenter();
    }
}
