namespace MeldaZa.Products.Mats.Editor.Loads
{
    using Telerik.Windows.Controls;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
    using MeldaZa.Products.Mats.Model.Validation.API;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Viewports.API;
    using SimpleInjector;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IPointLoadEditorContextAddMode : API.IPointLoadEditorContext
    {

    }
}
