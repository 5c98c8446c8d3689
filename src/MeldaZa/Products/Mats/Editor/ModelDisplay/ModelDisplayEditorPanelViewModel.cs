/*
 * Drives the display editor panel. It owns a DisplayOptionsController and holds the scope's
 * toolbar manager, and it forwards activation and deactivation to both. Activate forces display
 * options onto the active model editor viewport's render options and starts the toolbar and the
 * controller. If no tool ends up active, it then asks for the pointing tool over the message bus.
 */
using System;
using System.Diagnostics.Contracts;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.ModelDisplay.Tools;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;

namespace MeldaZa.Products.Mats.Editor.ModelDisplay
{
  /// <summary>
  ///   ViewModel for the model display editor panel.
  /// </summary>
  internal sealed class ModelDisplayEditorPanelViewModel : MatsViewModelBase<IModelDisplayEditorPanelView>, IModelDisplayEditorPanelViewModel
  {
    private readonly IMessageBus messageBus;

    /// <summary>
    ///   Initializes a new instance of the <see cref="ModelDisplayEditorPanelViewModel"/> class.
    /// </summary>
    public ModelDisplayEditorPanelViewModel(Lazy<IModelDisplayEditorPanelView> view, IViewModelServices services, IPointLoadEditorContext pointLoadContext, IModelDisplayEditorScopeToolbarManager toolbarManager, IMessageBus messageBus) : base(view, services)
    {
      Toolbar = toolbarManager ?? throw new ArgumentNullException(nameof(toolbarManager));
      this.messageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));
      Controller = new DisplayOptionsController(services, pointLoadContext, true);
    }
    /// <inheritdoc />
    public DisplayOptionsController Controller
    {
      get;
    }

    /// <inheritdoc />
    public IModelDisplayEditorScopeToolbarManager Toolbar { get; }

    /// <summary>
    /// The explicit cast requires the active viewport to be an IModelEditorViewport, which the
    /// scope's CanActivate checks; a null viewport or editor context yields null.
    /// </summary>
    private MatsRenderOptions ViewportRenderOptions => ((IModelEditorViewport)Services.Viewports.ActiveViewport)?.EditorContext?.RenderOptions;

    /// <inheritdoc />
    public void Activate()
    {
      ForcedDisplayOptionsHelper.ForceDisplayOptions(ViewportRenderOptions, Services.Renderer, ScopeType.NonDrawingScope, true);
      Toolbar.Activate();
      Controller.Initialize();

      // Runs after Toolbar.Activate has already tried to activate the pointing wrapper, so this
      // message bus request covers only the case where no tool became active.
      if (Toolbar.ActiveTool == null)
      {
        messageBus.RequestToggleTool(Toolbar.PointingWrapper.Tool);
      }
      SetActiveViewportToRegularView();
    }

    /// <inheritdoc />
    public void Deactivate()
    {
      Toolbar.Deactivate();
      Controller.Cleanup();
    }

    /// <inheritdoc />
    protected override void InvalidateCommands()
    {
      base.InvalidateCommands();
      // Re-evaluates the controller's next and previous load commands together with the base
      // commands.
      Controller.GoToNextLoadCommand.InvalidateCanExecute();
      Controller.GoToPreviousLoadCommand.InvalidateCanExecute();
    }
  }
}
