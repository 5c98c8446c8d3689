namespace MeldaZa.Products.Mats.Editor.API.Tools
{
    using MeldaZa.Products.Mats.Editor.Grid.Tools;
    using System;
    using System.Linq;
    using System.Windows.Input;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
    using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Rendering;
    using devDept.Geometry;
    using DrawSceneParams = devDept.Eyeshot.Environment.DrawSceneParams;
    using EyeshotEnvironment = devDept.Eyeshot.Environment;
    using Point = System.Drawing.Point;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IAddGridLineTool : IMatsEditorTool
    {
        bool Horizontal { get; set; }
    }
}
