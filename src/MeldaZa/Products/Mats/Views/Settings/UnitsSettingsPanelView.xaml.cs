/*
 * Code-behind for a settings panel based on BaseView that implements IUnitsSettingsPanelView;
 * construction does nothing but load the markup layout, and CA1822 is suppressed.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using Telerik.Windows.Controls;


#pragma warning disable CA1822
namespace MeldaZa.Products.Mats.Views.Settings
{
    public sealed partial class UnitsSettingsPanelView : BaseView, IUnitsSettingsPanelView
    {
        public UnitsSettingsPanelView()
        {
            this.InitializeComponent();
        }
    }
}
