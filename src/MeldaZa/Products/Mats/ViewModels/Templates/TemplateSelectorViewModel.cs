/*
 * Modal dialog view model for picking a project template. ShowDialog settles a unit system and
 * design code, starts LoadTemplates, shows the view and returns whether OK closed it. Templates
 * come from ITemplatesService on a background task and are handed back through
 * LayoutHelper.BeginInvokeOnApplicationThread, after which every group is filtered by the selected
 * unit system and design code. Changing either selection filters again. OkCommand is enabled only
 * while a template is selected, and the SelectedTemplate setter re-evaluates both commands.
 */
using FluentValidation.Results;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.Views.Templates;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	internal sealed class TemplateSelectorViewModel : MatsViewModelBase<ITemplateSelectorWindow>, ITemplateSelectorViewModel
	{
		private readonly ITemplatesService templatesService;
		private TemplateViewModel selectedTemplate;
		private ComboItem<DesignCodeId> selectedDesignCode;
		private ComboItem<UnitSystem> selectedUnitSystem;
		private bool isBusy, templateSelected;
		private RadObservableCollection<TemplatePackageGroupViewModel> templatesGroups = new RadObservableCollection<TemplatePackageGroupViewModel>();
		private TemplatePackageGroupViewModel selectedGroup;

		public RadObservableCollection<ComboItem<DesignCodeId>> DesignCodes { get; } = new RadObservableCollection<ComboItem<DesignCodeId>>();
		public RadObservableCollection<ComboItem<UnitSystem>> UnitSystems { get; } = new RadObservableCollection<ComboItem<UnitSystem>>();

		public TemplateSelectorViewModel(Lazy<ITemplateSelectorWindow> view, IViewModelServices services, ITemplatesService templatesService, IApplicationFacade facade):
			base(view, services)
		{
			this.templatesService = templatesService;
			this.OkCommand = new DelegateCommand(ExecuteOkCommand, CanExecuteOkCommand);
			this.CancelCommand = new DelegateCommand(ExecuteCancelCommand);
			this.UnitSystems.AddRange(facade.LocalizationFacade.AvailableUnitSystems.Select((item => new ComboItem<UnitSystem>(item.Key, item.Value))));
			this.DesignCodes.AddRange(facade.LocalizationFacade.AvailableDesignCodes.Select(item => new ComboItem<DesignCodeId>(item.Key, item.Value)));
		}

		public DelegateCommand OkCommand { get; }
		public DelegateCommand CancelCommand { get; }

		public RadObservableCollection<TemplatePackageGroupViewModel> TemplatesGroups
		{
			get => this.templatesGroups;
			private set
			{
				if (this.templatesGroups != value)
				{
					this.RaisePropertyChanging(nameof(this.TemplatesGroups));
					this.templatesGroups = value;
					// Replacing the collection selects its first group, or null when the
					// collection is empty.
					if (value != null)
						this.SelectedGroup = value.FirstOrDefault();
					this.RaisePropertyChanged(nameof(this.TemplatesGroups));
				}
			}
		}

		public TemplatePackageGroupViewModel SelectedGroup
		{
			get => this.selectedGroup;
			set
			{
				if (this.selectedGroup != value)
				{
					this.RaisePropertyChanging(nameof(this.SelectedGroup));
					this.selectedGroup = value;
					this.RaisePropertyChanged(nameof(this.SelectedGroup));
				}

			}
		}

		public TemplateViewModel SelectedTemplate
		{
			get => this.selectedTemplate;
			set
			{
				if (this.selectedTemplate != value)
				{
					this.RaisePropertyChanging(nameof(this.SelectedTemplate));
					this.selectedTemplate = value;
					// Refreshes OkCommand's CanExecute, which depends on this property.
					this.InvalidateCommands();
					this.RaisePropertyChanged(nameof(this.SelectedTemplate));
				}
			}
		}

		public bool IsBusy
		{
			get => this.isBusy;
			private set
			{
				if (this.isBusy != value)
				{
					this.RaisePropertyChanging(nameof(this.IsBusy));
					this.isBusy = value;
					this.RaisePropertyChanged(nameof(this.IsBusy));
				}
			}
		}

		public ComboItem<DesignCodeId> SelectedDesignCode
		{
			get => this.selectedDesignCode;
			set
			{
				if (this.selectedDesignCode != value)
				{
					this.selectedDesignCode = value;
					// Filtering runs before the change notification, so bindings see groups that
					// are already filtered.
					this.FilterTemplates();
					this.RaisePropertyChanged(nameof(this.SelectedDesignCode));
				}
			}
		}

		public ComboItem<UnitSystem> SelectedUnitSystem
		{
			get => this.selectedUnitSystem;
			set
			{
				if (this.selectedUnitSystem != value)
				{
					this.selectedUnitSystem = value;
					this.FilterTemplates();
					this.RaisePropertyChanged(nameof(this.SelectedUnitSystem));
				}
			}
		}

		public bool ShowDialog(IView owner)
		{
			this.templateSelected = false;
			// The backing fields are set directly, bypassing the setters, so no filtering or
			// notification happens here; LoadTemplates filters once templates arrive. A choice
			// from an earlier call is kept. Otherwise the startup default from SettingsManager is
			// used, then USCustomary, and First throws if that is also absent.
			this.selectedUnitSystem = this.selectedUnitSystem ?? this.UnitSystems.FirstOrDefault(item => item.Value == Services.SettingsManager.StartupDefaultUnitSystem) ?? this.UnitSystems.First(item => item.Value == UnitSystem.USCustomary);
			// The design code follows the same fallback order, ending at ACI31814.
			this.selectedDesignCode = this.selectedDesignCode ?? this.DesignCodes.FirstOrDefault(item => item.Value == Services.SettingsManager.StartupDefaultDesignCode) ?? this.DesignCodes.First(item => item.Value == DesignCodeId.ACI31814);

			this.View.SetOwner(owner);

			this.LoadTemplates();
			this.View.ShowDialog();
			// Read after View.ShowDialog returns. It reflects whichever command last set it; if
			// the view closed some other way, it keeps the false assigned at the top.
			return this.templateSelected;
		}

		protected override void InvalidateCommands()
		{
			base.InvalidateCommands();
			this.CancelCommand.InvalidateCanExecute();
			this.OkCommand.InvalidateCanExecute();
		}

		private void FilterTemplates()
		{
			UnitSystem unit = this.SelectedUnitSystem.Value;
			DesignCodeId code = this.SelectedDesignCode.Value;
			this.TemplatesGroups?.ForEachItem((item => item.Filter(unit, code)));
		}

		private void LoadTemplates()
		{
			this.IsBusy = true;
			// Clearing the selection disables OkCommand until the user picks from the new list.
			this.SelectedTemplate = null;
			this.TemplatesGroups = new RadObservableCollection<TemplatePackageGroupViewModel>();
			// Only GetAllTemplates runs on the background task. The collection swap and filtering
			// are posted back through BeginInvokeOnApplicationThread.
			Task.Factory.StartNew(() =>
			{
				try
				{
					var templates = this.templatesService.GetAllTemplates();

					LayoutHelper.BeginInvokeOnApplicationThread(() =>
					{
						this.TemplatesGroups = new RadObservableCollection<TemplatePackageGroupViewModel>(templates);
						this.FilterTemplates();
					});
				}
				catch (Exception ex)
				{
					// A load failure is reported from the background task and leaves the empty
					// collection set above in place.
					Services.ErrorsHandler.HandleUnexpectedException(Strings.StringCouldNotLoadTemplates.Dot(), ex, Services.ApplicationInfo.AppInfo());
				}
				// Posted on both the success and failure paths, after the template callback, so
				// IsBusy is cleared either way.
				LayoutHelper.BeginInvokeOnApplicationThread(() =>
				{
					this.IsBusy = false;
				});
			});
		}

		private void ExecuteCancelCommand(object parameter)
		{
			this.templateSelected = false;
			this.View.Close();
		}
		private void ExecuteOkCommand(object parameter)
		{
			this.templateSelected = true;
			this.View.Close();
		}
		private bool CanExecuteOkCommand(object parameter)
		{
			// A null selection, as after LoadTemplates starts, keeps OK disabled.
			return this.SelectedTemplate != null;
		}
	}
}
