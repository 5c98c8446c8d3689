using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.GUI.Framework.Collections;

namespace MeldaZa.Products.Mats.Editor.Select
{
    /// <summary>
    /// The selected and hovered objects of one kind. Hovered objects are the candidates under the
    /// cursor or selection box; UpdateSelectedObjects turns them into the selection.
    /// </summary>
    public class ObjectsSelectionManager<T> : IObjectsSelectionManager, IDisposable
    {
        public event EventHandler SelectionAdded;

        public event EventHandler ObjectsSelectionCleared;

        public SelectedList<T> SelectedObjects { get; } = new SelectedList<T>();

        public List<T> Hovered { get; } = new List<T>();

        public List<T> LastSelectedObjects { get; } = new List<T>();

        public bool Any => SelectedObjects.Count > 0;

        public bool Empty => !Any;

        public int NoOfSelectedObjects => SelectedObjects.Count;

        public T GetLastSelectedObject() => LastSelectedObjects.LastOrDefault();

        public void AddSelected(IEnumerable<T> items)
        {
            var added = false;
            foreach (var item in items.ToList())
            {
                if (item != null && !SelectedObjects.Contains(item))
                {
                    SelectedObjects.Add(item);
                    added = true;
                }
            }

            if (added)
            {
                OnChanged();
                SelectionAdded?.Invoke(this, EventArgs.Empty);
            }
        }

        public void AddSelected(T item) => AddSelected(new[] { item });

        public void RemoveSelected(T item) => RemoveSelected(new[] { item });

        public void AddHovered(IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                if (item != null && !Hovered.Contains(item))
                {
                    Hovered.Add(item);
                }
            }
        }

        /// <summary>
        /// Replaces the selection with the given objects.
        /// </summary>
        public void SetSelection(IEnumerable<T> items)
        {
            SelectedObjects.Clear();
            AddSelected(items);
            OnChanged();
        }

        public void RemoveSelected(IEnumerable<T> items)
        {
            var removed = false;
            foreach (var item in items.ToList())
            {
                removed |= SelectedObjects.Remove(item);
            }

            if (removed)
            {
                OnChanged();
            }
        }

        /// <summary>
        /// Takes (old, new) pairs: a selected old object is replaced by its new one, e.g. a pile
        /// moved onto another node.
        /// </summary>
        public void UpdateSelections(IList<T> pairs)
        {
            for (var i = 0; i + 1 < pairs.Count; i += 2)
            {
                var index = SelectedObjects.IndexOf(pairs[i]);
                if (index < 0)
                {
                    continue;
                }

                if (SelectedObjects.Contains(pairs[i + 1]))
                {
                    SelectedObjects.RemoveAt(index);
                }
                else
                {
                    SelectedObjects[index] = pairs[i + 1];
                }
            }

            OnChanged();
        }

        public void UpdateSelectedObjects(bool isControlKeyPressed, bool isMultiSelectEnabled)
        {
            // Without Ctrl the hovered objects (under the click or the box) replace the selection,
            // so a click on empty space clears it; Ctrl toggles the hovered objects in and out.
            if (!isControlKeyPressed)
            {
                SelectedObjects.Clear();
            }

            foreach (var item in Hovered)
            {
                if (!SelectedObjects.Contains(item))
                {
                    SelectedObjects.Add(item);
                }
                else if (isControlKeyPressed)
                {
                    SelectedObjects.Remove(item);
                }
            }

            OnChanged();
            if (Hovered.Count > 0)
            {
                SelectionAdded?.Invoke(this, EventArgs.Empty);
            }
        }

        public void ClearSelectedObjects()
        {
            if (SelectedObjects.Count == 0)
            {
                return;
            }

            SelectedObjects.Clear();
            OnChanged();
        }

        public void ClearHovered() => Hovered.Clear();

        /// <summary>
        /// Clears the selection and the hover; true when something was selected.
        /// </summary>
        public bool ClearAll()
        {
            var hadSelection = Any;
            Hovered.Clear();
            SelectedObjects.Clear();
            OnChanged();
            if (hadSelection)
            {
                ObjectsSelectionCleared?.Invoke(this, EventArgs.Empty);
            }

            return hadSelection;
        }

        public string GetDesription() => $"{SelectedObjects.Count} selected, {Hovered.Count} hovered";

        public void Dispose()
        {
            SelectionAdded = null;
            ObjectsSelectionCleared = null;
        }

        protected virtual void OnChanged()
        {
        }
    }

    /// <summary>
    /// The selected objects in selection order; the manager keeps them free of duplicates.
    /// </summary>
    public sealed class SelectedList<T> : List<T>, IReadOnlyOrderedSet<T>
    {
    }
}
