namespace MeldaZa.Products.Mats.Editor.Loads
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Views.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IAreaLoadPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        event EventHandler LoadCasesIsEnabledChanged;
        event EventHandler LoadsSelectionChanged;
    }
}
