namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Execute;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using FluentValidation.Results;
    using Telerik.Windows.Controls;
    using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
    using MeldaZa.CoreAssets.GUI.DesktopControls;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.Framework.Collections;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Core;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Core.Application;
    using MeldaZa.Products.Mats.Core.Services;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using MeldaZa.Products.Mats.ViewModels.Misc;
    using MeldaZa.Products.Mats.ViewModels.Reporting.API;
    using MeldaZa.Products.Mats.Viewports;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.CoreAssets.Geometry.Data;
    using MeldaZa.CoreAssets.Geometry.Helpers;
    using MeldaZa.CoreAssets.Infrastructure.Data;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IExecuteEditorPanelViewModel : IEditorPanelViewModel
    {
        IExecuteEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IExecuteEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        int MaxNumberOfIterations { get; set; }
        double MinSoilContactAreaRatio { get; set; }
        double MinActiveSpringsAndPilesRatio { get; set; }
        ComputeRequiredReinforcementBasedOn ReinforcementMethod { get; set; }
        double MaxMeshSize { get; set; }
        double MaxAllowedAspectRatio { get; set; }
        string NumberOfElements { get; set; }
        string MinElementSize { get; set; }
        string MaxElementSize { get; set; }
        string MaxAspectRatio { get; set; }
        int CircleSegments { get; set; }
        void ResetStatistics();
        void Activate();
        void Deactivate();
    }
}
