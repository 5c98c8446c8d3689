/*
 * Window code-behind deriving from BaseWindow and implementing ITemplateSelectorWindow; its
 * constructor only builds the markup content, and CA1822 is disabled for the file.
 */
#pragma warning disable CA1822

using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows.Controls;

namespace MeldaZa.Products.Mats.Views.Templates
{
	public sealed partial class TemplateSelectorWindow : BaseWindow, ITemplateSelectorWindow
	{
		public TemplateSelectorWindow()
		{
			this.InitializeComponent();
		}
	}
}
