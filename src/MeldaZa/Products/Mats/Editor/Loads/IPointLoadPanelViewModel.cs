namespace MeldaZa.Products.Mats.Editor.Loads
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using CoreAssets.GUI.DesktopControls.Basic;
    using CoreAssets.Localizer;
    using API;
    using Editor.Select.Tools.Select;
    using Model.Entities.Others;
    using Telerik.Windows.Controls;
    using ViewModels;
    using ViewModels.API;
    using ViewModels.Core;
    using ViewModels.Core.API;
    using ViewportInterface = Viewports.API.IModelEditorViewport;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IPointLoadPanelViewModel
    {
        IPointLoadPanelView View { get; }
        bool IsViewCreated { get; }
        IPointLoadEditorContextAddMode PointLoadContext { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        DelegateCommand GoToPreviousLoadCommand { get; }
        DelegateCommand GoToNextLoadCommand { get; }
        PointLoadPropertiesEditorViewModel PropertiesEditor { get; set; }
        void OnDeactivated();
        void OnActivated();
    }
}
