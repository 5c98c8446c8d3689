namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid;
    using MeldaZa.CoreAssets.AppManager.Mats;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
    using MeldaZa.CoreAssets.GUI.Framework.Collections;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Rendering.API;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
    using MeldaZa.Products.Mats.Viewports.API;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using MeldaZa.Products.Mats.Core.Application;
    using MeldaZa.Products.Mats.Core.Application.Misc;
    using MeldaZa.Products.Mats.ViewModels.Core.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridLinesEditorViewModelBase<TView>
    {
        bool IsValid { get; }
        void ClearSelectedItem();
        void OnPanelDeactivated();
        void ActivatePanel(bool keepSelectedItem);
    }
}
