/*
 * Holds the editable surface load value Wz for the current slab selection and one chosen load
 * case, and writes that value back to the slabs' surface load assignments. SetSelection copies the
 * selected slabs' values into Wz while disableEdition blocks write-back. After that, setting Wz
 * applies the value to the current selection inside an undo action, as long as selection mode is
 * on and there are no validation errors. ApplyLoadTo applies the value to any given slabs,
 * replacing or adding to their loads. Slabs are changed only while the active editor shows area
 * loads.
 */
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using UndoAction = MeldaZa.CoreAssets.GUI.Framework.UndoRedo.UndoAction;

namespace MeldaZa.Products.Mats.Editor.Loads
{
  internal class AreaLoadEditorContext : NotifyPropertyChangedObjectWithValidation, 
    INotifyPropertyChanged, IAreaLoadEditorContext
  {
    /// <summary>
    /// Checked after rounding in ApplyLoadToImpl. A value above 1e9, below -1e9 or NaN raises
    /// AssignedInvalidLoad and is not stored.
    /// </summary>
    private const double MaxValidLoadValue = 1e9;

    private readonly IUndoManager undoManager;
    private readonly IProjectContext project;
    private readonly IModelValidators validators;
    private readonly IViewportsManager viewports;

    /// <summary>
    /// Filled only by SetSelection and exposed to callers as read-only.
    /// </summary>
    private readonly List<ShapeModel> currentSelection = new List<ShapeModel>();
    private LoadCaseDefinitionModel selectedLoadCase;
    private int numberOfSelectedSlabs = 0;
    private bool isSelectionModeEnabled = false;
    private bool areAnyLoadsSelected = false;
    /// <summary>
    /// True while SetSelection loads values into Wz, so those setter calls only update the display
    /// and do not write to the slabs.
    /// </summary>
    private bool disableEdition = false;
    private bool disableKeyboardEvents;
    private bool replaceExistingLoad = true;   
    private double? wz = 0.0;
    /// <summary>
    /// Case code seen by the last full SetSelection. Together with an equal slab list, it lets
    /// repeat calls return early.
    /// </summary>
    private string lastLoadCase;
    private string selectedSlabLabel = "-";

    public AreaLoadEditorContext(IUndoManager undoManager, IProjectContext project,
      IModelValidators validators, IViewportsManager viewports)
    {
      this.undoManager = undoManager;
      this.project = project;
      this.validators = validators;
      this.viewports = viewports;
    }

    public event EventHandler EditionCompleted;
    public event EventHandler AssignedInvalidLoad;
    public event EventHandler<SelectedLoadCaseChangedEventArgs> SelectedLoadCaseChanged;

    public IReadOnlyList<ShapeModel> CurrentSelection
    {
      get { return currentSelection; }
    }
    public List<ShapeModel> PreviousSelectedSlabs { get; } = new List<ShapeModel>();

    public string SelectedSlabLabel
    {
      get => selectedSlabLabel;
      set
      {
        if (selectedSlabLabel != value)
        {
          selectedSlabLabel = value;
          RaisePropertyChanged(nameof(SelectedSlabLabel));
        }
      }
    }

    public int NumberOfSelectedSlabs
    {
      get => numberOfSelectedSlabs;
      set
      {
        if (numberOfSelectedSlabs != value)
        {
          numberOfSelectedSlabs = value;
          RaisePropertyChanged(nameof(NumberOfSelectedSlabs));
        }
      }
    }


    public double? Wz
    {
      get => wz;
      set
      {
        if (wz != value)
        {
          // A rejected value leaves wz unchanged and records an error under "Wz". A null value is
          // accepted without validation.
          if (value != null && !ValidateProperty(value.Value))
          {
            return;
          }

          wz = value;
          // The slabs are edited before listeners hear of the change.
          TryEditSelectedSlabs();
          RaisePropertyChanged(nameof(Wz));
        }
      }
    }


    public LoadCaseDefinitionModel SelectedLoadCase
    {
      get { return selectedLoadCase; }
      set
      {
        if (selectedLoadCase != value)
        {
          // This path always raises SelectedLoadCaseChanged with silently false. Callers that need
          // silently true call UpdateSelectedLoadCase directly.
          UpdateSelectedLoadCase(value, false);
        }
      }
    }


    public bool ReplaceExistingLoad
    {
      get { return replaceExistingLoad; }
      set
      {
        if (replaceExistingLoad != value)
        {
          replaceExistingLoad = value;
          RaisePropertyChanged(nameof(ReplaceExistingLoad));
        }
      }
    }

    public bool AreAnyLoadsSelected
    {
      get { return areAnyLoadsSelected; }
      set { SetProperty(ref areAnyLoadsSelected, value); }
    }

    public bool DisableKeyboardEvents
    {
      get => disableKeyboardEvents;
      set
      {
        SetProperty(ref disableKeyboardEvents, value);
      }
    }

    public void UpdateSelectedLoadCase(LoadCaseDefinitionModel loadCase, bool silently)
    {
      selectedLoadCase = loadCase;
      OnSelectedLoadCaseChanged(new SelectedLoadCaseChangedEventArgs(loadCase, silently));
      RaisePropertyChanged(nameof(SelectedLoadCase));
    }

    public bool IsNonZero()
    {
      // A null Wz counts as non-zero, because the lifted comparison null != 0.0 is true.
      return Wz != 0.0;
    }

    public void SetSelection(IList<ShapeModel> slabs, bool force = false)
    {
      // Returns early only when the slab list is equal and the load case code matches the last
      // call. A null lastLoadCase, as on the first call or with no case selected, always reloads.
      if (!force)
        if (currentSelection.HasEqualItems(slabs) && lastLoadCase != null)
          if (lastLoadCase == SelectedLoadCase?.Case)
            return;

      lastLoadCase = SelectedLoadCase?.Case;

      // Set before the Wz assignments below so they only refresh the display. It is reset in
      // finally even if reading the assignments throws.
      disableEdition = true;
      currentSelection.Clear();
      try
      {
        if (slabs != null)
        {
          currentSelection.AddRange(slabs);
        }

        NumberOfSelectedSlabs = currentSelection.Count;

        if (slabs != null && slabs.Any())
        {
          AreAnyLoadsSelected = true;
          // Uses an ordinal comparison. For example, labels "S1","S1" show "S1", while "S1","S2"
          // show "- var -".
          SelectedSlabLabel = slabs.All(item => string.Equals(item.Assignments.SlabLabel, slabs[0].Assignments.SlabLabel, StringComparison.Ordinal)) ? slabs[0].Assignments.SlabLabel : "- var -";
          if (slabs.Count == 1)
          {
            var item = slabs[0];
            var loadCase = item.Assignments.GetSurfaceLoad(SelectedLoadCase?.Case);

            // A slab with no load for the case shows 0.
            Wz = loadCase?.Wz ?? 0.0;

            return;
          }

          // As in the one-slab branch, a missing load case is passed on as null.
          var items = slabs.Select(item => item.Assignments.GetSurfaceLoad(SelectedLoadCase?.Case)).ToList();
          
          // A missing load counts as 0.0 in the values passed to GetSelectedValue.
          Wz = PointLoadEditorContext.GetSelectedValue(items.Select(item => item?.Wz ?? 0.0).ToList());
        }
        else
        {
          AreAnyLoadsSelected = false;
          SelectedSlabLabel = "-";
          // disableEdition is still true here, so the reset to zero does not touch any slabs.
          ResetLoadValues();
        }
      }
      finally
      {
        disableEdition = false;
      }
    }


    public void SetSelectionMode(bool enable)
    {
      isSelectionModeEnabled = enable;
      ResetLoadValues();
    }

    bool IAreaLoadEditorContext.IsValid => IsValid;
    public bool ApplyLoadTo(IList<ShapeModel> slabs)
    {
      return ApplyLoadToImpl(slabs, ReplaceExistingLoad);
    }

    public void RefreshLoadValues()
    {
      // Queued on the application thread, so the notification and the error clearing run after
      // this method returns.
      LayoutHelper.BeginInvokeOnApplicationThread(() =>
      {
        RaisePropertyChanged(nameof(Wz));
        ClearErrors();
      });
    }

    public void ResetLoadValues(bool silently = false)
    {
      // The silent path writes the field directly and skips validation and slab editing. The other
      // path goes through the Wz setter, which can apply 0 to the selection.
      if (silently)
      {
        wz = 0.0;
      }
      else
      {
        Wz = 0;
      }
      RaisePropertyChanged(nameof(Wz));
      ClearErrors();
    }

    protected virtual void OnEditionCompleted()
    {
      EditionCompleted?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnSelectedLoadCaseChanged(SelectedLoadCaseChangedEventArgs e)
    {
      SelectedLoadCaseChanged?.Invoke(this, e);
    }

    void IAreaLoadEditorContext.HandleBindingValidationError(ValidationErrorEventArgs e)
    {
      HandleBindingValidationError(e);
    }

    private void TryEditSelectedSlabs()
    {
      if (disableEdition) return;
      // Edits only in selection mode, with slabs selected and no pending errors. It always
      // replaces the existing values rather than adding to them.
      if (isSelectionModeEnabled && currentSelection.Any() && !HasErrors)
      {
        // The lambda returns whether anything changed, and EditionCompleted fires inside the undo
        // action.
        UndoAction.Run(undoManager, () =>
        {
          var edited = ApplyLoadToImpl(currentSelection, true);
          OnEditionCompleted();
          return edited;
        });
      }
    }

    private bool ApplyLoadToImpl(IList<ShapeModel> slabs, bool replaceExisting)
    {
      if (slabs != null && slabs.Any() && SelectedLoadCase != null)
      {
        var renderOptions = viewports.ActiveEditor;
        // If there is no active editor, or area loads are hidden, nothing is applied and the
        // method returns false.
        if (renderOptions?.EditorContext.RenderOptions.ShowAreaLoads == true)
        {
          var modified = false;

          // Only solid shapes take surface loads; all other shapes are skipped.
          foreach (var shape in slabs.Where(item => item.Assignments.Type == ShapeType.Solid))
          {
            var load = shape.Assignments.GetSurfaceLoad(SelectedLoadCase.Case);

            if (load is null)
            {
              load = new SurfaceLoadAssignmentModel()
              {
                LoadCase = SelectedLoadCase
              };
              shape.Assignments.AddSurfaceLoad(load);
              modified = true;
            }

            // For example, with an existing 2.5 and Wz 1.0, replacing gives 1.0 and adding gives
            // 3.5. When replacing, a null Wz keeps 2.5; when adding, null counts as 0.
            var value = replaceExisting ?  Wz ?? load.Wz : load.Wz + (Wz ?? 0);

            value = project.Model.Units.LoadsSurfaceWz.UnitValueFormatter.Round(value);
            // The negated >= also catches NaN. Returning here leaves slabs handled earlier in the
            // loop already changed.
            if (value > MaxValidLoadValue || !(value >= -MaxValidLoadValue))
            {
              AssignedInvalidLoad?.Invoke(this, EventArgs.Empty);
              return false;
            }

            modified = modified || load.Wz != value;

            load.Wz = value;
            // A result of zero removes the load for this case. For example, adding -2.5 to an
            // existing 2.5 removes the load.
            if (load.Wz == 0)
              modified = shape.Assignments.RemoveSurfaceLoad(SelectedLoadCase.Case) || modified;
          }

          return modified;
        }
      }

      return false;
    }


    /// <summary>
    /// CallerMemberName gives "Wz" when called from that setter, so each error is keyed by its
    /// property.
    /// </summary>
    private bool ValidateProperty(double value, [CallerMemberName] string propertyName = null)
    {
      if (validators.LoadCaseValidator.ValidateAreaForce(value, out string validationMessage))
      {
        RemoveError(propertyName);
        return true;
      }
      AddError(propertyName, validationMessage);
      return false;
    }
  }
}
