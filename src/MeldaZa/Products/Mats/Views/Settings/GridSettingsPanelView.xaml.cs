/*
 * Code-behind for a settings panel built on BaseView that implements IGridSettingsPanelView;
 * construction only loads the XAML, and CA1822 warnings are suppressed.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using Telerik.Windows.Controls;

#pragma warning disable CA1822
namespace MeldaZa.Products.Mats.Views.Settings
{
    public sealed partial class GridSettingsPanelView : BaseView, IGridSettingsPanelView
    {
        public GridSettingsPanelView()
        {
			this.InitializeComponent();
        }
    }
}
