/*
 * Reverts and replays one collection change event by editing the collection in place. Undo applies
 * the opposite of the recorded Add, Remove, Replace or Move, and Redo applies it again from the
 * same event data. Both do nothing when built with a null collection, and any other action, such
 * as Reset, falls through the switch unchanged.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions
{
    /// <summary>
    /// Reverses a change of a collection on undo and applies it again on redo.
    /// </summary>
    public sealed class CollectionChangedAction<T> : EditingActionBase where T : class
    {
        private readonly Collection<T> collection;
        private readonly NotifyCollectionChangedEventArgs change;

        public CollectionChangedAction(object owner, Collection<T> collection, NotifyCollectionChangedEventArgs change)
        {
            Owner = owner;
            this.collection = collection;
            this.change = change;
        }

        public object Owner { get; }

        public override void Undo(UndoManagerFlags flags)
        {
            if (collection == null)
            {
                return;
            }

            switch (change.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Collection<T>.Remove drops the first item equal to each added one.
                    foreach (T item in change.NewItems) collection.Remove(item);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Removed items go back one after another from the old start, so x and y
                    // removed at index 2 are inserted at 2 and 3 in their old order.
                    for (int i = 0; i < change.OldItems.Count; i++) collection.Insert(change.OldStartingIndex + i, (T)change.OldItems[i]);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Only the first old item is written back, at the index the new item took.
                    collection[change.NewStartingIndex] = (T)change.OldItems[0];
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Moves the item from its new index back to the old one; Redo makes the same
                    // move the other way.
                    Move(change.NewStartingIndex, change.OldStartingIndex);
                    break;
            }
        }

        public override void Redo()
        {
            if (collection == null)
            {
                return;
            }

            switch (change.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    for (int i = 0; i < change.NewItems.Count; i++) collection.Insert(change.NewStartingIndex + i, (T)change.NewItems[i]);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (T item in change.OldItems) collection.Remove(item);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    collection[change.OldStartingIndex] = (T)change.NewItems[0];
                    break;
                case NotifyCollectionChangedAction.Move:
                    Move(change.OldStartingIndex, change.NewStartingIndex);
                    break;
            }
        }

        /// <summary>
        /// The item is removed before the insert, so to counts positions in the list without it:
        /// from 1 to 3 in a,b,c,d,e gives a,c,d,b,e.
        /// </summary>
        private void Move(int from, int to)
        {
            var item = collection[from];
            collection.RemoveAt(from);
            collection.Insert(to, item);
        }
    }
}
