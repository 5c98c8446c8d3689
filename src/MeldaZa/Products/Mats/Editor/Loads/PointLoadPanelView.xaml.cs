/*
 * Adapts the XAML-defined point load panel to the view interfaces in the same way as the area load
 * panel. The IView members pass the WPF events, data context and binding collections through
 * explicitly. Enabled-state and selection changes on the load cases control are raised again as
 * events without data, so listeners have to read the new state back from the view themselves.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Loads
{
    /// <summary>
    /// Interaction logic for PointLoadPanelView.xaml
    /// </summary>
    public sealed partial class PointLoadPanelView : BaseView, IPointLoadPanelView
    {
        public PointLoadPanelView()
        {
            InitializeComponent();
        }

        #region IPointLoadPanelView

        /// <summary>
        /// Explicit implementation, so subscribing through IView attaches directly to the element's
        /// routed PreviewMouseDown event.
        /// </summary>
        event MouseButtonEventHandler IView.PreviewMouseDown
        {
            add => PreviewMouseDown += value;
            remove => PreviewMouseDown -= value;
        }

        event RoutedEventHandler IView.Loaded
        {
            add => Loaded += value;
            remove => Loaded -= value;
        }

        object IView.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }

        CommandBindingCollection IView.CommandBindings => CommandBindings;

        InputBindingCollection IView.InputBindings => InputBindings;

        /// <summary>
        /// Raised with EventArgs.Empty; the sender is always this view.
        /// </summary>
        public event EventHandler LoadCasesIsEnabledChanged;
        public event EventHandler LoadsSelectionChanged;

        #endregion IPointLoadPanelView

        protected void OnLoadCasesIsEnabledChanged()
        {
            LoadCasesIsEnabledChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void OnLoadsSelectionChanged()
        {
            LoadsSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wired from XAML; the event arguments are dropped and only the fact of the change is
        /// passed on.
        /// </summary>
        private void LoadCases_OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnLoadCasesIsEnabledChanged();
        }

        /// <summary>
        /// Every selection change raises the same single event, whatever items were added or
        /// removed.
        /// </summary>
        private void LoadCases_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            OnLoadsSelectionChanged();
        }
    }
}
