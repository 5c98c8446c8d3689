using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MeldaZa.Products.Mats.Views.API.Core
{
	/// <summary>
	/// Common contract of the product's views: the data context their view model sets, their load
	/// and input events, and the binding errors they raise.
	/// </summary>
	public interface IView
	{
		event MouseButtonEventHandler PreviewMouseDown;

		event RoutedEventHandler Loaded;

		event KeyEventHandler KeyDown;

		/// <summary>
		/// Raised for each binding validation error inside the view.
		/// </summary>
		event EventHandler<ValidationErrorEventArgs> BindingValidationOccurred;

		object DataContext { get; set; }

		CommandBindingCollection CommandBindings { get; }

		InputBindingCollection InputBindings { get; }
	}
}
