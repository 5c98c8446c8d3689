// Stand-in for Telerik.Windows.Data: observable collections that view models run; they do their real work.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    /// <summary>Observable collection that can add many items with one reset notification and suspend its notifications.</summary>
    public class RadObservableCollection<T> : ObservableCollection<T>
    {
        private int suspendCount;
        private bool changedWhileSuspended;

        public RadObservableCollection() { }

        public RadObservableCollection(IEnumerable<T> collection) : base(collection) { }

        public bool NotificationsSuspended => suspendCount > 0;

        public virtual void AddRange(IEnumerable<T> items)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));
            SuspendNotifications();
            try { foreach (var item in items) Add(item); }
            finally { ResumeNotifications(); }
        }

        public void SuspendNotifications() => suspendCount++;

        public void ResumeNotifications()
        {
            if (suspendCount > 0 && --suspendCount == 0 && changedWhileSuspended)
            {
                changedWhileSuspended = false;
                base.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
                base.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (NotificationsSuspended) changedWhileSuspended = true;
            else base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!NotificationsSuspended) base.OnPropertyChanged(e);
        }
    }

    /// <summary>Arguments of <see cref="ObservableItemCollection{T}.ItemChanged"/>: the property that changed.</summary>
    public class ItemChangedEventArgs<T> : EventArgs
    {
        public ItemChangedEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    /// <summary>Collection that also reports property changes of its items through <see cref="ItemChanged"/>.</summary>
    public class ObservableItemCollection<T> : RadObservableCollection<T> where T : INotifyPropertyChanged
    {
        public event EventHandler<ItemChangedEventArgs<T>> ItemChanged;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item != null) item.PropertyChanged += OnItemPropertyChanged;
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            if (old != null) old.PropertyChanged -= OnItemPropertyChanged;
            base.SetItem(index, item);
            if (item != null) item.PropertyChanged += OnItemPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            var old = this[index];
            if (old != null) old.PropertyChanged -= OnItemPropertyChanged;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
                if (item != null) item.PropertyChanged -= OnItemPropertyChanged;
            base.ClearItems();
        }

        /// <summary>
        /// Unlike Telerik's ItemChangedEventArgs, which also carry the changed item, these carry
        /// only the property name, and the sender is the collection, so a handler cannot tell which
        /// item changed.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e) =>
            ItemChanged?.Invoke(this, new ItemChangedEventArgs<T>(e.PropertyName));
    }
}
