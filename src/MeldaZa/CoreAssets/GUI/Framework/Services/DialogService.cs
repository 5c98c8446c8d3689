/*
 * Routes message box requests through one service that most methods follow the same way: check
 * Enabled, pick a caption with MyGetCaptionFor, and show either an owner-attached MessageBoxExt
 * when the owner passes IsValid or a plain unowned MessageBox otherwise. Every dialog call goes
 * through Invoke, which raises a shared counter while the dialog is up, and IsAnyMessageBoxOpen
 * reads that counter. The timeout overloads skip the Enabled check. The rest of the class locates,
 * or forces a redraw of, the active or main WPF window.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;

using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

using Vanara.PInvoke;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
	public sealed class DialogService : IDialogService
	{
		private readonly IApplicationInfoProvider applicationInfoProvider;

		/// <summary>
		/// Number of dialogs currently running inside Invoke; only Invoke changes it, through
		/// Interlocked, so it can exceed 1 when a dialog opens another or several threads show
		/// dialogs.
		/// </summary>
		private int openedDialogsCounter;

		/// <summary>
		/// When false, most methods return without showing anything, but the returned value
		/// differs: None from Show and ShowExt, Cancel from WarningAsk, defaultResult from Ask.
		/// </summary>
		public bool Enabled
		{
			get;
			set;
		}

		public bool IsAnyMessageBoxOpen
		{
			get
			{
				// CompareExchange with 0 and 0 acts as an atomic read: it only ever writes 0 over
				// 0, so the counter is left unchanged.
				return Interlocked.CompareExchange(ref openedDialogsCounter, 0, 0) != 0;
			}
		}

		public Window MainWindow
		{
			get
			{
				return global::System.Windows.Application.Current?.MainWindow;
			}
		}

		public Window ActiveWindow
		{
			get
			{
				// The Win32 active window is matched by HWND against this application's WPF
				// windows; when there is none, or it belongs to no WPF window here, MainWindow is
				// returned instead.
				HWND activeWindow = User32.GetActiveWindow();
				nint active = activeWindow.DangerousGetHandle();

				Window window = null;
				if (active != IntPtr.Zero)
				{
					window = Application
						.Current
						.Windows.OfType<Window>()
						.FirstOrDefault(x => new WindowInteropHelper(x).Handle == active);
				}

				return window ?? MainWindow;
			}
		}

		public DialogService(IApplicationInfoProvider applicationInfoProvider)
		{
			this.applicationInfoProvider = applicationInfoProvider;

			Enabled = true;
		}

		public nint GetMainWindowHandle()
		{
			// This is the process's OS-level main window handle, read from Process, not the WPF
			// MainWindow property.
			return Process.GetCurrentProcess().MainWindowHandle;
		}

		public void InvalidateActiveWindow()
		{
			// Prefers the window whose IsActive is true and falls back to MainWindow; nothing is
			// posted unless the chosen window passes IsValid.
			Window window = Application
				               .Current
				               .Windows.OfType<Window>()
				               .FirstOrDefault(item => item.IsActive)
			               ?? Application
				               .Current
				               .MainWindow;

			if (window.IsValid())
			{
				InvalidateWindow(window);
			}
		}

		public void InvalidateWindow(Window window)
		{
			if (window == null)
			{
				return;
			}

			// EnsureHandle creates the HWND if the window has none yet, so a handle is available
			// even for a window not yet shown; the current WindowState is passed along with it.
			var interopHelper = new WindowInteropHelper(window);
			NativeMethods.PostSizeChanged(interopHelper.EnsureHandle(), window.WindowState);
		}

		public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
			MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
		{
			// No owner here, so the dialog is always a plain MessageBox.
			return !Enabled ? MessageBoxResult.None : Invoke(() => MessageBox.Show(messageBoxText, caption, button, icon, defaultResult, options));
		}

		public MessageBoxResult Show(Window owner, string messageBoxText, string caption,
			MessageBoxButton button, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None,
			MessageBoxOptions options = MessageBoxOptions.None)
		{
			if (!Enabled)
			{
				return MessageBoxResult.None;
			}

			// MessageBoxExt takes the caption before the text, the reverse of MessageBox.Show, so
			// the argument order differs between the two branches.
			return !owner.IsValid()
				? Invoke(() => MessageBox.Show(messageBoxText, caption, button, icon, defaultResult, options))
				: Invoke(() => MessageBoxExt.Show(owner, caption, messageBoxText, button, icon, defaultResult, options));
		}

		public MessageBoxResult Show(string messageBoxText, MessageBoxButton button, MessageBoxImage icon,
			MessageBoxResult defaultResult, MessageBoxOptions options)
		{
			var caption = MyGetCaptionFor(icon);
			return Show(messageBoxText, caption, button, icon, defaultResult, options);
		}

		public MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxButton button, MessageBoxImage icon,
			MessageBoxResult defaultResult, MessageBoxOptions options)
		{
			var caption = MyGetCaptionFor(icon);
			// No Enabled check here; both target overloads perform it.
			return owner.IsValid()
				? Show(owner, messageBoxText, caption, button, icon, defaultResult, options)
				: Show(messageBoxText, caption, button, icon, defaultResult, options);
		}

		public MessageBoxResult Show(string messageBoxText, MessageBoxButton button, MessageBoxImage icon)
		{
			if (!Enabled)
			{
				return MessageBoxResult.None;
			}

			var caption = MyGetCaptionFor(icon);
			return Invoke(() => MessageBox.Show(messageBoxText, caption, button, icon));
		}

		public MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxButton button, MessageBoxImage icon)
		{
			if (!Enabled)
			{
				return MessageBoxResult.None;
			}

			var caption = MyGetCaptionFor(icon);

			return !owner.IsValid()
				? Invoke(() => MessageBox.Show(messageBoxText, caption, button, icon))
				: Invoke(() => MessageBoxExt.Show(owner, caption, messageBoxText, button, icon));
		}

		public MessageBoxResult Show(string description, string instruction, MessageBoxButton button, MessageBoxImage icon)
		{
			if (!Enabled)
			{
				return MessageBoxResult.None;
			}

			// A null or empty instruction falls back to showing the description alone under the
			// icon's caption.
			if (string.IsNullOrEmpty(instruction))
			{
				return Show(description, button, icon);
			}

			// The text is the description, a line break, the output of Hyphen(true), then the
			// instruction, all shown in one unowned box.
			var formattedText = description.NewLine().Hyphen(true) + instruction;
			var caption = MyGetCaptionFor(icon);
			return Invoke(() => MessageBox.Show(formattedText, caption, button, icon));
		}

		public void Error(string messageBoxText)
		{
			if (!Enabled)
			{
				return;
			}

			var caption = MyGetCaptionFor(MessageBoxImage.Error);
			Invoke(() => MessageBox.Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None));
		}

		public void Error(Window owner, string messageBoxText)
		{
			// Owner validity is checked before Enabled, but the fallback Error(string) checks
			// Enabled itself, so a disabled service still shows nothing.
			if (!owner.IsValid())
			{
				Error(messageBoxText);
				return;
			}

			if (!Enabled)
			{
				return;
			}

			var caption = MyGetCaptionFor(MessageBoxImage.Error);
			Invoke(() => MessageBoxExt.Show(owner, caption, messageBoxText, MessageBoxButton.OK, MessageBoxImage.Error,
				MessageBoxResult.OK, MessageBoxOptions.None));
		}

		public MessageBoxResult Show(TimeSpan timeout, Window parent, string messageBoxText, string caption,
			MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None,
			MessageBoxOptions options = MessageBoxOptions.None)
		{
			// Unlike the other overloads, Enabled is not consulted, so the auto-closing box
			// appears even when the service is disabled; it is still counted by Invoke.
			return Invoke(() =>
				AutoClosingMessageBox.Show(timeout, parent, messageBoxText, caption,
					button, icon, defaultResult, options));
		}

		public MessageBoxResult Show(TimeSpan timeout, string messageBoxText, string caption, MessageBoxButton button,
			MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
		{
			// Passing null as the parent makes the auto-closing box unowned.
			return Invoke(() =>
				AutoClosingMessageBox.Show(timeout, null, messageBoxText, caption,
					button, icon, defaultResult, options));
		}

		public void Warning(string messageBoxText)
		{
			if (!Enabled)
			{
				return;
			}

			var caption = MyGetCaptionFor(MessageBoxImage.Warning);
			Invoke(() => MessageBox.Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Warning,
				MessageBoxResult.OK, MessageBoxOptions.None));
		}

		public void Warning(Window owner, string messageBoxText)
		{
			if (!Enabled)
			{
				return;
			}

			var caption = MyGetCaptionFor(MessageBoxImage.Warning);

			if (owner.IsValid())
			{
				Invoke(() => MessageBoxExt.Show(owner, caption, messageBoxText, MessageBoxButton.OK, MessageBoxImage.Warning,
					MessageBoxResult.OK, MessageBoxOptions.None));
			}
			else
			{
				Invoke(() => MessageBox.Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Warning,
					MessageBoxResult.OK, MessageBoxOptions.None));
			}
		}

		public MessageBoxResult WarningAsk(Window parent, string message)
		{
			if (!Enabled)
			{
				// Cancel, not None, is returned when disabled, so callers treat a suppressed
				// prompt as declined.
				return MessageBoxResult.Cancel;
			}

			var caption = MyGetCaptionFor(MessageBoxImage.Warning);

			// The null-conditional makes a null parent compare as false and fall back to the
			// unowned MessageBox.
			return parent?.IsValid() == true
				? Invoke(() => MessageBoxExt.Show(parent, caption, message, MessageBoxButton.OKCancel, MessageBoxImage.Warning,
					MessageBoxResult.OK, MessageBoxOptions.None))
				: Invoke(() => MessageBox.Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning,
					MessageBoxResult.OK, MessageBoxOptions.None));
		}

		public MessageBoxResult ShowExt(Window parent, string caption, string message, MessageBoxButton buttons,
			MessageBoxImage image)
		{
			// The parent goes straight to MessageBoxExt with no IsValid fallback to a plain
			// MessageBox.
			return !Enabled ? MessageBoxResult.None : Invoke(() => MessageBoxExt.Show(parent, caption, message, buttons, image));
		}

		public MessageBoxResult ShowExt(Window parent, string caption, string message, MessageBoxButton buttons,
			MessageBoxImage image, MessageBoxResult defaultResult)
		{
			return !Enabled ? MessageBoxResult.None : Invoke(() => MessageBoxExt.Show(parent, caption, message, buttons, image, defaultResult, MessageBoxOptions.None));
		}

		public void ShowExtAsync(Window parent, string caption, string message, MessageBoxButton buttons,
			MessageBoxImage image)
		{
			if (!Enabled)
			{
				return;
			}

			// The dialog is queued on the application thread and this method returns at once; the
			// result is discarded, and the counter rises only when the queued callback runs.
			LayoutHelper.BeginInvokeOnApplicationThread(() =>
				Invoke(() => MessageBoxExt.Show(parent, caption, message, buttons, image)));
		}

		public void ShowExtAsync(Func<Window> parent, string caption, string message, MessageBoxButton buttons,
			MessageBoxImage image)
		{
			if (!Enabled)
			{
				return;
			}

			// parent() is called inside the queued callback, so the owner is resolved when the
			// dialog is actually shown, not when this method is called.
			LayoutHelper.BeginInvokeOnApplicationThread(() =>
				Invoke(() => MessageBoxExt.Show(parent(), caption, message, buttons, image)));
		}

		public void Info(Window parent, string caption, string message)
		{
			if (!Enabled)
			{
				return;
			}

			// The caller supplies the caption here, so MyGetCaptionFor is not used.
			if (parent?.IsValid() == true)
			{
				Invoke(() => MessageBoxExt.Show(parent, caption, message, MessageBoxButton.OK, MessageBoxImage.Information,
					MessageBoxResult.OK, MessageBoxOptions.None));
			}
			else
			{
				Invoke(() => MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information,
					MessageBoxResult.OK, MessageBoxOptions.None));
			}
		}

		public void Info(Window parent, string text)
		{
			if (!Enabled)
			{
				return;
			}

			string caption = MyGetCaptionFor(MessageBoxImage.Information);
			if (parent.IsValid())
			{
				Invoke(() => MessageBoxExt.Show(parent, caption, text, MessageBoxButton.OK, MessageBoxImage.Information,
					MessageBoxResult.OK, MessageBoxOptions.None));
				return;
			}

			Invoke(() => MessageBox.Show(text, caption, MessageBoxButton.OK, MessageBoxImage.Information,
				MessageBoxResult.OK, MessageBoxOptions.None));
		}

		public void Info(string messageBoxText)
		{
			if (!Enabled)
			{
				return;
			}

			// Info(Window, string) repeats the Enabled check and takes the unowned branch unless
			// null passes IsValid.
			Info(null, messageBoxText);
		}

		public MessageBoxResult Ask(string messageBoxText, MessageBoxButton messageBoxButton,
			MessageBoxResult defaultResult)
		{
			if (!Enabled)
			{
				// When disabled, defaultResult is returned, so callers proceed as if the user had
				// picked the default button.
				return defaultResult;
			}

			var caption = MyGetCaptionFor(MessageBoxImage.Question);
			return Invoke(() =>
				MessageBox.Show(messageBoxText, caption, messageBoxButton, MessageBoxImage.Question,
					defaultResult, MessageBoxOptions.None));
		}

		public MessageBoxResult Ask(Window owner, string messageBoxText, MessageBoxButton messageBoxButton,
			MessageBoxResult defaultResult)
		{
			if (!Enabled)
			{
				return defaultResult;
			}

			var caption = MyGetCaptionFor(MessageBoxImage.Question);

			return owner.IsValid()
				? Invoke(() =>
					MessageBoxExt.Show(owner, caption, messageBoxText, messageBoxButton, MessageBoxImage.Question,
						defaultResult, MessageBoxOptions.None))
				: Invoke(() =>
					MessageBox.Show(messageBoxText, caption, messageBoxButton, MessageBoxImage.Question,
						defaultResult, MessageBoxOptions.None));
		}

		public string PrepareMessage(string overallStatus, string content)
		{
			// overallStatus is passed through DotIfNotPresent and then NewLine twice before
			// content is appended.
			return overallStatus.DotIfNotPresent().NewLine().NewLine() + content;
		}

		private string MyGetCaptionFor(MessageBoxImage icon)
		{
			// Whenever a provider was given, every caption is the application name whatever the
			// icon; the icon only selects a localized caption when the provider is null.
			if (applicationInfoProvider != null)
			{
				return applicationInfoProvider.ApplicationName;
			}

			switch (icon)
			{
				case MessageBoxImage.Warning:
					return Strings.StringWarning;
				case MessageBoxImage.Question:
					return Strings.StringQuestion;
				case MessageBoxImage.Error:
					return Strings.StringError;
				// Hand and Stop share Error's enum value and Exclamation shares Warning's, so they
				// take those cases; None, Information and Asterisk land here.
				default:
					return Strings.StringInformation;
			}
		}

		private MessageBoxResult Invoke(Func<MessageBoxResult> fun)
		{
			try
			{
				// The increment happens before the dialog runs, and the decrement is in finally so
				// the count drops back even if the dialog throws; the call runs synchronously on
				// the calling thread.
				Interlocked.Increment(ref openedDialogsCounter);
				return fun();
			}
			finally
			{
				Interlocked.Decrement(ref openedDialogsCounter);
			}
		}
	}
}
