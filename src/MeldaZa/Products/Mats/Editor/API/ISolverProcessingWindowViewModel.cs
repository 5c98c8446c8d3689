namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow;
    using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Infrastructure;
    using MeldaZa.CoreAssets.Logger;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.Services;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Storage.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using MeldaZa.Products.Mats.ViewModels.Reporting.API;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using Telerik.Windows.Controls;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISolverProcessingWindowViewModel
    {
        ISolverProcessingWindowView View { get; }
        bool IsViewCreated { get; }
        string AnalysisReport { get; }
        SolverProcessingState ProcessingState { get; }
        int Progress { get; }
        DelegateCommand ExecuteCloseCommand { get; }
        void Show();
    }
}
