/*
 * Window code-behind deriving from BaseWindow and implementing ISettingsWindow; its constructor
 * only builds the XAML-defined content, with CA1822 suppressed here.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using Telerik.Windows.Controls;


#pragma warning disable CA1822
namespace MeldaZa.Products.Mats.Views.Settings
{
    public sealed partial class SettingsWindow : BaseWindow, ISettingsWindow
    {
        public SettingsWindow()
        {
			this.InitializeComponent();
        }
    }
}
