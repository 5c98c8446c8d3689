using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using MeldaZa.Products.Mats.ViewModels.API;

namespace MeldaZa.Products.Mats.Editor.Contours
{
	public sealed partial class ContoursEditorPanelView : BaseView, IContoursEditorPanelView
	{
		/// <summary>
		/// Arrow keys are caught on the panel, the tree and the host window, then forwarded to the
		/// tree's non-public key handler.
		/// </summary>
		public ContoursEditorPanelView()
		{
			InitializeComponent();

			KeyDown += ContoursEditorPanelView_KeyDown;
			TreeView.KeyDown += ContoursEditorPanelView_KeyDown;
			// Focusable so the panel itself can receive KeyDown; the focus rectangle is
			// suppressed.
			Focusable = true;
			FocusVisualStyle = null;
			Loaded += ContoursEditorPanelView_Loaded;
		}

		internal bool HandleNavigationKeyDown(KeyEventArgs args)
		{
			//Result of bug in telerik.uitools: properly handle key down (not work in DC due to native controls z-order)
			if (IsVisible && TreeView.IsVisible)
			{
				// Invokes the tree's non-public HandleKeyDown by name, so renaming that member in
				// the control library breaks navigation silently.
				ReflectionHelper.CallMethod(this.TreeView, "HandleKeyDown", BindingFlags.Instance | BindingFlags.NonPublic, args);
				return true;
			}

			return false;
		}

		private void ContoursEditorPanelView_Loaded(object sender, RoutedEventArgs e)
		{
			// First() throws if the view is loaded outside a Window. The handler is added on each
			// Loaded and never removed.
			var wnd = this.GetParents().OfType<Window>().First();
			wnd.KeyDown += ContoursEditorPanelView_KeyDown;
		}

		private void ContoursEditorPanelView_KeyDown(object sender, KeyEventArgs e)
		{
			//Result of bug in telerik.uitools: properly handle key down (not work in DC due to native controls z-order)
			if (e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.Right)
			{
				this.HandleNavigationKeyDown(e);
			}
		}
	}
}
