namespace MeldaZa.Products.Mats.Editor.Templates
{
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.Viewports;
    using MeldaZa.Products.Mats.Viewports.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ITemplatesEditorScope : IEditorScope
    {
        ITemplatesEditorPanelViewModel Panel { get; }
    }
}
