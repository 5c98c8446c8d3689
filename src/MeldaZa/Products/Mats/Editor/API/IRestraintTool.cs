namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Restraints.Tools;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using devDept.Eyeshot;
    using devDept.Geometry;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Resources;
    using MeldaZa.Products.Mats.Viewports.API;
    using Point = System.Drawing.Point;
    using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
    using Point3D = devDept.Geometry.Point3D;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IRestraintTool : IMatsEditorTool
    {

    }
}
