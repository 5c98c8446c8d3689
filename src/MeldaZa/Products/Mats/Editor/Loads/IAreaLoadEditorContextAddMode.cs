namespace MeldaZa.Products.Mats.Editor.Loads
{
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Model.Validation.API;
    using MeldaZa.Products.Mats.Viewports.API;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IAreaLoadEditorContextAddMode : API.IAreaLoadEditorContext
    {

    }
}
