using System;
using System.Windows.Controls;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.Core
{
	/// <summary>
	/// Base of the product's panel views; forwards the binding errors of its content.
	/// </summary>
	public class BaseView : UserControl, IView
	{
		public BaseView()
		{
			this.AddHandler(Validation.ErrorEvent, new EventHandler<ValidationErrorEventArgs>(this.OnValidationError));
		}

		public event EventHandler<ValidationErrorEventArgs> BindingValidationOccurred;

		private void OnValidationError(object sender, ValidationErrorEventArgs e)
		{
			this.BindingValidationOccurred?.Invoke(sender, e);
		}
	}
}
