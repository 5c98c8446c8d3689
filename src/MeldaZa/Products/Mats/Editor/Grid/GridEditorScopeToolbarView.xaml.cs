/*
 * WPF code-behind for the grid editor's scope toolbar. The constructor loads the XAML content. The
 * shared view interface is implemented explicitly, with each member forwarding to the inherited
 * WPF event or property of the same name. Callers holding only the interface therefore subscribe
 * to, read and set the control's own events, DataContext and binding collections.
 */
using System.Windows;
using System.Windows.Input;

using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    public sealed partial class GridEditorScopeToolbarView : BaseView, IGridEditorScopeToolbarView
    {
        public GridEditorScopeToolbarView()
        {
            this.InitializeComponent();
        }

        // This method allows us to use explicit interface implementation members on this view.
        // These members will transparently be forwarded to the base members.
        // https://stackoverflow.com/questions/6351514/call-of-the-public-method-in-the-explicit-interface-implementation
        event MouseButtonEventHandler Views.API.Core.IView.PreviewMouseDown
        {
            add { PreviewMouseDown += value; }
            remove { PreviewMouseDown -= value; }
        }

        event RoutedEventHandler Views.API.Core.IView.Loaded
        {
            add { Loaded += value; }
            remove { Loaded -= value; }
        }

        object Views.API.Core.IView.DataContext
        {
            get { return DataContext; }
            // Writing through the interface sets the element's real DataContext, which the XAML
            // bindings use.
            set { DataContext = value; }
        }

        CommandBindingCollection Views.API.Core.IView.CommandBindings
        {
            get { return CommandBindings; }
        }

        InputBindingCollection Views.API.Core.IView.InputBindings
        {
            get { return InputBindings; }
        }
    }
}
