/*
 * Settings panel code-behind based on BaseView and implementing IObjectsSettingsPanelView; its
 * constructor only builds the XAML-defined layout, and CA1822 is disabled for the file.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using Telerik.Windows.Controls;


#pragma warning disable CA1822
namespace MeldaZa.Products.Mats.Views.Settings
{
    public sealed partial class ObjectsSettingsPanelView : BaseView, IObjectsSettingsPanelView
    {
        public ObjectsSettingsPanelView()
        {
			this.InitializeComponent();
        }
    }
}
