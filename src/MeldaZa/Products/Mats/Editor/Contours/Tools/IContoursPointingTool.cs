namespace MeldaZa.Products.Mats.Editor.Contours.Tools
{
    using MeldaZa.Products.Mats.Editor.API;
    using System;
    using System.Drawing;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.Resources;
    using devDept.Eyeshot;
    using devDept.Geometry;
    using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
    using MeldaZa.CoreAssets.GUI.DesktopControls;
    using be;
    using ContourDrawing;
    using MeshUtilities;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IContoursPointingTool : IMatsEditorTool
    {

    }
}
