/*
 * Code-behind for the execute editor's panel view; the constructor only loads the XAML-defined
 * layout through InitializeComponent.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Execute
{
	/// <summary>
	/// Interaction logic for ExecuteEditorPanelView.xaml
	/// </summary>
	public sealed partial class ExecuteEditorPanelView : BaseView, IExecuteEditorPanelView
	{
		public ExecuteEditorPanelView()
		{
			InitializeComponent();
		}
	}
}
