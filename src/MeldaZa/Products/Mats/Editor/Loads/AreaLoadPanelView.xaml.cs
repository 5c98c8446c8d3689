/*
 * Adapts the XAML-defined area load panel to the view interfaces. The explicit IView members pass
 * events, the data context and the binding collections straight through to the WPF element.
 * Changes on the load cases control come back out as plain events that carry no data, so a
 * listener only learns that something changed and must ask the view for the new state.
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
    /// Interaction logic for AreaLoadPanelView.xaml
    /// </summary>
    public sealed partial class AreaLoadPanelView : BaseView, IAreaLoadPanelView
    {
        public AreaLoadPanelView()
        {
            InitializeComponent();
        }

        #region IAreaLoadPanelView

        /// <summary>
        /// Explicit implementation, so a handler added through the interface goes directly onto the
        /// element's routed PreviewMouseDown event.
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
        /// Both events are raised with EventArgs.Empty and the view itself as sender.
        /// </summary>
        public event EventHandler LoadCasesIsEnabledChanged;
        public event EventHandler LoadsSelectionChanged;

        #endregion IAreaLoadPanelView

        protected void OnLoadCasesIsEnabledChanged()
        {
            LoadCasesIsEnabledChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void OnLoadsSelectionChanged()
        {
            LoadsSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wired from XAML; the old and new enabled values are dropped and only the change is
        /// signalled.
        /// </summary>
        private void LoadCases_OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnLoadCasesIsEnabledChanged();
        }

        /// <summary>
        /// Any selection change on the control, whether an item is added or removed, raises the
        /// same single event.
        /// </summary>
        private void LoadCases_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            OnLoadsSelectionChanged();
        }
    }
}
