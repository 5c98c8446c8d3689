/*
 * WPF code-behind for the grid editor panel. The constructor loads the XAML content. The drop-down
 * button's DropDownOpened event is relayed as MenuDropDownOpened. The shared view interface is
 * implemented explicitly, and each of its members forwards to the inherited WPF event or property
 * of the same name.
 */
using System;
using System.Windows;
using System.Windows.Input;

using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.Core;

using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    public sealed partial class GridEditorPanelView : BaseView, IGridEditorPanelView
    {
        public GridEditorPanelView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Raised with this view, not the button, as sender, and with the original routed args. The
        /// null-conditional invoke makes it a no-op when nothing has subscribed.
        /// </summary>
        public event EventHandler<RoutedEventArgs> MenuDropDownOpened;

        private void RadDropDownButton_OnDropDownOpened(object sender, RoutedEventArgs e)
        {
            MenuDropDownOpened?.Invoke(this, e);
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
            // Writing through the interface sets the element's real DataContext, so bindings in
            // the XAML resolve against the assigned view model.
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
