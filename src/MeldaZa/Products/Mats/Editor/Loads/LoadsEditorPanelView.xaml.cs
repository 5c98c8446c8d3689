/*
 * Code-behind for the loads editor panel view: the constructor loads the XAML-defined content, and
 * the explicit IView members forward the interface's events, data context and binding collections
 * straight to the WPF control's own members, so code holding only an IView reference acts on the
 * real control.
 */
namespace MeldaZa.Products.Mats.Editor.Loads
{
    using System.Windows;
    using Telerik.Windows.Controls;
    using API;
    using Views.API.Core;
    using Views.Core;


    /// <summary>
    /// Interaction logic for LoadsEditorPanelView.xaml
    /// </summary>
    public sealed partial class LoadsEditorPanelView : BaseView, ILoadsEditorPanelView
    {
        public LoadsEditorPanelView()
        {
            // InitializeComponent builds the element tree declared in the XAML and must run before
            // the view is used.
            InitializeComponent();
        }

        #region IView explicit implementation

        // This explicit implementation is to avoid warnings

        event System.Windows.Input.MouseButtonEventHandler IView.PreviewMouseDown
        {
            add { this.PreviewMouseDown += value; }
            remove { this.PreviewMouseDown -= value; }
        }

        event RoutedEventHandler IView.Loaded
        {
            add { this.Loaded += value; }
            remove { this.Loaded -= value; }
        }

        object IView.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        System.Windows.Input.CommandBindingCollection IView.CommandBindings
        {
            get { return this.CommandBindings; }
        }

        System.Windows.Input.InputBindingCollection IView.InputBindings
        {
            get { return this.InputBindings; }
        }

        #endregion
    }
}
