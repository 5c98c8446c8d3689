namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid;
    using System;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.ViewModels.Core.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridLinesEditorHorizontalViewModel : IGridLinesEditorViewModelBase<IGridLinesEditorHorizontalView>
    {

    }
}
