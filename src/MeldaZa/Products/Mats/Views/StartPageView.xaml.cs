/*
 * Start page panel: the constructor loads its XAML content, and BaseView forwards that content's
 * binding validation errors through BindingValidationOccurred.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views
{
	/// <summary>
	/// Interaction logic for StartPageView.xaml
	/// </summary>
	public sealed partial class StartPageView : BaseView, IStartPageView
	{
		public StartPageView()
		{
			this.InitializeComponent();
		}
	}
}
