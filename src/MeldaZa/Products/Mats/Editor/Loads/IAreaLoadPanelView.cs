namespace MeldaZa.Products.Mats.Editor.Loads
{
    using System;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IAreaLoadPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        event EventHandler LoadCasesIsEnabledChanged;
        event EventHandler LoadsSelectionChanged;
    }
}
