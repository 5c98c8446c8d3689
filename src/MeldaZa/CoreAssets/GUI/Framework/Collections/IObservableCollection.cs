using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    /// <summary>
    /// A list that reports its changes and whose notifications can be held back.
    /// </summary>
    public interface IObservableCollection<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged, ISuspendNotifications
    {
        void AddRange(IEnumerable<T> items);
    }
}
