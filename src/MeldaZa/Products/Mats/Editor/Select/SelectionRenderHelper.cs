/*
 * Brings the editor back in line after a selection change. It checks model definitions, drops
 * temporary assignments, revalidates the active editor's selection, redraws columns, piles and
 * nodes, and raises selection-changed notifications for nodes, slabs, columns and piles. Work that
 * touches the active editor is skipped when none is open. The model clean-up, the message bus
 * notifications and the slab material invalidation still run in that case.
 */
namespace MeldaZa.Products.Mats.Editor.Select
{
    using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.ViewModels.Core.API;

    internal static class SelectionRenderHelper
    {
        public static void HandleSelectionChange(IViewModelServices services, IContextsSelectStateInvalidator contextsSelectStateInvalidator)
        {
            var activeEditor = services.Viewports.ActiveEditor;

            MatsModelHelper.EnsureDefinitionsConsistency(services.ProjectContext, null);
            // Cleared on every call, whether or not an editor is active.
            services.ProjectContext.TemporaryAssignments.Clear();

            // The select state is invalidated before Verify, so verification starts from a fresh
            // state.
            activeEditor?.EditorContext.Selection.State.Invalidate();
            
            activeEditor?.EditorContext.Selection.Verify();

            // Like the lines around it, these calls are skipped when no editor is active.
            activeEditor?.Renderer.RedrawColumns();
            activeEditor?.Renderer.RedrawPiles();
            activeEditor?.Renderer.NodesRenderer.Render();
            activeEditor?.Renderer.Invalidate();

            services.MessageBus.NotifyEditorNodesSelectionChanged();
            
            services.MessageBus.NotifyEditorSlabsSelectionChanged();
            services.Renderer.SlabsRenderer.InvalidateSlabMaterial();

            services.MessageBus.NotifyEditorColumnsSelectionChanged();
            activeEditor?.Renderer.ColumnsRenderer.InvalidateSelection();

            services.MessageBus.NotifyEditorPilesSelectionChanged();
            activeEditor?.Renderer.PilesRenderer.InvalidateSelection();

            // The explicit null check is needed because the editor's context is passed as an
            // argument. A null invalidator is skipped through the conditional call.
            if (activeEditor != null)
            {
                contextsSelectStateInvalidator?.Invalidate(activeEditor.EditorContext, false);
            }

            activeEditor?.Renderer.DynamicDimensionsRenderer.Invalidate();

            activeEditor?.Renderer.Invalidate();
        }
    }
}
