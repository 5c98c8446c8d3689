/*
 * Backs the general grid settings panel. It copies grid label order, label location and edge
 * extension values into bindable properties: the label order and edge extensions come from the
 * project model, and the label locations come from the grid settings. InitializeData loads the
 * values through Init. CommitChanges compares each property with its source, writes model values
 * inside one editor edit, writes settings values directly, and then redraws. CheckHasErrors
 * combines two error sources: the FluentValidation validator and the names of properties whose
 * bindings the view reports as failing.
 */
namespace MeldaZa.Products.Mats.ViewModels.Settings
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;
	using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
	using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
	using MeldaZa.CoreAssets.GUI.Framework;
	using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
	using UndoAction = MeldaZa.CoreAssets.GUI.Framework.UndoRedo.UndoAction;
	using MeldaZa.CoreAssets.Localizer;
	using MeldaZa.Products.Mats.Core.Application.Misc;
	using MeldaZa.Products.Mats.Editor.Grid;
	using MeldaZa.Products.Mats.Model.Entities.Others;
	using MeldaZa.Products.Mats.ViewModels.API;
	using MeldaZa.Products.Mats.ViewModels.Core.API;
	using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
	using MeldaZa.Products.Mats.Views.API;
	using Telerik.Windows.Data;

	internal sealed class GeneralGridsSettingsPanelViewModel : ProjectDataPanelViewModelBase<IGeneralGridsSettingsPanelView>, IGeneralGridsSettingsPanelViewModel
	{
		#region Fields

		private LabelOrderAndType verticalLabelOrderAndTypeSelected;

		private LabelOrderAndType horizontalLabelOrderAndTypeSelected;

		private VerticalLocation verticalLocationSelected;

		private HorizontalLocation horizontalLocationSelected;

		private double edgeExtensionVertical;

		private double edgeExtensionHorizontal;

		/// <summary>
		/// Names of source properties whose view bindings currently have validation errors, kept in
		/// step by ViewObject_BindingValidationOccurred.
		/// </summary>
		private readonly HashSet<string> propertiesInError;

		private readonly GeneralGridsSettingsPanelViewModelValidator validator;

		#endregion Fields

		#region Constructors

		public GeneralGridsSettingsPanelViewModel(Lazy<IGeneralGridsSettingsPanelView> view, IViewModelServices services) : base(view, services)
		{
			this.propertiesInError = new HashSet<string>();
			// The label order choices show literal sample sequences, while the location lists
			// below use localized text.
			this.AllLAbelOrderAndTypes = new RadObservableCollection<ComboItem<LabelOrderAndType>>
											{
												new ComboItem<LabelOrderAndType>(LabelOrderAndType.LetterAscending, "A, B, C ..."), 
												new ComboItem<LabelOrderAndType>(LabelOrderAndType.LetterDescending, "... C, B, A"), 
												new ComboItem<LabelOrderAndType>(LabelOrderAndType.NumericalAscending, "1, 2, 3 ..."), 
												new ComboItem<LabelOrderAndType>(LabelOrderAndType.NumericalDescending, "... 3, 2, 1"), 
											};
			this.AllVerticalLocations = new RadObservableCollection<ComboItem<VerticalLocation>>
											{
												new ComboItem<VerticalLocation>(VerticalLocation.Bottom, Strings.StringBottom), 
												new ComboItem<VerticalLocation>(VerticalLocation.Top, Strings.StringTop)
											};
			this.AllHorizontalLocations = new RadObservableCollection<ComboItem<HorizontalLocation>>
											{
												new ComboItem<HorizontalLocation>(HorizontalLocation.Left, Strings.StringLeft), 
												new ComboItem<HorizontalLocation>(HorizontalLocation.Right, Strings.StringRight)
											};
			// Binding validation is only watched outside command-line runs; in that mode
			// propertiesInError stays empty, and CheckHasErrors relies on the validator alone.
			if (!this.Services.SettingsManager.RuntimeSettings.IsCommandline) this.ViewObject.BindingValidationOccurred += this.ViewObject_BindingValidationOccurred;
			this.validator = new GeneralGridsSettingsPanelViewModelValidator();
		}

		#endregion Constructors

		#region Properties

		public RadObservableCollection<ComboItem<LabelOrderAndType>> AllLAbelOrderAndTypes { get; }

		public RadObservableCollection<ComboItem<VerticalLocation>> AllVerticalLocations { get; }

		public RadObservableCollection<ComboItem<HorizontalLocation>> AllHorizontalLocations { get; }

		public LabelOrderAndType VerticalLabelOrderAndTypeSelected
		{
			get => this.verticalLabelOrderAndTypeSelected;
			set => this.SetProperty(ref this.verticalLabelOrderAndTypeSelected, value, nameof(this.VerticalLabelOrderAndTypeSelected));
		}

		public LabelOrderAndType HorizontalLabelOrderAndTypeSelected
		{
			get => this.horizontalLabelOrderAndTypeSelected;
			set => this.SetProperty(ref this.horizontalLabelOrderAndTypeSelected, value, nameof(this.HorizontalLabelOrderAndTypeSelected));
		}

		public VerticalLocation VerticalLocationSelected
		{
			get => this.verticalLocationSelected;
			set => this.SetProperty(ref this.verticalLocationSelected, value, nameof(this.VerticalLocationSelected));
		}

		public HorizontalLocation HorizontalLocationSelected
		{
			get => this.horizontalLocationSelected;
			set => this.SetProperty(ref this.horizontalLocationSelected, value, nameof(this.HorizontalLocationSelected));
		}

		public double EdgeExtensionVertical
		{
			get => this.edgeExtensionVertical;
			set
			{
				// The new value is stored before validation, so the field keeps it even when
				// ValidateProperty returns false; in that case PropertyChanged is not raised.
				if (this.edgeExtensionVertical == value) return;
				this.edgeExtensionVertical = value;
				if (!this.ValidateProperty()) return;
				this.RaisePropertyChanged();
			}
		}

		public double EdgeExtensionHorizontal
		{
			get => this.edgeExtensionHorizontal;
			set
			{
				// Uses the same store-then-validate order as EdgeExtensionVertical;
				// ValidateProperty receives this property's name through CallerMemberName.
				if (this.edgeExtensionHorizontal == value) return;
				this.edgeExtensionHorizontal = value;
				if (!this.ValidateProperty()) return;
				this.RaisePropertyChanged();
			}
		}
		#endregion Properties

		#region Methods

		public override bool CheckHasErrors()
		{
			// Runs every validator rule on the current values, so an edge extension outside 0 to
			// 1000000 counts as an error. Any binding error still recorded in propertiesInError
			// also counts.
			var result = this.validator.Validate(this);
			return !result.IsValid || this.propertiesInError.Any();
		}

		/// <summary>
		/// Nothing is reloaded on activation; values are loaded only through InitializeData.
		/// </summary>
		public override void OnPanelActivated()
		{
		}

		public override SettingsCommitResult CommitChanges()
		{
			// The combined check skips the edit and the redraw when nothing differs; each value is
			// compared again below so that only changed values are written.
			if (this.Project.Model.ModelInfo.VerticalLabelOrderAndType != this.VerticalLabelOrderAndTypeSelected ||
				this.Project.Model.ModelInfo.HorizontalLabelOrderAndType != this.HorizontalLabelOrderAndTypeSelected ||
				this.Services.SettingsManager.GridSettings.LabelVerticalLocation != this.VerticalLocationSelected ||
				this.Services.SettingsManager.GridSettings.LabelHorizontalLocation != this.HorizontalLocationSelected ||
				this.Project.Model.ModelInfo.EdgeExtensionVertical != this.EdgeExtensionVertical ||
				this.Project.Model.ModelInfo.EdgeExtensionHorizontal != this.EdgeExtensionHorizontal)
			{
				// Model values are grouped in one Editor.Edit call, while the label locations
				// belong to the grid settings and are set outside it.
				this.Services.Editor.Edit(() =>
				{
					if (this.Project.Model.ModelInfo.VerticalLabelOrderAndType != this.VerticalLabelOrderAndTypeSelected)
					{
						this.Project.Model.ModelInfo.VerticalLabelOrderAndType = this.VerticalLabelOrderAndTypeSelected;
						// A changed order relabels the existing lines of that direction;
						// LabelsReorderInActiveDirection maps the direction to lines.
						this.LabelsReorderInActiveDirection(GridDirection.Vertical);
					}
					if (this.Project.Model.ModelInfo.HorizontalLabelOrderAndType != this.HorizontalLabelOrderAndTypeSelected)
					{
						this.Project.Model.ModelInfo.HorizontalLabelOrderAndType = this.HorizontalLabelOrderAndTypeSelected;
						this.LabelsReorderInActiveDirection(GridDirection.Horizontal);

					}
					if (this.Project.Model.ModelInfo.EdgeExtensionVertical != this.EdgeExtensionVertical)
					{
						this.Project.Model.ModelInfo.EdgeExtensionVertical = this.EdgeExtensionVertical;
					}
					if (this.Project.Model.ModelInfo.EdgeExtensionHorizontal != this.EdgeExtensionHorizontal)
					{
						this.Project.Model.ModelInfo.EdgeExtensionHorizontal = this.EdgeExtensionHorizontal;
					}
				});
				if (this.Services.SettingsManager.GridSettings.LabelVerticalLocation != this.VerticalLocationSelected)
				{
					this.Services.SettingsManager.GridSettings.LabelVerticalLocation = this.VerticalLocationSelected;
				}
				if (this.Services.SettingsManager.GridSettings.LabelHorizontalLocation != this.HorizontalLocationSelected)
				{
					this.Services.SettingsManager.GridSettings.LabelHorizontalLocation = this.HorizontalLocationSelected;
				}
				// Redraws even when only a label location or an edge extension changed, since only
				// a reorder triggers its own redraw.
				this.RefreshGrid();
			}
			// Returns the base successful result whether or not anything was written.
			return base.CommitChanges();
		}

		public override void ResetToDefaultValues()
		{
			// Only the panel properties are reset; the model and settings change only when
			// CommitChanges runs. Vertical defaults are numbers ascending at the top, horizontal
			// defaults are letters ascending at the left, and both extensions are zero.
			base.ResetToDefaultValues();
			this.VerticalLabelOrderAndTypeSelected = LabelOrderAndType.NumericalAscending;
			this.VerticalLocationSelected = VerticalLocation.Top;
			this.EdgeExtensionVertical = 0;
			this.HorizontalLabelOrderAndTypeSelected = LabelOrderAndType.LetterAscending;
			this.HorizontalLocationSelected = HorizontalLocation.Left;
			this.EdgeExtensionHorizontal = 0;
		}

		public override void InitializeData()
		{
			base.InitializeData();
			this.Init();
		}

		private void ViewObject_BindingValidationOccurred(object sender, ValidationErrorEventArgs e)
		{
			// The resolved source property name identifies which property the failing binding
			// targets; bindings without one are ignored.
			var validatedPropertyName = (e.Error.BindingInError as System.Windows.Data.BindingExpression)?.ResolvedSourcePropertyName;

			if (string.IsNullOrEmpty(validatedPropertyName))
				return;

			// The set is updated as the view adds or clears each error. A name added twice is
			// stored once, so a single removal clears it.
			switch (e.Action)
			{
				case ValidationErrorEventAction.Removed:
					this.propertiesInError.Remove(validatedPropertyName);
					break;
				case ValidationErrorEventAction.Added:
					this.propertiesInError.Add(validatedPropertyName);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void LabelsReorderInActiveDirection(GridDirection direction)
		{
			// For GridDirection.Vertical, verticalDirection is true, so the check looks for lines
			// whose IsHorizontal is false and passes false to ReorderLabels; for Horizontal both
			// values become true. Nothing happens when no line of that kind exists.
			var verticalDirection = direction == GridDirection.Vertical;
			if (this.Project.Model.GridLines.Any(item => item.IsHorizontal == !verticalDirection))
			{
				// The reorder runs as an undo action on this panel's undo manager and is followed
				// by a full redraw.
				UndoAction.Run(this.UndoManager, () =>
				{
					MatsGridHelper.ReorderLabels(this.Project.Model, !verticalDirection);
				});
				this.Services.Renderer.RedrawAll(true, true);
			}
		}

		private void RefreshGrid()
		{
			this.Services.Renderer.RedrawAll(true, true);
		}

		private void Init()
		{
			// Any edit in progress on the view is cancelled before values are loaded into it.
			this.Services.MouseAndKeyboard.CancelEdition(this.ViewObject);

			GridLineSettings settings = this.Services.SettingsManager.GridSettings;
			MatsModelInfoModel modelInfo = this.Services.ProjectContext.Model.ModelInfo;

			this.VerticalLabelOrderAndTypeSelected = modelInfo.VerticalLabelOrderAndType;
			this.VerticalLocationSelected = settings.LabelVerticalLocation;
			this.EdgeExtensionVertical = modelInfo.EdgeExtensionVertical;
			this.HorizontalLabelOrderAndTypeSelected = modelInfo.HorizontalLabelOrderAndType;
			this.HorizontalLocationSelected = settings.LabelHorizontalLocation;
			this.EdgeExtensionHorizontal = modelInfo.EdgeExtensionHorizontal;

			// Runs after the assignments, because the edge extension setters validate as they are
			// set.
			this.ClearErrors();
		}

		private bool ValidateProperty([CallerMemberName] string propertyName = null)
		{
			// The property name comes from CallerMemberName, so a call from an edge extension
			// setter validates that property against the shared validator.
			return this.ValidateViewModelProperty<IGeneralGridsSettingsPanelViewModel>(this.validator, propertyName);
		}

		#endregion Methods
	}
}
