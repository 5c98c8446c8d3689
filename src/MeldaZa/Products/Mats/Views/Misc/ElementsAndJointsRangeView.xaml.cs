using System.Windows.Controls;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.Misc
{
	/// <summary>
	/// Interaction logic for ElementsAndJointsRangeView.xaml: the element and joint number ranges
	/// of the reporter and results windows.
	/// </summary>
	public sealed partial class ElementsAndJointsRangeView : BaseView, IElementsAndJointsRangeView
	{
		public ElementsAndJointsRangeView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Drops text that never reached the view model and shows its last value again.
		/// </summary>
		public void RevertElementsToLastValue()
		{
			Revert(this.ElementsFromBox);
			Revert(this.ElementsToBox);
		}

		public void RevertJointsToLastValue()
		{
			Revert(this.JointsFromBox);
			Revert(this.JointsToBox);
		}

		private static void Revert(TextBox box)
		{
			box.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
		}
	}
}
