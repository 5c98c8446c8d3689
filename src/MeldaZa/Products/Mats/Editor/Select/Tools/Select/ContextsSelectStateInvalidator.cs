/*
 * Keeps the point-load, area-load and restraint editor contexts in step with the editor's
 * selection and load-case colour filter. The two Synchronize methods follow the same steps: seed
 * an empty filter from the context's selected load case or the project's first one, select the
 * matching load case definition in the context, write the context's selection back into the
 * filter, and report whether the filter or the selection changed. Both read and write the same
 * NodesLoadCasePointLoadColorFilter, so point and area synchronisation share one filter value.
 * Invalidate pushes the selected nodes to the point-load and restraint contexts and the selected
 * slabs to the area-load context, clearing a context when its kind of object is not the only one
 * selected.
 */
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.Products.Mats.Editor.Select.Tools.Select
{
    internal sealed class ContextsSelectStateInvalidator : IContextsSelectStateInvalidator
    {
        /// <summary>
        /// These injected contexts are the defaults; the Synchronize methods accept another context
        /// in their place.
        /// </summary>
        private readonly IPointLoadEditorContext pointLoadEditorContext;
        private readonly IAreaLoadEditorContext areaLoadEditorContext;
        private readonly IRestraintsEditorContext restraintsEditorContext;
        private readonly IProjectContext project;

        public ContextsSelectStateInvalidator(IPointLoadEditorContext pointLoadEditorContext,
            IAreaLoadEditorContext areaLoadEditorContext,
            IRestraintsEditorContext restraintsEditorContext,
            IProjectContext project)
        {
            this.pointLoadEditorContext = pointLoadEditorContext;
            this.areaLoadEditorContext = areaLoadEditorContext;
            this.restraintsEditorContext = restraintsEditorContext;
            this.project = project;
        }

        public bool SynchronizeLoadCaseForPointLoads(IEditorContext editorContext, IPointLoadEditorContext pointContext = null)
        {
            // A missing editor context leaves everything untouched and reports no change.
            if (editorContext == null)
                return false;

            if (pointContext == null)
                pointContext = this.pointLoadEditorContext;

            var renderOptions = editorContext.RenderOptions;
            // Both old values are captured before any change so the result can compare against
            // them.
            var oldRenderFilter = renderOptions.NodesLoadCasePointLoadColorFilter;
            var oldSelectedLoadCase = pointContext.SelectedLoadCase?.Case;
            // A null, empty or whitespace filter is seeded first; it stays null when the context
            // has no selection and the project has no load case definitions.
            if (string.IsNullOrWhiteSpace(renderOptions.NodesLoadCasePointLoadColorFilter))
                renderOptions.NodesLoadCasePointLoadColorFilter = pointContext.SelectedLoadCase?.Case
                    ?? this.project.Model.LoadCaseDefinitions.FirstOrDefault()?.Case;

            // A filter naming no existing load case falls back to the first definition, and to
            // null when the project has none.
            var definitionToSelect = this.project.Model.LoadCaseDefinitions
                .FirstOrDefault(item => item.Case.Equals(renderOptions.NodesLoadCasePointLoadColorFilter))
                ?? this.project.Model.LoadCaseDefinitions.FirstOrDefault();

            pointContext.UpdateSelectedLoadCase(definitionToSelect, true);

            // The filter is read back from the context rather than taken from definitionToSelect,
            // so it matches whatever the context now holds.
            renderOptions.NodesLoadCasePointLoadColorFilter = pointContext.SelectedLoadCase?.Case;

            // Ordinal comparison; for example an empty filter with the context on "LC1" becomes
            // "LC1" and returns true, while filter and selection both already "LC1" return false.
            if (!string.Equals(oldRenderFilter, renderOptions.NodesLoadCasePointLoadColorFilter, StringComparison.Ordinal))
                return true;

            return !string.Equals(oldSelectedLoadCase, pointContext.SelectedLoadCase?.Case, StringComparison.Ordinal);
        }

        public bool SynchronizeLoadCaseForAreaLoads(IEditorContext editorContext, IAreaLoadEditorContext areaContext = null)
        {
            if (editorContext == null)
                return false;

            if (areaContext == null)
                areaContext = this.areaLoadEditorContext;

            var renderOptions = editorContext.RenderOptions;
            var oldRenderFilter = renderOptions.NodesLoadCasePointLoadColorFilter;
            var oldSelectedLoadCase = areaContext.SelectedLoadCase?.Case;
            if (string.IsNullOrWhiteSpace(renderOptions.NodesLoadCasePointLoadColorFilter))
                renderOptions.NodesLoadCasePointLoadColorFilter = areaContext.SelectedLoadCase?.Case
                    ?? this.project.Model.LoadCaseDefinitions.FirstOrDefault()?.Case;

            var definitionToSelect = this.project.Model.LoadCaseDefinitions
                .FirstOrDefault(item => item.Case.Equals(renderOptions.NodesLoadCasePointLoadColorFilter))
                ?? this.project.Model.LoadCaseDefinitions.FirstOrDefault();

            areaContext.UpdateSelectedLoadCase(definitionToSelect, true);

            // This writes the same point-load filter property used by
            // SynchronizeLoadCaseForPointLoads.
            renderOptions.NodesLoadCasePointLoadColorFilter = areaContext.SelectedLoadCase?.Case;

            if (!string.Equals(oldRenderFilter, renderOptions.NodesLoadCasePointLoadColorFilter, StringComparison.Ordinal))
                return true;

            return !string.Equals(oldSelectedLoadCase, areaContext.SelectedLoadCase?.Case, StringComparison.Ordinal);
        }

        public void Invalidate(IEditorContext editorContext, bool force = false)
        {
            // Unlike the Synchronize methods, a null editor context is an error here.
            if (editorContext == null)
                throw new ArgumentNullException(nameof(editorContext));

            var selection = editorContext.Selection;

            // The current selection is passed with the caller's force flag, while clearing always
            // passes true.
            if (selection.State.Nodes.OnlySelected)
                this.pointLoadEditorContext.SetSelection(selection.Nodes.SelectedObjects.ToList(), force);
            else
                this.pointLoadEditorContext.SetSelection(new List<NodeModel>(), true);

            if (selection.State.Nodes.OnlySelected)
                this.restraintsEditorContext.SetSelection(selection.Nodes.SelectedObjects.ToList(), force);
            else
                this.restraintsEditorContext.SetSelection(new List<NodeModel>(), true);

            // Slab selection drives the area-load context the same way nodes drive the point-load
            // and restraint contexts.
            if (selection.State.Slabs.OnlySelected)
                this.areaLoadEditorContext.SetSelection(selection.Slabs.SelectedObjects.ToList(), force);
            else
                this.areaLoadEditorContext.SetSelection(new List<ShapeModel>(), true);
        }
    }
}
