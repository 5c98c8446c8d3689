/*
 * Code-behind for a settings panel that derives from BaseView and implements
 * IGeneralGridsSettingsPanelView; its constructor only loads the XAML-defined content, and CA1822
 * is suppressed for this file.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using Telerik.Windows.Controls;


#pragma warning disable CA1822
namespace MeldaZa.Products.Mats.Views.Settings
{
    public sealed partial class GeneralGridsSettingsPanelView : BaseView, IGeneralGridsSettingsPanelView
    {
        public GeneralGridsSettingsPanelView()
        {
            this.InitializeComponent();
        }
    }
}
