/*
 * Runs the application settings dialog that hosts seven panel view models. The constructor
 * registers them as Panels, and BuildTree arranges them under three group headings. Show finishes
 * pending edits in the application and brings definitions into consistency before opening the
 * dialog at the requested panel. Apply checks errors through HandleErrorsBeforeCommit and then
 * commits: the base commits the panels, the message bus is notified, and a full redraw is queued
 * on the application thread. Reset restores defaults only for the panel of the selected tree item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.Products.Mats.ViewModels.Settings
{
	internal sealed class SettingsWindowViewModel : DialogBoxWindowViewModelBase<ISettingsWindow>, ISettingsWindowViewModel
	{
		private readonly IGeneralSettingsPanelViewModel generalSettings;
		private readonly IGeneralGridsSettingsPanelViewModel generalGridsSettings;
		private readonly IGridSettingsPanelViewModel gridSettings;
		private readonly IObjectsSettingsPanelViewModel objectsSettings;
		private readonly IUnitsSettingsPanelViewModel unitsSettings;
		private readonly IStartupDefaultsSettingsPanelViewModel startupSettings;
		private readonly IReportsSettingsPanelViewModel reportsSettings;

		public SettingsWindowViewModel(
			Lazy<ISettingsWindow> view,
			IViewModelServices services,
			IGeneralSettingsPanelViewModel generalSettings,
			IGeneralGridsSettingsPanelViewModel generalGridsSettings,
			IGridSettingsPanelViewModel gridSettings,
			IObjectsSettingsPanelViewModel objectsSettings,
			IUnitsSettingsPanelViewModel unitsSettings,
			IStartupDefaultsSettingsPanelViewModel startupSettings,
			IReportsSettingsPanelViewModel reportsSettings,
			IStorageModelConverter storageModelConverter,
			IReportAvailabilityChecker availabilityChecker,
			ISolverResultsService solverResults)
			: base(view, services, storageModelConverter, availabilityChecker, solverResults)
		{
			// Settings changes are kept out of the undo history.
			UseUndoManager = false;

			// Every panel is required; a missing one stops construction at once instead of failing
			// later in BuildTree.
			this.generalSettings		= generalSettings ?? throw new ArgumentNullException(nameof(generalSettings));
			this.generalGridsSettings	= generalGridsSettings ?? throw new ArgumentException(nameof(generalGridsSettings));
			this.gridSettings			= gridSettings ?? throw new ArgumentNullException(nameof(gridSettings));
			this.objectsSettings 		= objectsSettings ?? throw new ArgumentNullException(nameof(objectsSettings));
			this.unitsSettings			= unitsSettings ?? throw new ArgumentNullException(nameof(unitsSettings));
			this.startupSettings		= startupSettings ?? throw new ArgumentNullException(nameof(startupSettings));
			this.reportsSettings		= reportsSettings ?? throw new ArgumentNullException(nameof(reportsSettings));

			// Both commands take their enabled state from delegates that InvalidateCommands
			// refreshes.
			ResetCommand	= new DelegateCommand(MyExecuteResetCommand, MyCanExecuteResetCommand);
			ApplyCommand	= new DelegateCommand(MyExecuteApplyCommand, MyCanExecuteApplyCommand);

			// Registration order here is independent of the tree order, which BuildTree sets
			// separately.
			Panels.AddRange(generalSettings, generalGridsSettings, reportsSettings, gridSettings, objectsSettings, unitsSettings, startupSettings);
			// Panel errors do not block the rest of the dialog, consistent with Apply always being
			// enabled.
			BlockInteractionWhenInError = false;
		}

		public DelegateCommand ResetCommand { get; }

		public DelegateCommand ApplyCommand { get; }

		public void Show(ProjectDataType panel)
		{
			// Closes out any in-progress edit elsewhere in the application so the dialog opens on
			// settled data.
			Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
			MatsModelHelper.EnsureDefinitionsConsistency(Project, null);

			// The requested panel type chooses which tree page is shown when the dialog opens.
			OpenDialog(panel);
		}

		/// <summary>
		/// The title-bar close counts as Cancel, as in the definitions window.
		/// </summary>
		protected override void OnViewInitialized(ISettingsWindow view)
		{
			base.OnViewInitialized(view);

			// The handler is attached after base initialization, on the view passed in.
			view.Closing += HandleViewClosing;
		}

		protected override void BuildTree()
		{
			// Items.Last() is the group just added, so each group's children must be added
			// directly after it. The grids title appears twice and is told apart by
			// ProjectDataType: general grids under General, grid colors under Colors.
			Items.Add(new ProjectDataTreeItem(Strings.StringGeneral));
			Items.Last().Children.Add(new ProjectDataTreeItem(Strings.StringOptions,		ProjectDataType.ApplicationSettingsGeneral,			generalSettings));
			Items.Last().Children.Add(new ProjectDataTreeItem(Strings.StringReports,		ProjectDataType.ApplicationSettingsReports,			reportsSettings));
			Items.Last().Children.Add(new ProjectDataTreeItem(Strings.StringGrids,			ProjectDataType.ApplicationSettingsGeneralGrids,	generalGridsSettings));

			Items.Add(new ProjectDataTreeItem(Strings.StringColors));
			Items.Last().Children.Add(new ProjectDataTreeItem(Strings.StringObjects,	ProjectDataType.ApplicationSettingsObjects,		objectsSettings));
			Items.Last().Children.Add(new ProjectDataTreeItem(Strings.StringGrids,		ProjectDataType.ApplicationSettingsGrids,		gridSettings));

			Items.Add(new ProjectDataTreeItem(Strings.StringEngineering));
			Items.Last().Children.Add(new ProjectDataTreeItem(Strings.StringUnitsPrecisions,	ProjectDataType.ApplicationSettingsUnits,					unitsSettings));
			Items.Last().Children.Add(new ProjectDataTreeItem(Strings.StringStartupDefaults_CAMEL, ProjectDataType.ApplicationSettingsStartupDefaults, startupSettings));

			// The base runs after all items exist, so it works with the complete tree.
			base.BuildTree();
		}

		protected override IList<SettingsCommitResult> CommitChanges()
		{
			// Panels commit first, so listeners notified next see the stored values.
			IList<SettingsCommitResult> result = base.CommitChanges();

			Services.MessageBus.NotifySettingsChanged();

			// BeginInvoke queues the redraw to run later on the application thread instead of
			// inside the commit.
			LayoutHelper.BeginInvokeOnApplicationThread(() => Services.Renderer.RedrawAll(true, true));

			return result;
		}

		protected override void InvalidateCommands()
		{
			base.InvalidateCommands();
			// Refreshing the commands lets Reset follow the current tree selection.
			ResetCommand.InvalidateCanExecute();
			ApplyCommand.InvalidateCanExecute();
		}

		private bool MyCanExecuteApplyCommand(object parameter)
		{
			return true; //all panels are valid always.
		}

		private void MyExecuteApplyCommand(object parameter)
		{
			try
			{
				// When error handling returns false, nothing is committed and the dialog stays as
				// it is.
				if(!HandleErrorsBeforeCommit())
					return;

				CommitChanges();
			}
			catch(Exception exception)
			{
				// Exceptions are reported through the error handler and do not escape the command.
				Services.ErrorsHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), exception, new OperationSourceInfo(Strings.StringSettings));
			}
		}

		private bool MyCanExecuteResetCommand(object parameter)
		{
			// Reset is enabled only when the selected tree item carries a panel; items built in
			// BuildTree with a panel argument qualify.
			return SelectedTreeItem?.Panel != null;
		}

		private void MyExecuteResetCommand(object parameter)
		{
			try
			{
				// Only the selected panel is reset; other panels keep their edits.
				SelectedTreeItem?.Panel?.ResetToDefaultValues();
			}
			catch(Exception exception)
			{
				Services.ErrorsHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), exception, new OperationSourceInfo(Strings.StringSettings));
			}
		}
	}
}
