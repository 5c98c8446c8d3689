namespace MeldaZa.Products.Mats.Editor.API.Tools
{
    using MeldaZa.Products.Mats.Editor.Select.Tools;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Input;
    using static devDept.Eyeshot.Environment;
    using devDept.Geometry;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
    using MeldaZa.Products.Mats.Model;
    using Point = System.Drawing.Point;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISelectObjectsTool : IMatsEditorTool
    {

    }
}
