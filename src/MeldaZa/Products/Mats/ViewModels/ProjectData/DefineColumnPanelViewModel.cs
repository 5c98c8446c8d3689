/*
 * Runs the panel that lists the project's column definitions, with a companion form for editing
 * the selected one. Items come straight from the project model, and a new row copies the selected
 * column's type and dimensions or falls back to the default definition. On each activation the
 * form view model is rebuilt with its expanded state carried over, and every column's IsAssigned
 * flag is recomputed from the nodes' column labels. Form controls are hidden whenever the list is
 * empty, and the form's validator and binding errors count toward the panel's error state.
 */
using System.Linq;
using System.Windows.Controls;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using ColumnDefinition = MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.ColumnDefinition;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
	internal sealed class DefineColumnPanelViewModel : DefinitionViewModelBase<ColumnDefinitionModel, IDefineColumnPanelView>,
				IDefineColumnPanelViewModel, IDefinitionPanelWithFormViewModel
	{
		#region Fields
		private IFormViewModel formViewModel;
		private readonly IMatsLimits matsLimits;
		#endregion

		#region Constructors
		/// <summary>
		/// The ProjectLoaded subscription lasts as long as this view model, so validation can be
		/// refreshed on every project load.
		/// </summary>
		public DefineColumnPanelViewModel(System.Lazy<IDefineColumnPanelView> view, IViewModelServices services, IMatsLimits matsLimits) : base(view, services)
		{
			this.matsLimits = matsLimits;
			FormCollapsedCommand = new DelegateCommand(ChangeLayoutOnFormCollapsed);
			Services.MessageBus.ProjectLoaded += MessageBus_ProjectLoaded;
		}
		#endregion

		public IFormViewModel FormViewModel
		{
			get => formViewModel;
			set
			{
				if (formViewModel == value)
				{
					return;
				}

				(formViewModel as DefineColumnPanelFormViewModel)?.UnsubscribeAllEvents();

				// Before the reference is replaced, the previous form, if it is a
				// DefineColumnPanelFormViewModel, is detached from the view's binding events so it
				// stops tracking errors.
				formViewModel = value;
				UpdateForm();

				RaisePropertyChanged(nameof(FormViewModel));
			}
		}
		public DelegateCommand FormCollapsedCommand { get; set; }
		/// <summary>
		/// Reads the live project collection each time; ReturnNullItemsData makes it null.
		/// </summary>
		public override CustomObservableCollection<ColumnDefinitionModel> ItemsData => ReturnNullItemsData ? null : Services.ProjectContext.Model.ColumnDefinitions;

		#region Methods
		protected override void RefreshFormState()
		{
			base.RefreshFormState();
			EnableDisablePanel();
		}

		protected override bool CanAddNewRow(object parameter) 
		{
			var columnDefinitionsCount = ItemsData?.Count;
			var maxColumnDefinitionsCount = matsLimits.ColumnDefinitions;

			// With a limit of 10, nine items allow an add and ten do not; a null ItemsData makes
			// the lifted comparison false, so nothing can be added.
			return columnDefinitionsCount < maxColumnDefinitionsCount;
		}

		protected override ColumnDefinitionModel CreateNewRow()
		{
			if (SelectedItem != null)
			{
				// The label is the next unused one with the column prefix, computed from every
				// existing label.
				return new ColumnDefinitionModel(
					UniquenessHelper.GetNextLabel(ItemsData.Select(item => item.Label).ToList(), ColumnDefinition.LabelPrefix),
					SelectedItem.Type, SelectedItem.XDimension, SelectedItem.YDimension);
			}

			// With no selection, the default column is used, and its label is changed only if it
			// already collides with an existing one.
			var model = Services.DefaultDefinitions.GetDefaultColumnDefinition();
			MatsModelHelper.EnsureLabelIsUnique(ItemsData, model, ColumnDefinition.LabelPrefix);

			return model;
		}

		protected override void InvalidateCommands()
		{
			FormCollapsedCommand.InvalidateCanExecute();
			base.InvalidateCommands();
		}

		protected override void UpdateForm() => FormViewModel?.UpdateForm();

		/// <summary>
		/// The panel is in error if the base check, the form's validator or the form's binding
		/// errors report a problem.
		/// </summary>
		public override bool CheckHasErrors() => base.CheckHasErrors() || (FormViewModel?.HasErrors ?? false) || (FormViewModel?.HasBindingErrors ?? false);

		protected override void OnItemChanged(CollectionItemChangedEventArgs args)
		{
			base.OnItemChanged(args);

			if (args.PropertyName == nameof(SelectedItem.Type))
			{
				// Default dimensions are applied only when the user changes the type, not when the
				// type changes because a different item was selected.
				if (ChangingSelectedItem == false)
				{
					MatsModelDefaults.ApplyDefaultColumnDimensions(SelectedItem, Project.Model);
				}

				UpdateForm();
				// Ends any pending grid edit so the grid shows the new type and dimensions.
				Grid.CancelEdit();
			}
		}

		protected override void OnItemsCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
		{
			base.OnItemsCollectionChanged(args);
			EnableDisablePanel();
		}

		public override void OnPanelActivated()
		{
			base.OnPanelActivated();

			var isFormExpanded = FormViewModel?.IsFormExpanded;
			// Setting null first unsubscribes the old form through the setter before the new one
			// subscribes to the same view.
			FormViewModel = null;

			FormViewModel = new DefineColumnPanelFormViewModel(this, View.FormView)
			{
				IsFormExpanded = isFormExpanded ?? true
			};

			// Each column is marked assigned when any node refers to its label.
			var columnLabels = Project.Model.Nodes.Select(item => item.Assignments.ColumnLabel).ToHashSet();
			foreach (var column in Project.Model.ColumnDefinitions)
			{
				column.IsAssigned = columnLabels.Contains(column.Label);
			}
			UpdateForm();
			EnableDisablePanel();
		}

		protected override void OnViewInitialized(IDefineColumnPanelView view)
		{
			base.OnViewInitialized(view);

			// Keeps an existing selection; otherwise selects the last item, or nothing when the
			// list is empty.
			SelectedItem = SelectedItem ?? ItemsData.LastOrDefault();

			if (SelectedItem != null)
			{
				Grid.ScrollIntoView(SelectedItem);
			}

			UpdateForm();
		}

		protected override bool IsSelectedItemAssigned()
		{
			// Unlike the label check in OnPanelActivated, this compares the node's assigned
			// definition object with the selected item.
			return Project.Model.Nodes.Any(item => item.Assignments?.ColumnDefinition?.Equals(SelectedItem) == true);
		}

		private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
		{
			// Revalidates only for a new project whose definitions were not loaded from templates.
			if (e.IsNewProject && !Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates)
			{
				RefreshItemsValidation();
			}
		}

		private void EnableDisablePanel()
		{
			// Controls are hidden when there are no items or ItemsData is null.
			FormViewModel?.ChangeControlsVisibility((ItemsData?.Count ?? 0) <= 0);
		}

		private void ChangeLayoutOnFormCollapsed(object parameter)
		{
			// Keeps the selected row in view after the form collapses or expands.
			if (SelectedItem != null)
			{
				Grid.ScrollIntoView(SelectedItem);
			}

			FormViewModel?.ChangeFormVisibility();
		}
		#endregion
	}
}
