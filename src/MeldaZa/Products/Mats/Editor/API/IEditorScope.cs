namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Select;
    using System;
    using JetBrains.Annotations;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.Products.Mats.Viewports;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.TreeView;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IEditorScope : System.ComponentModel.INotifyPropertyChanged
    {
        IView PanelView { get; }
        bool IsPanelViewCreated { get; }
        bool CanActivate();
        void Activate();
        void Deactivate();
        bool AffectsCurrentDisplay { get; }
        string BaseTitle { get; }
        IEditorPanelViewModel PanelViewModel { get; }
        IProjectContext Project { get; }
        bool IsSelectionModeEnabled { get; set; }
        bool CanToggleSelectionMode { get; }
        bool CanEnterSelectionMode { get; }
        bool CanLeaveSelectionMode { get; }
        bool IsActive { get; }
        void ExpandItems();
        void ResetExpanders();
        string CreateTitle(IViewport viewport);
        bool CanDeactivate();
        void UnsubscribeAllEvents();
    }
}
