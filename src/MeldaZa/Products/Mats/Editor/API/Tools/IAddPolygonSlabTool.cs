namespace MeldaZa.Products.Mats.Editor.API.Tools
{
    using MeldaZa.Products.Mats.Editor.Slabs.Tools;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Input;
    using devDept.Eyeshot;
    using devDept.Geometry;
    using GeometryUtilities;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.Products.Mats.Core.Application.Misc;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using IPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
    using DataPoint3D = MeldaZa.CoreAssets.Infrastructure.Data.Point3D;
    using MeldaZa.CoreAssets.Geometry.Data;
    using MeldaZa.CoreAssets.Geometry.Helpers;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IAddPolygonSlabTool : IMatsEditorTool
    {

    }
}
