using System;
using System.Collections.Specialized;
using System.Linq;

namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    /// <summary>
    /// The items of a source collection that pass a filter, kept in the source's order. It follows
    /// the source's changes, and filters an item again when one of the given properties of it changes.
    /// </summary>
    public class FilteredObservableCollection<T> : CustomObservableCollection<T>
    {
        private readonly Func<T, bool> filter;
        private readonly string[] refilterProperties;
        private CustomObservableCollection<T> source;

        public FilteredObservableCollection(CustomObservableCollection<T> source, Func<T, bool> filter, params string[] refilterProperties)
        {
            this.filter = filter ?? throw new ArgumentNullException(nameof(filter));
            this.refilterProperties = refilterProperties ?? new string[0];
            ChangeSource(source);
        }

        /// <summary>
        /// Follows another source collection.
        /// </summary>
        public void ChangeSource(CustomObservableCollection<T> newSource)
        {
            if (source != null)
            {
                source.CollectionChanged -= Source_CollectionChanged;
                source.ItemChanged -= Source_ItemChanged;
            }

            source = newSource ?? throw new ArgumentNullException(nameof(newSource));
            source.CollectionChanged += Source_CollectionChanged;
            source.ItemChanged += Source_ItemChanged;
            Refresh();
        }

        private void Refresh()
        {
            SuspendNotifications();
            try
            {
                Clear();
                AddRange(source.Where(filter));
            }
            finally
            {
                ResumeNotifications();
            }
        }

        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        private void Source_ItemChanged(object sender, CollectionItemChangedEventArgs e)
        {
            if (refilterProperties.Contains(e.PropertyName))
            {
                Refresh();
            }
        }
    }
}
