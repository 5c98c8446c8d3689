/*
 * Concrete print options view model that passes its four services straight to
 * PrintOptionsViewModelBase and supplies the owner window handle through GetOwnerHandle.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Logger;
using Telerik.Windows.Controls;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing.Presentation
{
	public sealed class PrintOptionsViewModel : PrintOptionsViewModelBase
	{
		public PrintOptionsViewModel(IReporterSettingsProvider settingsManager, IReportFontSizeInfoProvider fontSizeInfoProvider, ILogger logger, IDialogService dialogService) : base(settingsManager, fontSizeInfoProvider, logger, dialogService)
		{
		}

		/// <summary>
		/// Returns the Win32 handle of the active window, falling back to the main window;
		/// WindowInteropHelper gives IntPtr.Zero if that window has no handle yet.
		/// </summary>
		protected override IntPtr GetOwnerHandle()
		{
			return new WindowInteropHelper(System.Windows.Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? System.Windows.Application.Current.MainWindow).Handle;
		}
	}
}
