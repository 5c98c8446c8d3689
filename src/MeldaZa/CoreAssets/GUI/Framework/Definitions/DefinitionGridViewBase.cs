/*
 * Base for a WPF user control that shows a definition grid: SetViewModel stores the view model and
 * also makes it the DataContext, so the control's bindings resolve against it.
 */
using System.Windows.Controls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;

namespace MeldaZa.CoreAssets.GUI.Framework.Definitions
{
	public abstract class DefinitionGridViewBase : UserControl, IView, IDefinitionGridView
	{
		public abstract string Title { get; set; }

		public IViewModel ViewModel { get; private set; }

		public bool IsActive { get; set; }

		public abstract IGridControl CurrentGridControl { get; }

		public virtual void SetViewModel(IViewModel viewModel)
		{
			ViewModel = viewModel;
			DataContext = viewModel;
		}
	}
}
