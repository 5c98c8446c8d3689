/*
 * Code-behind of the ribbon: a BaseView that loads its XAML, and whose ReporterList_OnClick
 * handler unchecks ReporterDropDown after a click in that list.
 */
using System.Windows;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views
{
	/// <summary>
	/// Interaction logic for RibbonView.xaml
	/// </summary>
	public sealed partial class RibbonView : BaseView, IRibbonView
	{
		public RibbonView()
		{
			this.InitializeComponent();
		}

		private void ReporterList_OnClick(object sender, RoutedEventArgs e)
		{
			this.ReporterDropDown.IsChecked = false;
		}
	}
}
