using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views
{
	/// <summary>
	/// Interaction logic for StatusBarView.xaml
	/// </summary>
	public sealed partial class StatusBarView : BaseView, IStatusBarView
	{
		public StatusBarView()
		{
			this.InitializeComponent();
		}
	}
}
