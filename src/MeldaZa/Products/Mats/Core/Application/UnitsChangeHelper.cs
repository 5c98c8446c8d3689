/*
 * Switches the open project to another unit system or other unit attributes. ChangeUnits first
 * commits pending edits, then converts a copy of the model through its storage form while the undo
 * manager and validators are disabled. If the result really differs, it posts a reload to the
 * application thread that clears the clipboard and selections and publishes the converted model;
 * otherwise it only copies precision settings. The whole change sits in one composite memento
 * action when the undo manager allows it. UpdateCameraPosition separately recomputes viewport
 * cameras after a structure dimension unit change.
 */
using System.Linq;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;

namespace MeldaZa.Products.Mats.Core.Application {
  internal sealed class UnitsChangeHelper : IUnitsChangeHelper {
    private readonly IApplicationFacade facade;
    private readonly IModelValidators modelValidators;
    private readonly IProjectContext projectContext;
    private readonly IStorageModelConverter storageModelConverter;
    private readonly IProjectDataEditionContext editionContext;
    private readonly IMessageBus messageBus;
    private readonly IUndoManager undoManager;
    private readonly IViewportsManager viewportsManager;
    private readonly IUndoManagerScopeService undoManagerScopeService;
    private readonly IMouseAndKeyboardService mouseAndKeyboardService;
    private readonly IModelClipboardService clipboardService;

    /// <summary>
    /// The first eight dependencies throw ArgumentNullException when null; the last three are
    /// stored as given.
    /// </summary>
    public UnitsChangeHelper(IApplicationFacade facade, IProjectContext projectContext, IModelValidators modelValidators, IStorageModelConverter storageModelConverter,
      IProjectDataEditionContext editionContext, IMessageBus messageBus, IUndoManager undoManager, IViewportsManager viewportsManager, IUndoManagerScopeService undoManagerScopeService,
      IMouseAndKeyboardService mouseAndKeyboardService, IModelClipboardService clipboardService) {
      this.facade = facade ?? throw new System.ArgumentNullException(nameof(facade));
      this.modelValidators = modelValidators ?? throw new System.ArgumentNullException(nameof(modelValidators));
      this.projectContext = projectContext ?? throw new System.ArgumentNullException(nameof(projectContext));
      this.storageModelConverter = storageModelConverter ?? throw new System.ArgumentNullException(nameof(storageModelConverter));
      this.editionContext = editionContext ?? throw new System.ArgumentNullException(nameof(editionContext));
      this.messageBus = messageBus ?? throw new System.ArgumentNullException(nameof(messageBus));
      this.undoManager = undoManager ?? throw new System.ArgumentNullException(nameof(undoManager));
      this.viewportsManager = viewportsManager ?? throw new System.ArgumentNullException(nameof(viewportsManager));
      this.undoManagerScopeService = undoManagerScopeService;
      this.mouseAndKeyboardService = mouseAndKeyboardService;
      this.clipboardService = clipboardService;
    }

    /// <summary>
    /// A null modelAttributes is filled in by ConvertModel through its ref parameter, so later
    /// steps always see a non-null instance.
    /// </summary>
    public void ChangeUnits(UnitSystem unitSystem, MatsModelAttributes modelAttributes = null) {
      // Pending edits are committed or cancelled first, so the model that gets converted holds no
      // half-finished input.
      mouseAndKeyboardService.CommitOrCancelEditionInApplication();
      MatsModelHelper.EnsureDefinitionsConsistency(projectContext, null);

      MatsModel convertedModel;
      using (undoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(true)) {
        try {
          // The trial conversion records no undo steps and runs with validation off; the finally
          // re-enables validators on either early return or an exception.
          using (undoManager.Disable()) {
            modelValidators.DisableAll();

            convertedModel = ConvertModel(unitSystem, ref modelAttributes);
            // Both returns leave the project model untouched: the conversion gave nothing, or the
            // units already match under the strict comparison.
            if (convertedModel == null) return;
            if (convertedModel.Units.Equals(projectContext.Model.Units, true)) return;
          }
        }
        finally {
          modelValidators.EnableAll();
        }

        // Read once, so Begin and Complete stay paired even if the property changes in between.
        bool pushMementoActions = undoManager.CanPushMementoActions;
        try {
          if (pushMementoActions) undoManager.BeginCompositeMementoAction();

          // A reload is needed only when the models differ and the units also differ under the
          // non-strict comparison; otherwise the existing model is kept and only precision is
          // updated.
          if (MatsModelHelper.AreEqual(storageModelConverter, convertedModel, projectContext.Model) == false
              && convertedModel.Units.Equals(projectContext.Model.Units, false) == false) {
            // Posted to the application thread, so the reload may run after this method has
            // returned. Clipboard and selections are cleared before the converted model is
            // announced as a loaded project.
            LayoutHelper.BeginInvokeOnApplicationThread(() => {
              clipboardService.Clear();

              foreach (IModelEditorViewport viewport in viewportsManager.Viewports.OfType<IModelEditorViewport>()) {
                viewport.EditorContext.Selection.ClearAll();
              }

              messageBus.NotifyProjectLoaded(convertedModel, false, true);
              messageBus.RequestAnalyticalModelRefresh();
            });
          }
          else {
            // modelAttributes is non-null here even when the caller passed null, because
            // ConvertModel created it.
            projectContext.Model.Units.CopyPrecisionFrom(modelAttributes);
          }

          // Reads projectContext.Model now; while a posted reload is still pending, that is the
          // model as it was before conversion.
          UpdateDynamicInput();
        }
        finally {
          // Closes the composite action even if an exception is thrown, as long as it was opened.
          if (pushMementoActions) undoManager.CompleteCompositeMementoAction();
        }
      }
    }

    /// <summary>
    /// Does nothing when the edition context already names the model's unit system; otherwise
    /// converts using default attributes.
    /// </summary>
    public void ChangeUnits() {
      if (editionContext.CurrentUnitsystem == projectContext.Model.ModelInfo.UnitSystem) return;
      ChangeUnits(editionContext.CurrentUnitsystem);
    }

    /// <summary>
    /// Returns true after each model editor viewport has recomputed its camera from oldUnit to the
    /// newly selected structure unit and been invalidated. For example, with the same unit system
    /// but a selected unit name that no longer equals oldStructureDimUnitSymbol, cameras are
    /// recalculated and true is returned.
    /// </summary>
    public bool UpdateCameraPosition(UnitSystem unitSystem, MatsModelAttributes modelAttributes, string oldStructureDimUnitSymbol, IUnit oldUnit) {
      if (StructuralDimUnitChanged(unitSystem, modelAttributes, oldStructureDimUnitSymbol)) {

        foreach (IViewport v in viewportsManager.Viewports) {
          if (v is IModelEditorViewport ev) {
            ev.Editor.RecalculateCameraPosition(modelAttributes.StructureDimensionAttributeSet.SelectedUnit, oldUnit);
            ev.Renderer.Invalidate();
          }
        }

        return true;
      }
      return false;
    }

    /// <summary>
    /// Without given attributes, it loads the localization defaults for the target system and
    /// overlays the project's stored units for that system. Any value other than SIMetric takes the
    /// US customary set.
    /// </summary>
    private MatsModel ConvertModel(UnitSystem unitSystem, ref MatsModelAttributes modelAttributes) {
      if (modelAttributes == null) {
        modelAttributes = new MatsModelAttributes();
        var defaultUnitSet = facade.LocalizationFacade.GetUnitSystemSettings(unitSystem);
        modelAttributes.LoadAttributes(defaultUnitSet);

        if (unitSystem == UnitSystem.SIMetric) {
          modelAttributes.LoadFrom(StorageConversionHelper.Convert(projectContext.Model.SIMetricUnits));
        }
        else {
          modelAttributes.LoadFrom(StorageConversionHelper.Convert(projectContext.Model.USCustomaryUnits));
        }
      }

      var units = StorageConversionHelper.Convert(modelAttributes);
      var converter = new MatsProjectUnitsConverter();
      // The model goes to storage form, through MatsProjectUnitsConverter, and back, so
      // projectContext.Model itself is not changed here.
      var currentModel = storageModelConverter.Convert(projectContext.Model);
      currentModel = converter.Convert(currentModel, unitSystem, units);
      return storageModelConverter.Convert(currentModel);
    }

    private void UpdateDynamicInput() {
      foreach (var viewport in viewportsManager.Viewports.OfType<IModelEditorViewport>()) {
        // The X and Y fields both show the geometry dimension's selected unit symbol.
        viewport.Editor.DynamicInput.Config.XValue.Unit = projectContext.Model.Units.GeometryDimension.SelectedUnit.UnitSymbol.Symbol;
        viewport.Editor.DynamicInput.Config.YValue.Unit = projectContext.Model.Units.GeometryDimension.SelectedUnit.UnitSymbol.Symbol;
      }
    }

    private bool StructuralDimUnitChanged(UnitSystem unitSystem, MatsModelAttributes modelAttributes, string oldStructureDimUnitSymbol) {
      // True when the unit system differs; otherwise true only when attributes are given and the
      // selected structure unit's name differs from oldStructureDimUnitSymbol.
      return unitSystem != projectContext.Model.ModelInfo.UnitSystem || (modelAttributes != null && !modelAttributes.StructureDimensionAttributeSet.SelectedUnit.UnitSymbol.Name.Equals(oldStructureDimUnitSymbol));
    }
  }
}
