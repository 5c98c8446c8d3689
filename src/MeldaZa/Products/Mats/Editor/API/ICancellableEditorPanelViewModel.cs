namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Piles;
    using MeldaZa.Products.Mats.Editor.Slabs;
    using JetBrains.Annotations;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
    using MeldaZa.Products.Mats.Viewports.API;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Telerik.Windows.Controls;
    using System.Windows.Controls;
    using MeldaZa.Products.Mats.Editor.Piles.Tools;
    using MeldaZa.Products.Mats.ViewModels.ProjectData;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ICancellableEditorPanelViewModel : IEditorPanelViewModel
    {
        void CancelTools();
    }
}
