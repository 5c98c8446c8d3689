/*
 * Horizontal variant of the grid lines editor view. It adds no behavior of its own and re-exposes
 * the inherited control members through explicit IView implementations: the mouse-down and loaded
 * events, the data context, and the command and input bindings.
 */
using System.Windows.Input;

using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    internal sealed class GridLinesEditorHorizontalView : GridLinesEditorView, IView, IDefinitionPanelView, IGridLinesEditorView, IGridLinesEditorHorizontalView
    {
        #region IView

        /// <summary>
        /// Handlers added through IView attach directly to the control's own routed event and are
        /// removed from it the same way.
        /// </summary>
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
