/*
 * Code-behind for the grid lines editor view. It exposes the XAML grid named ColumnGrid as
 * DefinitionGrid. When a scroll viewer with automatic vertical scroll bar visibility reports a
 * scroll change, it stretches the last column to fill the remaining width. It also forwards the
 * IView members to the inherited control members.
 */
using System.Windows.Controls;
using System.Windows.Input;

using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    /// <summary>
    /// Interaction logic for GridLinesEditorView.xaml
    /// </summary>
    public partial class GridLinesEditorView : BaseView, IView, IDefinitionPanelView, IGridLinesEditorView
    {
        /// <summary>
        /// InitializeComponent builds the XAML tree, including ColumnGrid, which DefinitionGrid
        /// returns.
        /// </summary>
        public GridLinesEditorView()
        {
            InitializeComponent();
        }

        public BaseGridControl DefinitionGrid
        {
            get { return ColumnGrid; }
        }

        private void ColumnGrid_ScrollChanged( object sender, ScrollChangedEventArgs e )
        {
            // The original source is cast directly to ScrollViewer, so every scroll change this
            // handler receives must come from a ScrollViewer.
            if( ( (System.Windows.Controls.ScrollViewer) e.OriginalSource ).VerticalScrollBarVisibility ==
                            System.Windows.Controls.ScrollBarVisibility.Auto )
            {
                // A star length of 1 gives the last column all the width the other columns leave
                // over; indexing Count - 1 requires at least one column.
                DefinitionGrid.Columns[ DefinitionGrid.Columns.Count - 1 ].Width =
                        new Telerik.Windows.Controls.GridViewLength( 1, Telerik.Windows.Controls.GridViewLengthUnitType.Star );
            }
        }

        #region IView

        event MouseButtonEventHandler IView.PreviewMouseDown
        {
            add { PreviewMouseDown += value; }
            remove { PreviewMouseDown -= value; }
        }

        event System.Windows.RoutedEventHandler IView.Loaded
        {
            add { Loaded += value; }
            remove { Loaded -= value; }
        }

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        System.Windows.Input.CommandBindingCollection IView.CommandBindings
        {
            get { return CommandBindings; }
        }

        System.Windows.Input.InputBindingCollection IView.InputBindings
        {
            get { return InputBindings; }
        }

        #endregion //IView
    }
}
