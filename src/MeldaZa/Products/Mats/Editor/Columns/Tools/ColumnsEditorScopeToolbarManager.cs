/*
 * Toolbar manager for a column-editing scope built around one add-column tool: activation selects
 * that tool, any activation leaving no tool selected falls back to it, and redraws pause during
 * model changes.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using System;

namespace MeldaZa.Products.Mats.Editor.Columns.Tools
{
  internal sealed class ColumnsEditorScopeToolbarManager : ScopeToolbarManager, IColumnsEditorScopeToolbarManager
  {
    private readonly IToolServices services;

    public ColumnsEditorScopeToolbarManager(
      IToolServices services,
      IAddColumnTool addColumnTool) 
      : base(services.Viewports, services.MessageBus)
    {
      if (addColumnTool == null)
        throw new ArgumentNullException(nameof(addColumnTool));
      this.services = services;
      this.AddColumnWrapper = new ToolWrapper(addColumnTool);
    }

    public ToolWrapper AddColumnWrapper { get; }

    public override void Activate()
    {
      base.Activate();
      // Selects the add-column tool after base activation, so the scope opens with it chosen.
      this.ExecuteActivateToolCommand(AddColumnWrapper);
    }

    public void RefreshAddToolRender()
    {
      // Skips the redraw while the project reports a model change in progress.
      if (this.services.ProjectContext.IsModelBeingChanged())
        return;
      this.EditorViewport?.Renderer.Invalidate();
    }

    protected override void ExecuteActivateToolCommand(object parameter)
    {
      base.ExecuteActivateToolCommand(parameter);
      // Falls back to the add-column tool when the base command left an active scope without a
      // tool.
      if (IsActive && ActiveTool == null)
        ExecuteActivateToolCommand(AddColumnWrapper);
    }

    protected override void RefreshToolStates()
    {
      // The add-column tool stays visible whatever the state.
      AddColumnWrapper.IsVisible = true;
    }
  }
}
