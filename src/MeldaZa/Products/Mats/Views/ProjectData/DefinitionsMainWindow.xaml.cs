/*
 * Code-behind of the definitions window: a BaseWindow that loads its XAML, so closing it hides it
 * for the next open.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.ProjectData
{
	/// <summary>
	/// Interaction logic for DefinitionsMainWindow.xaml
	/// </summary>
	public sealed partial class DefinitionsMainWindow : BaseWindow, IDefinitionsMainWindow
	{
		public DefinitionsMainWindow()
		{
			this.InitializeComponent();
		}
	}
}
