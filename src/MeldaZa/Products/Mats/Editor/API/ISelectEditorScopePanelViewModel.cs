namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Select;
    using System;
    using System.Linq;
    using JetBrains.Annotations;
    using MeldaZa.Products.Mats.Core.Application;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.Columns;
    using MeldaZa.Products.Mats.Editor.Nodes;
    using MeldaZa.Products.Mats.Editor.Piles;
    using MeldaZa.Products.Mats.Editor.Select.Tools;
    using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
    using MeldaZa.Products.Mats.Editor.Slabs;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
    using MeldaZa.Products.Mats.Viewports;
    using MeldaZa.Products.Mats.Viewports.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISelectEditorScopePanelViewModel : IEditorPanelViewModel
    {
        ISelectEditorScopePanelView View { get; }
        bool IsViewCreated { get; }
        ISelectEditorScopeToolbarManager Toolbar { get; }
        ISelectScopeDisplayOptionsViewModel DisplayOptions { get; }
        IEditorContext EditorContext { get; set; }
        NodesPropertiesEditorViewModel NodesPropertiesEditor { get; }
        SlabPropertiesEditorViewModel SlabPropertiesEditor { get; }
        ColumnPropertiesEditorViewModel ColumnPropertiesEditor { get; }
        PilePropertiesEditorViewModel PilePropertiesEditor { get; }
        void Activate();
        void Deactivate();
        void ActivateTool(SelectToolType toolType);
        bool CanActivateTool(SelectToolType toolType);
    }
}
