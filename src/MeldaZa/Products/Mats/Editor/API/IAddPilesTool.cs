namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Piles.Tools;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using devDept.Geometry;
    using System.Linq;
    using static devDept.Eyeshot.Environment;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Model.Entities.Others;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IAddPilesTool : IMatsEditorTool
    {

    }
}
