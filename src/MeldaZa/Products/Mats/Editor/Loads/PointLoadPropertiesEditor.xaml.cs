/*
 * Code-behind for the point-load properties editor view, which declares IView directly. The
 * constructor loads the XAML-defined element tree, and each explicit IView member forwards to the
 * inherited WPF member of the same name, so handlers attached or removed through the interface act
 * on the control itself.
 */
namespace MeldaZa.Products.Mats.Editor.Loads
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using CoreAssets.GUI.DesktopControls.Basic;
    using CoreAssets.GUI.Framework.Tools;
    using CoreAssets.Localizer;
    using Telerik.Windows.Controls;
    using API;
    using Model.Entities.Others;
    using ViewModels;
    using ViewModels.Core.API;
    using Views.API.Core;
    using Views.Core;
    using ViewportInterface = Viewports.API.IModelEditorViewport;


    /// <summary>
    /// Interaction logic for PointLoadPropertiesEditor.xaml
    /// </summary>
    public sealed partial class PointLoadPropertiesEditor : BaseView, IView
    {
        public PointLoadPropertiesEditor()
        {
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
            // Setting DataContext through IView sets the control's own DataContext, from which the
            // bindings declared in the XAML read their values.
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
