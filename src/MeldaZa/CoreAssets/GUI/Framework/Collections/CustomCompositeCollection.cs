/*
 * Keeps one observable collection mirroring two sub collections, filled with the first sub
 * collection's items and then the second's. The constructor fills this view and then subscribes to
 * both sub collections' CollectionChanged events. Each later change goes through one handler,
 * which forwards added or removed items and rebuilds the view for any other kind of change.
 */
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    public sealed class CustomCompositeCollection<T> : CustomObservableCollection<T>
    {
        private readonly IObservableCollection<T> subCollection1;
        private readonly IObservableCollection<T> subCollection2;

        public CustomCompositeCollection(IObservableCollection<T> firstCollection, IObservableCollection<T> secondCollection)
        {
            this.subCollection1 = firstCollection;
            this.subCollection2 = secondCollection;

            this.MyAddSubCollections();
            this.MySubscribeToSubCollectionChanges();
        }

        private void OnSubCollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            switch (eventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        // NewItems holds the added items as untyped objects, and Cast<T> converts
                        // them for AddRange.
                        this.AddRange(eventArgs.NewItems.Cast<T>());

                        break;
                    }

                case NotifyCollectionChangedAction.Remove:
                    {
                        // Removed items come from OldItems and go to the two-argument Remove
                        // overload, with null as its second argument.
                        this.Remove(eventArgs.OldItems.Cast<T>(), null);

                        break;
                    }

                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    {
                        // A reset, replace or move in either sub collection rebuilds the whole view
                        // from both sub collections.
                        this.Clear();
                        this.MyAddSubCollections();

                        break;
                    }
            }
        }

        private void MyAddSubCollections()
        {
            // Both AddRange calls run inside one update scope on this collection. The scope is
            // disposed after the second call, even if either call throws.
            using (new ObservableCollectionUpdateScope(this))
            {
                this.AddRange(this.subCollection1);
                this.AddRange(this.subCollection2);
            }
        }

        private void MySubscribeToSubCollectionChanges()
        {
            // One handler serves both sub collections and ignores sender, so a change in either
            // one is handled in the same way.
            this.subCollection1.CollectionChanged += this.OnSubCollectionChanged;
            this.subCollection2.CollectionChanged += this.OnSubCollectionChanged;
        }
    }
}
