using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Selection;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    /// <summary>
    /// Base of the tools that work on selected entities. The active selector picks the entities
    /// under a click or inside a dragged rectangle; with Ctrl or Shift held (extended mode) a click
    /// toggles the picked entities instead of replacing the selection.
    /// </summary>
    public abstract class SelectionToolBase : EditionToolBase
    {
        private readonly List<object> selectedObjects = new List<object>();
        private IEntitiesSelector selector;
        private Point3D? selectionStart;

        protected SelectionToolBase(IToolContext toolContext) : base(toolContext)
        {
        }

        public IReadOnlyList<object> SelectedObjects => selectedObjects;

        protected bool EnableSelectionRectangle { get; set; }

        protected bool EnableExtendedSelectionMode { get; set; }

        protected bool IsSelectionRectangleDrawn { get; private set; }

        protected bool IsInExtendedSelectionMode =>
            EnableExtendedSelectionMode && ToolContext.MouseAndKeyboardService != null &&
            new[] { Key.LeftCtrl, Key.RightCtrl, Key.LeftShift, Key.RightShift }.Any(ToolContext.MouseAndKeyboardService.IsKeyDown);

        public override void Cancel()
        {
            base.Cancel();
            selectionStart = null;
            IsSelectionRectangleDrawn = false;
        }

        public override void Deactivate()
        {
            ClearSelection();
            base.Deactivate();
        }

        /// <summary>
        /// Makes the selector of the given kind the one that picks entities.
        /// </summary>
        protected void ActivateSelector<T>() where T : IEntitiesSelector
        {
            if (selector != null)
            {
                selector.IsActive = false;
            }

            selector = ToolContext.DependencyResolver.Resolve<T>();
            selector.IsActive = true;
        }

        /// <summary>
        /// Shows the entity as selected; with <paramref name="addToSelection"/> it also joins the selection.
        /// </summary>
        protected void SelectObject(object item, bool addToSelection)
        {
            if (item == null)
            {
                return;
            }

            if (addToSelection && !selectedObjects.Any(selected => AreSame(selected, item)))
            {
                selectedObjects.Add(item);
            }

            if (selector != null && selector.IsSupported(item))
            {
                selector.SelectItem(item);
            }
        }

        /// <summary>
        /// Shows the entity as not selected; the selection itself is kept.
        /// </summary>
        protected void DeselectObject(object item)
        {
            if (item != null && selector != null && selector.IsSupported(item))
            {
                selector.Deselect(item);
            }
        }

        protected void AddToSelection(object item) => SelectObject(item, true);

        protected void RemoveFromSelection(object item)
        {
            foreach (var selected in selectedObjects.Where(selected => AreSame(selected, item)).ToList())
            {
                selectedObjects.Remove(selected);
                DeselectObject(selected);
            }
        }

        protected void ClearSelection()
        {
            foreach (var item in selectedObjects.ToList())
            {
                DeselectObject(item);
            }

            selectedObjects.Clear();
        }

        /// <summary>
        /// Selects what the active selector finds at the point: it replaces the selection, or
        /// toggles in extended mode.
        /// </summary>
        protected void HandleSelectionInputPoint(Point3D point3D) => Pick(selector?.PerformHitTest(false, null, point3D));

        protected override void OnEditorMouseLeftButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
            base.OnEditorMouseLeftButtonDown(mouseButtonEventArgs);
            selectionStart = EnableSelectionRectangle ? GetMousePosition(mouseButtonEventArgs) : null;
            IsSelectionRectangleDrawn = false;
        }

        protected override void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition)
        {
            base.OnEditorMousePositionChanged(previousPosition, currentPosition);
            if (selectionStart != null && !IsSelectionRectangleDrawn && HasUserMovedMouse(selectionStart, currentPosition))
            {
                IsSelectionRectangleDrawn = true;
            }
        }

        protected override void OnEditorMouseLeftButtonUp(MouseButtonEventArgs mouseButtonEventArgs)
        {
            base.OnEditorMouseLeftButtonUp(mouseButtonEventArgs);
            var end = GetMousePosition(mouseButtonEventArgs);
            if (IsSelectionRectangleDrawn && end != null && selector != null)
            {
                Pick(selector.PerformHitTest(true, selectionStart, end.Value));
            }

            selectionStart = null;
            IsSelectionRectangleDrawn = false;
        }

        private void Pick(IReadOnlyList<object> items)
        {
            if (items == null)
            {
                return;
            }

            var extended = IsInExtendedSelectionMode;
            if (!extended)
            {
                ClearSelection();
            }

            foreach (var item in items)
            {
                if (extended && selectedObjects.Any(selected => AreSame(selected, item)))
                {
                    RemoveFromSelection(item);
                }
                else
                {
                    AddToSelection(item);
                }
            }
        }

        /// <summary>
        /// Nodes are the same when they lie at the same place with the same type (hit tests create new node objects).
        /// </summary>
        private static bool AreSame(object first, object second) =>
            Equals(first, second) ||
            first is NodeModel firstNode && second is NodeModel secondNode && firstNode.Location == secondNode.Location && firstNode.NodeType == secondNode.NodeType;
    }
}
