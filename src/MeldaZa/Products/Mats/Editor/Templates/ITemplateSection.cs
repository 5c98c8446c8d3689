namespace MeldaZa.Products.Mats.Editor.Templates
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.Model.Validation.API;
    using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ITemplateSection
    {
        event EventHandler ParameterChanged;
        bool IsVisible { get; }
        bool CheckIsValid();
    }
}
