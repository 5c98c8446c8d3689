/*
 * Defines the editor scope titled with the localized display string. It can activate only while
 * the active viewport is a model editor viewport, and it hands its panel state and lifecycle to
 * the injected panel view model. Activation and deactivation both run the base scope step first
 * and then the panel's.
 */
using System;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Editor.ModelDisplay
{
  /// <summary>
  ///   The model display editor scope.
  /// </summary>
  internal sealed class ModelDisplayEditorScope : EditorScope, IModelDisplayEditorScope
  {
    /// <summary>
    /// Kept for the activation check, which admits only an IModelEditorViewport, the type the
    /// panel's render-options lookup casts to.
    /// </summary>
    private readonly IViewportsManager viewports;
    /// <summary>
    ///   Initializes a new instance of the <see cref="ModelDisplayEditorScope" /> class.
    /// </summary>
    public ModelDisplayEditorScope(IModelDisplayEditorPanelViewModel modelDisplayEditorPanelViewModel, IViewportsManager viewports, IProjectContext project) : base(Strings.StringDisplay, project)
    {
      this.viewports = viewports ?? throw new ArgumentNullException(nameof(viewports));
      // IsPanelViewCreated and PanelView both delegate to this panel view model, so the scope
      // holds no view of its own.
      ModelDisplayEditorPanelViewModel = modelDisplayEditorPanelViewModel ?? throw new ArgumentNullException(nameof(modelDisplayEditorPanelViewModel));
    }
    #region Properties

    /// <inheritdoc />
    public IModelDisplayEditorPanelViewModel ModelDisplayEditorPanelViewModel { get; }

    /// <inheritdoc />
    public override bool IsPanelViewCreated => ModelDisplayEditorPanelViewModel.IsViewCreated;

    /// <inheritdoc />
    public override IView PanelView => ModelDisplayEditorPanelViewModel.View;

    #endregion

    /// <inheritdoc />
    public override bool CanActivate() => base.CanActivate() && viewports.ActiveViewport is IModelEditorViewport;

    /// <inheritdoc />
    public override void Activate()
    {
      base.Activate();
      // The panel is activated only after the base scope's own activation step.
      ModelDisplayEditorPanelViewModel.Activate();
    }

    /// <inheritdoc />
    public override void Deactivate()
    {
      base.Deactivate();
      ModelDisplayEditorPanelViewModel.Deactivate();
    }
  }
}
