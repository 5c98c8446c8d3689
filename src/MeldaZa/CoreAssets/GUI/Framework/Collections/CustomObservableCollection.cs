/*
 * Every insert, remove, replace, move and clear passes through the overridden item methods. Each
 * raises CollectionChanging before the list changes and hooks or unhooks the item's
 * PropertyChanged, so ItemChanged relays item changes. Suspension is counted, so nested suspend
 * and resume pairs work, and notifications stay held back while any suspension is open. The bulk
 * helpers call the single-item methods, so they raise one changing event per item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    /// <summary>
    /// Observable collection that announces each change before it happens (<see cref="CollectionChanging"/>),
    /// reports property changes of its items (<see cref="ItemChanged"/>) and can hold back its
    /// notifications: changes made while suspended are reported as one reset on resume.
    /// </summary>
    public class CustomObservableCollection<T> : ObservableCollection<T>, IObservableCollection<T>
    {
        /// <summary>
        /// Number of open suspensions; notifications resume only when it drops back to zero.
        /// </summary>
        private int suspendCount;
        /// <summary>
        /// Set when a change notification is held back, so the final resume knows a reset is owed.
        /// </summary>
        private bool changedWhileSuspended;

        public CustomObservableCollection()
        {
        }

        /// <summary>
        /// The base constructor fills the list without going through InsertItem, so the given items
        /// are hooked here.
        /// </summary>
        public CustomObservableCollection(IEnumerable<T> items) : base(items)
        {
            foreach (var item in this)
            {
                Attach(item);
            }
        }

        /// <summary>
        /// With synchronization enabled the collection may be changed from other threads than the one bound to it.
        /// </summary>
        public CustomObservableCollection(bool synchronizationEnabled)
        {
            if (synchronizationEnabled)
            {
                BindingOperations.EnableCollectionSynchronization(this, new object());
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanging;

        public event EventHandler<CollectionItemChangedEventArgs> ItemChanged;

        public bool NotificationsSuspended => suspendCount > 0;

        public void SuspendNotifications() => suspendCount++;

        public void ResumeNotifications()
        {
            // Extra resumes are ignored. Only the resume that closes the last suspension reports,
            // and only if something changed: Count, the indexer, then a reset. For example,
            // suspend twice, add, and resume once sends nothing; the second resume sends the
            // reset.
            if (suspendCount > 0 && --suspendCount == 0 && changedWhileSuspended)
            {
                changedWhileSuspended = false;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            // The items are copied first, so a sequence that reads this collection is not
            // enumerated while it changes.
            foreach (var item in items.ToList())
            {
                Add(item);
            }
        }

        /// <summary>
        /// Removes the given items; the items matching <paramref name="predicate"/> too, when one is given.
        /// </summary>
        public void Remove(IEnumerable<T> items, Predicate<T> predicate)
        {
            // A null list removes by predicate only, and duplicate entries count once; walking
            // backwards keeps the unvisited indices valid across RemoveAt.
            var toRemove = new HashSet<T>(items ?? Enumerable.Empty<T>());
            for (int i = Count - 1; i >= 0; i--)
            {
                // && binds tighter than ||, so an item goes when it is listed or when it matches
                // the predicate.
                if (toRemove.Contains(this[i]) || predicate != null && predicate(this[i]))
                {
                    RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The index of the first item matching the predicate (-1 when none).
        /// </summary>
        public int FindIndex(Predicate<T> match)
        {
            for (int i = 0; i < Count; i++)
            {
                if (match(this[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Removes the items matching the predicate; <paramref name="removed"/> runs for each removed item.
        /// </summary>
        public void RemoveWhere(Predicate<T> match, Action<T> removed = null)
        {
            // The walk goes backwards so removals don't shift items still to be checked; the
            // callback runs after the item has left the collection.
            for (int i = Count - 1; i >= 0; i--)
            {
                var item = this[i];
                if (match(item))
                {
                    RemoveAt(i);
                    removed?.Invoke(item);
                }
            }
        }

        /// <summary>
        /// Moves an item of the collection to the given index.
        /// </summary>
        public void MoveItem(int index, T item)
        {
            // An item not in the collection gives index -1, which makes the move throw when the
            // item at that index is read.
            Move(IndexOf(item), index);
        }

        protected override void InsertItem(int index, T item)
        {
            // Handlers of the changing event still see the old contents; the item is hooked only
            // after it is inserted.
            RaiseCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
            base.InsertItem(index, item);
            Attach(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            RaiseCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            // Unhooking before removal stops relaying changes of an item the collection no longer
            // holds.
            Detach(item);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            RaiseCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old, index));
            Detach(old);
            base.SetItem(index, item);
            Attach(item);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            // The move arguments give the item, then the new index, then the old one.
            RaiseCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, this[oldIndex], newIndex, oldIndex));
            base.MoveItem(oldIndex, newIndex);
        }

        protected override void ClearItems()
        {
            // Clear announces one reset rather than each removal, and unhooks every item before
            // the list empties.
            RaiseCollectionChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            foreach (var item in this)
            {
                Detach(item);
            }

            base.ClearItems();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (NotificationsSuspended)
            {
                // Held-back notifications are not queued; only this flag records that one
                // happened.
                changedWhileSuspended = true;
            }
            else
            {
                base.OnCollectionChanged(e);
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Property notifications are dropped without setting the flag; ResumeNotifications
            // sends Count and Item[] itself when the collection changed.
            if (!NotificationsSuspended)
            {
                base.OnPropertyChanged(e);
            }
        }

        protected virtual void RaiseCollectionChanging(NotifyCollectionChangedEventArgs e) => CollectionChanging?.Invoke(this, e);

        private void Attach(T item)
        {
            // Items that don't implement INotifyPropertyChanged, null among them, are never
            // hooked.
            if (item is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += Item_PropertyChanged;
            }
        }

        private void Detach(T item)
        {
            if (item is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged -= Item_PropertyChanged;
            }
        }

        /// <summary>
        /// The sender passed on is the changed item itself, together with the property name.
        /// </summary>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e) =>
            ItemChanged?.Invoke(this, new CollectionItemChangedEventArgs(sender, e.PropertyName));
    }
}
