using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.Core
{
	/// <summary>
	/// Base of the product's windows: owner setting, closing with Escape and binding errors.
	/// </summary>
	public class BaseWindow : Window, IApplicationWindow
	{
		public BaseWindow()
		{
			this.AddHandler(Validation.ErrorEvent, new EventHandler<ValidationErrorEventArgs>(this.OnValidationError));
			this.PreviewKeyDown += this.OnPreviewKeyDown;
		}

		public event EventHandler<ValidationErrorEventArgs> BindingValidationOccurred;

		public bool CloseWithEscape { get; set; }

		/// <summary>
		/// Without maximizing the window keeps its size; without minimizing it cannot be resized.
		/// </summary>
		public bool CanMaximize
		{
			get => this.ResizeMode == ResizeMode.CanResize || this.ResizeMode == ResizeMode.CanResizeWithGrip;
			set => this.ResizeMode = value ? ResizeMode.CanResize : (this.CanMinimize ? ResizeMode.CanMinimize : ResizeMode.NoResize);
		}

		public bool CanMinimize
		{
			get => this.ResizeMode != ResizeMode.NoResize;
			set => this.ResizeMode = value ? (this.CanMaximize ? ResizeMode.CanResize : ResizeMode.CanMinimize) : ResizeMode.NoResize;
		}

		/// <summary>
		/// A window owner is taken as is; any other element lends the window it sits in.
		/// </summary>
		public void SetOwner(object owner)
		{
			this.Owner = owner as Window ?? (owner is DependencyObject element ? Window.GetWindow(element) : null);
		}

		/// <summary>
		/// Each view is made once and shown again on every open (the container's RegisterView), so a
		/// window other than the main one is hidden instead of closed.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (!e.Cancel && this != Application.Current?.MainWindow)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (this.CloseWithEscape && e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void OnValidationError(object sender, ValidationErrorEventArgs e)
		{
			this.BindingValidationOccurred?.Invoke(sender, e);
		}
	}
}
