/*
 * Code-behind for the column parameters view. It loads the XAML and implements IView by handing
 * each event, the DataContext and the binding collections to the control's own WPF members.
 */
namespace MeldaZa.Products.Mats.Editor.Templates
{
  using System.Windows.Input;
  using System.Windows.Controls;

  using MeldaZa.Products.Mats.Views.Core;
  using MeldaZa.Products.Mats.Views.API.Core;

  public sealed partial class ColumnParametersEditorView : BaseView, IColumnParametersEditorView
  {
    public ColumnParametersEditorView()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Because these are explicit implementations, the members are reached only through IView.
    /// </summary>
    event MouseButtonEventHandler IView.PreviewMouseDown
    {
      add { this.PreviewMouseDown += value; }
      remove { this.PreviewMouseDown -= value; }
    }

    event System.Windows.RoutedEventHandler IView.Loaded
    {
      add { this.Loaded += value; }
      remove { this.Loaded -= value; }
    }

    object IView.DataContext
    {
      get { return this.DataContext; }
      set { this.DataContext = value; }
    }

    CommandBindingCollection IView.CommandBindings => this.CommandBindings;

    InputBindingCollection IView.InputBindings => this.InputBindings;
  }
}
