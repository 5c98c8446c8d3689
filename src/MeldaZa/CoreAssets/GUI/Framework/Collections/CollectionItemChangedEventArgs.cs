/*
 * Event data that pairs the changed object with the name of its changed property, both kept
 * exactly as given to the constructor.
 */
using System;

namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    public sealed class CollectionItemChangedEventArgs : EventArgs
    {
        public CollectionItemChangedEventArgs(object item, string propertyName)
        {
            this.Item = item;
            this.PropertyName = propertyName;
        }

        public object Item { get; }

        public string PropertyName { get; }
    }
}
