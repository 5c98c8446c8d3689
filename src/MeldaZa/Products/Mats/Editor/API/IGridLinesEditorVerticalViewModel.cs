namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid;
    using System;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridLinesEditorVerticalViewModel : IGridLinesEditorViewModelBase<IGridLinesEditorVerticalView>
    {

    }
}
