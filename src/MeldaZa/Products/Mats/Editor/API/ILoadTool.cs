namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Loads.Tools;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.Resources;
    using Environment = devDept.Eyeshot.Environment;
    using Point = System.Drawing.Point;
    using RectangleF = System.Drawing.RectangleF;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ILoadTool : IMatsEditorTool
    {

    }
}
