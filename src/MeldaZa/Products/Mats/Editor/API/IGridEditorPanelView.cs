namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.Core;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IGridEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
