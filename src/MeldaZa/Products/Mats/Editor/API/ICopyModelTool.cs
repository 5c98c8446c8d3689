namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Select.Tools;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Tools;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.ModelDisplay;
    using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
    using MeldaZa.Products.Mats.Editor.Slabs;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Input;
    using Point3D = devDept.Geometry.Point3D;
    using Point = System.Drawing.Point;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ICopyModelTool : IChildMatsEditorTool
    {
        bool IsEnabled { get; set; }
        bool PerformCopyPasteObjects( Point3D startPos, Point3D destination, List<NodeModel> nodes, List<NodeModel> piles, List<NodeModel> columns, List<ShapeModel> slabs, bool isPreciseInput = false);
    }
}
