namespace MeldaZa.Products.Mats.Editor.API.Tools
{
    using MeldaZa.Products.Mats.Editor.Grid.Tools;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using MeldaZa.CoreAssets.Geometry.Data;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Editor.Grid;
    using MeldaZa.Products.Mats.Editor.Select;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.CoreAssets.GUI.Framework.Collections;
    using static devDept.Eyeshot.Environment;
    using devDept.Geometry;
    using GeometryUtilities;
    using Point = System.Drawing.Point;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISelectGridLineTool : IMatsEditorTool
    {

    }
}
