/*
 * Holds the editable state of one column in a column definition form: a label, a column type and
 * two dimensions. Each of these is written through a validating setter that also receives the
 * panel's selected item. UpdateForm copies the selected item into these fields with validation
 * switched off, and sets Type last so that its setter refreshes the layout. A rectangular type
 * shows the width control and rectangle image, and any other type hides the width control and
 * shows the round image. The command lets the view trigger the same layout refresh.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
  using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
  using MeldaZa.Products.Mats.Model.Entities;
  using MeldaZa.Products.Mats.Model.Entities.API;
  using MeldaZa.Products.Mats.Model.Validation.API;
  using MeldaZa.Products.Mats.Model.Validation.Core;
  using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
  using MeldaZa.Products.Mats.ViewModels.ProjectData.Misc;
  using MeldaZa.Products.Mats.Resources.Images;
  using MeldaZa.Products.Mats.Views.API.Core;
  using System.Windows.Media;
  using DisplayImageSource = System.Windows.Media.ImageSource;

  [ValidatorSource(typeof(IColumnValidator), false)]
  internal sealed class DefineColumnPanelFormViewModel : DefinitionFormViewModelBase<DefineColumnPanelViewModel>, IColumnDefinitionGridRow, IColumnGeometry
  {
    private MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.ColumnType type;
    private Visibility widthControlVisibility;
    /// <summary>
    /// Defaults used before any item is copied in are label Col1, both dimensions 1, controls
    /// enabled and the rectangle image. The constructor then sets the layout from the type field's
    /// default value.
    /// </summary>
    private string label = "Col1";
    private double xDimension = 1;
    private double yDimension = 1;
    private bool areControlsEnabled = true;
    private DisplayImageSource displayedImagePath = MatsImages.ColumnRectangle_100X100;

    public DefineColumnPanelFormViewModel(DefineColumnPanelViewModel viewModel, IView view)
      : base(viewModel, view)
    {
      // The layout is set once here so the image and width control match the form's initial
      // type; UpdateForm copies the selected item's type into the form, which updates it again.
      ChangeLayoutOnColumnTypeChangeCommand = new DelegateCommand(ChangeLayoutOnColumnTypeChanged);
      ChangeLayoutOnColumnTypeChanged();
    }

    public string Label
    {
      get => label;

      set => this.SetPropertyAndValidateAllProperties(ref label, value, ViewModel.SelectedItem);
    }

    public MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.ColumnType Type
    {
      get => type;
      set
      {
        // The follow-up steps run only when SetPropertyAndValidateAllProperties returns true;
        // otherwise XDimension, its notification and the layout stay as they are.
        if (this.SetPropertyAndValidateAllProperties(ref type, value, ViewModel.SelectedItem))
        {
          if (Type == MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.ColumnType.Round)
          {
            // A round column keeps 1 in XDimension; for example, switching from Rectangular 3 x 2
            // to Round leaves X at 1 and Y at 2.
            XDimension = 1;
          }
          // Raised on every type change, so the view rereads XDimension even when the new type is
          // not Round.
          RaisePropertyChanged(() => XDimension);
          ChangeLayoutOnColumnTypeChanged();
        }
      }
    }

    public double XDimension
    {
      get => xDimension;

      set => this.SetPropertyAndValidateAllProperties(ref xDimension, value, ViewModel.SelectedItem);
    }

    public double YDimension
    {
      get => yDimension;

      set => this.SetPropertyAndValidateAllProperties(ref yDimension, value, ViewModel.SelectedItem);
    }

    public Visibility WidthControlVisibility
    {
      get => widthControlVisibility;
      set
      {
        if (widthControlVisibility != value)
        {
          widthControlVisibility = value;
          RaisePropertyChanged(() => WidthControlVisibility);
        }
      }
    }

    public bool AreControlsEnabled
    {
      get => areControlsEnabled;
      set
      {
        if (areControlsEnabled != value)
        {
          areControlsEnabled = value;
          RaisePropertyChanged(() => AreControlsEnabled);
        }
      }
    }

    public DisplayImageSource DisplayedImagePath
    {
      get => displayedImagePath;
      set
      {
        if (displayedImagePath != value)
        {
          displayedImagePath = value;
          RaisePropertyChanged(() => DisplayedImagePath);
        }
      }
    }

    public DelegateCommand ChangeLayoutOnColumnTypeChangeCommand { get; set; }

    public override void UpdateForm()
    {
      // Errors are cleared before the null check, so with no selection the form keeps its values
      // but shows no errors.
      ClearValidationErrors();

      if (ViewModel.SelectedItem == null)
      {
        return;
      }

      // Validation is off while the fields are copied one by one, so intermediate combinations
      // such as a new label with the old dimensions raise no errors.
      Validator.Enabled = false;

      Label = ViewModel.SelectedItem.Label;

      // For a rectangular item both dimensions are copied. For any other type only YDimension is
      // copied, and XDimension keeps its current value unless the Type setter resets it to 1.
      if (ViewModel.SelectedItem.Type == MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.ColumnType.Rectangular)
      {
        XDimension = ViewModel.SelectedItem.XDimension;
        YDimension = ViewModel.SelectedItem.YDimension;
      }
      else
      {
        YDimension = ViewModel.SelectedItem.YDimension;
      }

      // Type is assigned after the dimensions, so its Round reset of XDimension and the layout
      // refresh act on the copied values.
      Type = ViewModel.SelectedItem.Type;
      // Cleared again to drop any errors the assignments above left before validation is switched
      // back on.
      ClearValidationErrors();
      Validator.Enabled = true;
    }

    public override void ChangeControlsVisibility(bool shouldHideControls)
    {
      // Controls are enabled exactly when shouldHideControls is false; no visibility property
      // changes here.
      AreControlsEnabled = shouldHideControls == false;
    }

    private void ChangeLayoutOnColumnTypeChanged()
    {
      // The layout follows the form's Type field, not the stored item's type.
      if (Type == MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.ColumnType.Rectangular)
      {
        WidthControlVisibility = Visibility.Visible;
        DisplayedImagePath = MatsImages.ColumnRectangle_100X100;
      }
      else
      {
        // Hidden, unlike Collapsed, keeps the width control's space in the layout, so the form
        // does not shift when the type changes.
        WidthControlVisibility = Visibility.Hidden;
        DisplayedImagePath = MatsImages.ColumnRound_100X100;
      }
    }

    /// <summary>
    /// Adapter matching the command's object parameter; the parameter is ignored.
    /// </summary>
    private void ChangeLayoutOnColumnTypeChanged(object parameter)
    {
      ChangeLayoutOnColumnTypeChanged();
    }
  }
}
