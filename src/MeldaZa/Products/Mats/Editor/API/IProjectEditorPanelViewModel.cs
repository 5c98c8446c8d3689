namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Project;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.CoreAssets.Units;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Core.Application;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IProjectEditorPanelViewModel : IEditorPanelViewModel
    {
        IProjectEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IProjectEditorScopeToolbarManager Toolbar { get; }
        RadObservableCollection<ComboItem<DesignCodeId>> DesignCodes { get; }
        RadObservableCollection<ComboItem<UnitSystem>> UnitSystems { get; }
        ComboItem<DesignCodeId> SelectedDesignCode { get; set; }
        ComboItem<UnitSystem> SelectedUnitSystem { get; set; }
        string ProjectName { get; set; }
        string ProjectDescription { get; set; }
        void Activate();
        void Deactivate();
    }
}
