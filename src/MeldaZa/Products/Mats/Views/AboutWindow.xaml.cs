using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views
{
	/// <summary>
	/// Interaction logic for AboutWindow.xaml
	/// </summary>
	public sealed partial class AboutWindow : BaseWindow, IAboutWindow
	{
		public AboutWindow()
		{
			this.InitializeComponent();
		}
	}
}
