namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid.Generator;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.CoreAssets.Logger;
    using MeldaZa.CoreAssets.Units;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Model.Validation.API;
    using MeldaZa.Products.Mats.Rendering.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridGeneratorViewModel
    {
        IGridGeneratorView View { get; }
        bool IsViewCreated { get; }
        DelegateCommand CloseCommand { get; }
        DelegateCommand GenerateCommand { get; }
        bool GenerateVertical { get; set; }
        bool GenerateHorizontal { get; set; }
        double HorizontalStart { get; set; }
        double VerticalStart { get; set; }
        string VerticalSpacing { get; set; }
        string HorizontalSpacing { get; set; }
        bool RemoveExistingGridLines { get; set; }
        void Show();
    }
}
