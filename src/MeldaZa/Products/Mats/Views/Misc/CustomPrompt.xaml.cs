using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.Misc
{
	/// <summary>
	/// Interaction logic for CustomPrompt.xaml: a message with one value to enter.
	/// </summary>
	public sealed partial class CustomPrompt : BaseWindow, ICustomPrompt
	{
		public CustomPrompt()
		{
			this.InitializeComponent();
		}
	}
}
