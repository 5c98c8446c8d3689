namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Grid.Generator;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Utils;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.Core;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IGridGeneratorView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        System.Windows.Visibility Visibility { get; set; }

        void Close();

        bool? ShowDialog();

        void SetOwner(object owner);
        void ValidateControls();
    }
}
