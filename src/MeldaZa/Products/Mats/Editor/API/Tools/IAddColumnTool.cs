namespace MeldaZa.Products.Mats.Editor.API.Tools
{
    using MeldaZa.Products.Mats.Editor.Columns.Tools;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Input;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Core.Application.Misc;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Rendering;
    using devDept.Eyeshot;
    using devDept.Geometry;
    using Point = System.Drawing.Point;
    using Point2D = devDept.Geometry.Point2D;
    using Point3D = devDept.Geometry.Point3D;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IAddColumnTool : IMatsEditorTool
    {

    }
}
