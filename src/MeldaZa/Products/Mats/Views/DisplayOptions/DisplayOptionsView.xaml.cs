/*
 * Code-behind of the DisplayOptionsView panel: a BaseView whose constructor loads its XAML, so
 * binding errors inside it raise BindingValidationOccurred.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.DisplayOptions
{
	/// <summary>
	/// Interaction logic for DisplayOptionsView.xaml
	/// </summary>
	public sealed partial class DisplayOptionsView : BaseView, IDisplayOptionsView
	{
		public DisplayOptionsView()
		{
			this.InitializeComponent();
		}
	}
}
