using System;

namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    /// <summary>
    /// Holds back the notifications of a collection until disposed; the changes are then reported at once.
    /// </summary>
    public sealed class ObservableCollectionUpdateScope : IDisposable
    {
        private readonly ISuspendNotifications collection;

        public ObservableCollectionUpdateScope(ISuspendNotifications collection)
        {
            this.collection = collection ?? throw new ArgumentNullException(nameof(collection));
            collection.SuspendNotifications();
        }

        public void Dispose() => collection.ResumeNotifications();
    }
}
