/*
 * Settings panel code-behind deriving from BaseView and implementing IGeneralSettingsPanelView;
 * the constructor does nothing beyond building the markup content, with CA1822 disabled here.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using Telerik.Windows.Controls;


#pragma warning disable CA1822
namespace MeldaZa.Products.Mats.Views.Settings
{
    public sealed partial class GeneralSettingsPanelView : BaseView, IGeneralSettingsPanelView
    {
        public GeneralSettingsPanelView()
        {
            this.InitializeComponent();
        }
    }
}
