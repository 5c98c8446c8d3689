using System.ComponentModel;
using System.Windows.Controls;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Project
{
	public sealed partial class ProjectEditorPanelView : BaseView, IView, IProjectEditorPanelView
	{
		/// <summary>
		/// Empty panel view; the XAML holds no content.
		/// </summary>
		public ProjectEditorPanelView()
		{
			InitializeComponent();
		}
	}
}
