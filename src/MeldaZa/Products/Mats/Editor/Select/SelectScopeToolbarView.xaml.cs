/*
 * Code-behind for the select scope toolbar view. It initialises the XAML content and exposes the
 * element's Loaded event through IView.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Data;

using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Select
{
    /// <summary>
    /// Interaction logic for SelectScopeToolbarView.xaml
    /// </summary>
    public sealed partial class SelectScopeToolbarView : BaseView, ISelectScopeToolbarView
    {
        #region Constructors

        public SelectScopeToolbarView()
        {
            InitializeComponent();
        }

        #endregion

        #region IView

        /// <summary>
        /// Explicit IView event that forwards handler subscription and removal to this element's
        /// own Loaded event.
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
