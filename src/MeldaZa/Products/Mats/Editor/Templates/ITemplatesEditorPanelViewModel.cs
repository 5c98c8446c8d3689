namespace MeldaZa.Products.Mats.Editor.Templates
{
    using MeldaZa.Products.Mats.Editor.API;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.GUI.SharedResources;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.CoreAssets.Logger;
    using MeldaZa.Products.Mats.Core.Application.Misc;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ITemplatesEditorPanelViewModel : IEditorPanelViewModel
    {
        ITemplatesEditorPanelView View { get; }
        bool IsViewCreated { get; }
        DelegateCommand GoToNextLoadCommand { get; }
        DelegateCommand GoToPreviousLoadCommand { get; }
        string Name { get; }
        DimensionsSectionViewModel Dimensions { get; }
        ColumnParametersEditorViewModel Columns { get; }
        SoilParametersEditorViewModel Soil { get; }
        SoilParametersEditorViewModel SoilAtBaseOfPiles { get; }
        PointLoadParametersEditorViewModel PointLoads { get; }
        AreaLoadParametersEditorViewModel AreaLoads { get; }
        PileParametersEditorViewModel Piles { get; }
        ImageSource ModelImage { get; }
        bool ShowGrid { get; set; }
        bool ShowDimensions { get; set; }
        bool Extrude { get; set; }
        string LoadCase { get; set; }
        RadObservableCollection<LoadCaseDefinitionModel> LoadCases { get; }
        void Load(TemplateEngine engine);
    }
}
