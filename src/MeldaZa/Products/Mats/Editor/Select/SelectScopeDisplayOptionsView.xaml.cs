/*
 * Code-behind for the display options view of the select scope; it builds its XAML content and
 * hands the element's Loaded event to code that knows it only as an IView.
 */
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;

namespace MeldaZa.Products.Mats.Editor.Select
{
	/// <summary>
	/// Interaction logic for SelectScopeDisplayOptionsView.xaml
	/// </summary>
	public sealed partial class SelectScopeDisplayOptionsView : BaseView, ISelectScopeDisplayOptionsView
	{
		#region Constructors

		public SelectScopeDisplayOptionsView()
		{
			InitializeComponent();
		}

		#endregion

        #region IView

        /// <summary>
        /// Explicit IView event: adding or removing a handler goes straight to the framework Loaded
        /// event of this element.
        /// </summary>
        event RoutedEventHandler IView.Loaded
        {
            add
            {
                this.Loaded += value;
            }

            remove
            {
                this.Loaded -= value;
            }
        }

        #endregion
    }
}
