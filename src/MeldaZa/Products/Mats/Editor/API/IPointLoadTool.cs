namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Loads;
    using MeldaZa.Products.Mats.Editor.Loads.Tools;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Input;
    using devDept.Eyeshot;
    using devDept.Geometry;
    using JetBrains.Annotations;
    using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Resources;
    using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IPointLoadTool : IMatsEditorTool
    {
        IPointLoadPanelViewModel Panel { get; }
    }
}
