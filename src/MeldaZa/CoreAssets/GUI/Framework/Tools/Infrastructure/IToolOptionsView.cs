/*
 * Declares a validating tool options view with a data context, help ID and layout refresh.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure {
	public interface IToolOptionsView : IView, IViewWithValidation {
		object DataContext { get; set; }

		HelpID HelpId { get; set; }

		void RefreshLayout();
	}
}
