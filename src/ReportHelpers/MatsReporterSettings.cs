/*
 * Supplies the Mats reporter's limits and defaults on top of the shared settings-manager base,
 * reading and writing each value in user settings under a key equal to its property name. Limits
 * that control memory use default higher in a 64-bit process than in a 32-bit one.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Storage.Settings;

namespace ReportHelpers
{
	internal sealed class MatsReporterSettings : ReporterSettingsManagerCore, INotifyPropertyChanged, MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API.IReporterSettingsProvider, IMatsReporterSettingsManager
	{
		/// <summary>
		/// Nothing assigns this, so the default font size reported to the base is the enum type's
		/// default value.
		/// </summary>
		private readonly ReportFontSizes defaultFontSize;
		/// <summary>
		/// Initialised to true, so by default the reporter's explorer configuration is kept.
		/// </summary>
		private readonly bool keepExplorerConfiguration = true;

		public MatsReporterSettings(ILogger logger, ISettingsProvider applicationSettingsProvider, ISettingsProvider userSettingsProvider)
			: base(logger, applicationSettingsProvider, userSettingsProvider)
		{
		}

		protected override ReportFontSizes DefaultReporterFontSize
		{
			get
			{
				return defaultFontSize;
			}
		}

		protected override bool DefaultKeepReporterExplorerConfiguration
		{
			get
			{
				return keepExplorerConfiguration;
			}
		}

		public int ReporterMaxNumberOfTextReportPreviewPages
		{
			get
			{
				// Falls back to 1000 when unset. The text generator builds a page preview only for
				// reports with at most this many pages.
				return ReadInt(UserSettingProvider, 1000, "ReporterMaxNumberOfTextReportPreviewPages");
			}
			set
			{
				WriteInt(UserSettingProvider, value, "ReporterMaxNumberOfTextReportPreviewPages");
			}
		}

		public int ReporterMaxNumberOfLazyRowsToKeep
		{
			get
			{
				// Defaults to 10000 rows in a 64-bit process and 2500 in a 32-bit one.
				return ReadInt(UserSettingProvider, Environment.Is64BitProcess ? 10000 : 2500, "ReporterMaxNumberOfLazyRowsToKeep");
			}
			set
			{
				WriteInt(UserSettingProvider, value, "ReporterMaxNumberOfLazyRowsToKeep");
			}
		}

		public int MaxContoursCacheInMegaBytes
		{
			get
			{
				// Defaults to 250 MB in a 64-bit process and 100 MB in a 32-bit one.
				return ReadInt(UserSettingProvider, Environment.Is64BitProcess ? 250 : 100, "MaxContoursCacheInMegaBytes");
			}
			set
			{
				WriteInt(UserSettingProvider, value, "MaxContoursCacheInMegaBytes");
			}
		}

		public int ReporterMaxNumberOfWordAndPdfPages
		{
			get
			{
				// Falls back to 500 pages regardless of process bitness.
				return ReadInt(UserSettingProvider, 500, "ReporterMaxNumberOfWordAndPdfPages");
			}
			set
			{
				WriteInt(UserSettingProvider, value, "ReporterMaxNumberOfWordAndPdfPages");
			}
		}

		public int ReporterMaxNumberOfExcelRows
		{
			get
			{
				// Defaults to 500000 rows in a 64-bit process and 200000 in a 32-bit one.
				return ReadInt(UserSettingProvider, Environment.Is64BitProcess ? 500000 : 200000, "ReporterMaxNumberOfExcelRows");
			}
			set
			{
				WriteInt(UserSettingProvider, value, "ReporterMaxNumberOfExcelRows");
			}
		}

		public int CommandlineReportMaxNumberOfNodes
		{
			get
			{
				// Read through ReadUserInt rather than ReadInt with an explicit provider; both
				// command-line limits default to 100.
				return ReadUserInt(100, "CommandlineReportMaxNumberOfNodes");
			}
			set
			{
				WriteUserInt(value, "CommandlineReportMaxNumberOfNodes");
			}
		}

		public int CommandlineReportMaxNumberOfElements
		{
			get
			{
				return ReadUserInt(100, "CommandlineReportMaxNumberOfElements");
			}
			set
			{
				WriteUserInt(value, "CommandlineReportMaxNumberOfElements");
			}
		}
	}
}
