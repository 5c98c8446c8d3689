/*
 * Edits one column definition. The constructor copies its label, type and both dimensions into
 * fields, and the setters check each edit before keeping it. When a type or dimension edit
 * succeeds with no errors, the setter publishes a fresh model copy to ViewModel.TempColumn. The
 * checks also apply the project's cap on distinct column definitions, so a new combination is
 * refused once the project is full. UpdateForm loads the view model's selected item back into the
 * form, with publishing suspended by the changingSelectedItem flag.
 */
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Editor.Columns
{
  [ValidatorSource(typeof(IColumnValidator), true)]
  internal sealed class ColumnForm : DefinitionFormViewModelBase<ColumnPropertiesEditorViewModel>, IColumnDefinitionGridRow, IColumnGeometry
  {
    private string label;
    private ColumnType type;
    private double xDimension;
    private double yDimension;
    /// <summary>
    /// While true, which UpdateForm sets, the setters still store values but skip writing
    /// TempColumn, so loading a selection does not count as an edit.
    /// </summary>
    private bool changingSelectedItem;
    private readonly MatsLimits limits = new MatsLimits();

    internal ColumnForm(ColumnPropertiesEditorViewModel viewModel, IView view, ColumnDefinitionModel columnDefinition)
      : base(viewModel, view)
    {
      label = columnDefinition.Label;
      type = columnDefinition.Type;
      xDimension = columnDefinition.XDimension;
      yDimension = columnDefinition.YDimension;
    }

    /// <inheritdoc />
    public string Label
    {
      get => label;
      set => SetProperty(ref label, value);
    }

    /// <inheritdoc />
    public ColumnType Type
    {
      get => type;
      set
      {
        // The three geometry setters share this guard, while Label uses plain SetProperty and
        // never touches TempColumn.
        if (SetPropertyAndValidateAllProperties(ref type, value) && !CheckHasErrors() && !changingSelectedItem)
        {
          ViewModel.TempColumn = (ColumnDefinitionModel) ModelCopy();
        }
      }
    }

    /// <inheritdoc />
    public double XDimension
    {
      get => xDimension;
      set
      {
        if (SetPropertyAndValidateAllProperties(ref xDimension, value) && !CheckHasErrors() && !changingSelectedItem)
        {
          ViewModel.TempColumn = (ColumnDefinitionModel) ModelCopy();
        }
      }
    }

    /// <inheritdoc />
    public double YDimension
    {
      get => yDimension;
      set
      {
        if (SetPropertyAndValidateAllProperties(ref yDimension, value) && !CheckHasErrors() && !changingSelectedItem)
        {
          ViewModel.TempColumn = (ColumnDefinitionModel) ModelCopy();
        }
      }
    }

    /// <summary>
    /// Returns true only when the base implementation accepts the value, that property has no
    /// errors, and the resulting model either matches an existing definition or fits under the cap.
    /// For example, with a cap of 10 and 10 definitions in the project, a value that would make an
    /// eleventh distinct definition records an error and returns false.
    /// </summary>
    protected override bool SetPropertyAndValidateAllProperties<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
    {
      if (this.SetPropertyAndValidateAllPropertiesImpl(ref storage, value, propertyName))
      {
        if (GetErrors(propertyName).Any())
        {
          return false;
        }

        var model = (ColumnDefinitionModel) ModelCopy();
        if (!ViewModel.Project.Model.ColumnDefinitions.Any(item => item.IsEqual(model)) && ViewModel.Project.Model.ColumnDefinitions.Count >= limits.ColumnDefinitions)
        {
          Validator.AddError(propertyName, Strings.StringNoOfColumnDefinitionsShouldBeLessOrEqualToX.FormatText(limits.ColumnDefinitions));
        }
        else
        {
          Validator.ClearPropertyErrors(propertyName);
          return true;
        }
      }

      return false;
    }

    /// <inheritdoc />
    public override void UpdateForm()
    {
      ClearValidationErrors();
      if (ViewModel.SelectedItem == null)
      {
        return;
      }

      Validator.Enabled = false;
      changingSelectedItem = true;

      // Only a rectangular column copies XDimension; for any other type the form keeps its current
      // X value and loads just Y.
      if (ViewModel.SelectedItem.Type == ColumnType.Rectangular)
      {
        XDimension = ViewModel.SelectedItem.XDimension;
        YDimension = ViewModel.SelectedItem.YDimension;
      }
      else
      {
        YDimension = ViewModel.SelectedItem.YDimension;
      }
      // Both notifications are raised explicitly so the view rereads X as well, which the
      // non-rectangular branch does not assign.
      RaisePropertyChanged(nameof(XDimension));
      RaisePropertyChanged(nameof(YDimension));
      Type = ViewModel.SelectedItem.Type;
      // Errors recorded while loading are cleared again before the validator is re-enabled, so the
      // loaded values start with no recorded errors.
      ClearValidationErrors();
      Validator.Enabled = true;
      changingSelectedItem = false;
    }

    /// <inheritdoc />
    public override object ModelCopy()
    {
      // The setters and the limit check cast this result to ColumnDefinitionModel, so it has to
      // stay that type.
      return new ColumnDefinitionModel(label, type, xDimension, yDimension);
    }

    /// <inheritdoc />
    public void UpdateDimensions(ColumnDefinitionModel column)
    {
      // Goes through the setters, so each dimension is validated and can update TempColumn unless
      // a selection load is running.
      XDimension = column.XDimension;
      YDimension = column.YDimension;
    }

    public override void ChangeControlsVisibility(bool shouldHideControls)
    {
      // The editor forms keep their controls: they edit the selected objects, not a list.
    }
  }
}
