namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Select;
    using MeldaZa.Products.Mats.Core.Application;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.Viewports;
    using MeldaZa.Products.Mats.Viewports.API;
    using Telerik.Windows.Controls;
    using System;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISelectScopeDisplayOptionsViewModel
    {
        ISelectScopeDisplayOptionsView View { get; }
        bool IsViewCreated { get; }
        IEditorContext EditorContext { get; set; }
        DelegateCommand GoToPreviousLoadCommand { get; }
        DelegateCommand GoToNextLoadCommand { get; }
        void Activate();
        MatsRenderOptions ViewportRenderOptions { get; }
        LoadCaseDefinitionModel SelectedLoadCase { get; set; }
    }
}
