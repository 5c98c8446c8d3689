/*
 * Code-behind for a BaseView settings panel implementing IReportsSettingsPanelView; the
 * constructor only loads the markup content, and the file suppresses CA1822 warnings.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using Telerik.Windows.Controls;


#pragma warning disable CA1822
namespace MeldaZa.Products.Mats.Views.Settings
{
    public sealed partial class ReportsSettingsPanelView : BaseView, IReportsSettingsPanelView
    {
        public ReportsSettingsPanelView()
        {
            this.InitializeComponent();
        }
    }
}
