/*
 * Runs a modal dialog for editing four page margins. Edit copies a PageMarginsViewModel into the
 * validated properties, shows a reused MarginsSetupWindow bound to this instance, and writes the
 * values back only if OK was accepted. Each margin setter records an error for a value of zero or
 * below, and OK will not close while any error is present. Cancel, Escape or closing the window
 * leaves isConfirmed false, so the caller's margins stay untouched.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;
using Localization = MeldaZa.CoreAssets.GUI.Reporter.Core.Resources.Localization;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing.Presentation
{
	public sealed class MarginSetupViewModel : NotifyPropertyChangedObjectWithValidation
	{
		private readonly IDialogService dialogService;

		private readonly MarginsSetupWindow window;

		/// <summary>
		/// Reset at the start of each Edit and set only by a successful OK; Edit reads it after
		/// ShowDialog returns.
		/// </summary>
		private bool isConfirmed;

		private double top;

		private double left;

		private double right;

		private double bottom;

		private string groupBoxHeader;

		private double smallChange;

		private readonly DelegateCommand okCommand;

		private readonly DelegateCommand cancelCommand;

		public DelegateCommand OkCommand
		{
			get { return okCommand; }
		}

		public DelegateCommand CancelCommand
		{
			get { return cancelCommand; }
		}

		public double SmallChange
		{
			get
			{
				return smallChange;
			}
			set
			{
				if (this.smallChange != value)
				{
					this.smallChange = value;
					RaisePropertyChanged("SmallChange");
				}
			}
		}

		public double Left
		{
			get
			{
				return left;
			}
			set
			{
				// Validation and notification run only when the value differs from the stored one,
				// so assigning the same number again leaves any existing error entry as it is.
				if (this.left != value)
				{
					this.left = value;
					this.ValidateMarginValue(value);
					RaisePropertyChanged("Left");
				}
			}
		}

		public string GroupBoxHeader
		{
			get
			{
				return groupBoxHeader;
			}
			set
			{
				if (this.groupBoxHeader != value)
				{
					this.groupBoxHeader = value;
					RaisePropertyChanged("GroupBoxHeader");
				}
			}
		}

		public double Bottom
		{
			get
			{
				return bottom;
			}
			set
			{
				if (this.bottom != value)
				{
					this.bottom = value;
					this.ValidateMarginValue(value);
					RaisePropertyChanged("Bottom");
				}
			}
		}

		public double Right
		{
			get
			{
				return right;
			}
			set
			{
				if (this.right != value)
				{
					this.right = value;
					this.ValidateMarginValue(value);
					RaisePropertyChanged("Right");
				}
			}
		}

		public double Top
		{
			get
			{
				return top;
			}
			set
			{
				if (this.top != value)
				{
					this.top = value;
					this.ValidateMarginValue(value);
					RaisePropertyChanged("Top");
				}
			}
		}

		public MarginSetupViewModel(IDialogService dialogService)
		{
			this.dialogService = dialogService;
			this.window = new MarginsSetupWindow();
			// The owner is the currently active window, or the application's main window when none
			// is active.
			this.window.Owner = System.Windows.Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? System.Windows.Application.Current.MainWindow;
			this.cancelCommand = new DelegateCommand(new Action<object>(this.CancelExecute));
			this.okCommand = new DelegateCommand(new Action<object>(this.OkExecute));
			this.window.DataContext = this;
		}

		public bool Edit(PageMarginsViewModel margins, string label)
		{
			this.isConfirmed = false;
			this.GroupBoxHeader = $"Margins ({label})";
			// A label containing "Inch" in any letter case gives a spinner step of 0.1; any other
			// label gives 5.
			this.SmallChange = label.IndexOf("Inch", StringComparison.OrdinalIgnoreCase) >= 0 ? 0.1 : 5;
			this.Top = margins.Top;
			this.Left = margins.Left;
			this.Right = margins.Right;
			this.Bottom = margins.Bottom;
			// Blocks while the dialog is shown; the window cancels its own close and collapses
			// instead, so the same instance serves every later Edit call.
			this.window.ShowDialog();
			if (this.isConfirmed)
			{
				margins.Left = this.Left;
				margins.Right = this.Right;
				margins.Top = this.Top;
				margins.Bottom = this.Bottom;
			}

			return this.isConfirmed;
		}

		private void OkExecute(object parameter)
		{
			if (!this.HasErrors)
			{
				// Must be set before Close so that Edit sees the confirmation once ShowDialog
				// returns.
				this.isConfirmed = true;
				this.window.Close();
				return;
			}

			this.dialogService.Error(Localization.StringPleaseFixValidationErrors.Dot());
		}

		/// <summary>
		/// The compiler fills valueName with the calling property's name, e.g. "Top", so the error
		/// is tied to that property; 0 or -1 adds an error, 0.5 removes it.
		/// </summary>
		private void ValidateMarginValue(double value, [CallerMemberName] string valueName = null)
		{
			if (value <= 0)
			{
				AddError(valueName, Localization.StringTheValueMustBeGreaterThanZero.Dot());
				return;
			}

			RemoveError(valueName);
		}

		private void CancelExecute(object parameter)
		{
			this.window.Close();
		}
	}
}
