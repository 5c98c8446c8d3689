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
		/// The project's name, description, design code, unit system and date, bound in the XAML.
		/// </summary>
		public ProjectEditorPanelView()
		{
			InitializeComponent();
		}
	}
}
