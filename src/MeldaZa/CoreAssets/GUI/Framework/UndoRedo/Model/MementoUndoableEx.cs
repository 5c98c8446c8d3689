using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;
using System.Runtime.CompilerServices;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model
{
    /// <summary>
    /// Provides a base implementation of an undoable object which uses one of the undo/redo managers
    /// from the <see cref="UndoManagerProvider.Provide(System.Type)"/> manager provider.
    /// Any change of a property in the derived type is queued in the undo manager of the
    /// type as a <see cref="MementoAction"/> instance.
    /// If the undo and/or redo action is fired the <see cref="MementoUndoableEx"/> can
    /// re-establish its own state from the memento.
    /// </summary>
    public class MementoUndoableEx : UndoableBaseEx
    {
        #region Protected Methods

        /// <summary>
        /// Indicates that one of the properties is about to
        /// change from an old value to a new value without
        /// a check of the equality.
        /// </summary>
        /// <param name="oldValue">The old property value.</param>
        /// <param name="newValue">The new property value.</param>
        /// <param name="propertyName">The name of the undoable property.</param>
        protected override void RaiseUndoablePropertyChanging(object oldValue, object newValue, [CallerMemberName]string propertyName = null)
        {
            // The memento is captured before the change; after it, the pre-change state would be
            // lost. All three conditions must hold, and a null manager skips recording.
            if (UndoManager != null && UndoManager.CanPushMementoActions && UndoEnabled)
            {
                IMemento memento = UndoManager.Owner.SaveState();

                var action = new MementoAction(UndoManager.Owner, memento);

                UndoManager.PushAction(action);
            }

            // The Changing notification is raised even when no memento is recorded.
            RaisePropertyChanging(propertyName);
        }

        /// <summary>
        /// Indicates that one of the properties was
        /// changed from an old value to a new value without
        /// a check of the equality.
        /// </summary>
        /// <param name="oldValue">The old property value.</param>
        /// <param name="newValue">The new property value.</param>
        /// <param name="propertyName">The name of the undoable property.</param>
        protected override void RaiseUndoablePropertyChanged(object oldValue, object newValue, [CallerMemberName]string propertyName = null)
        {
            // Overrides the base so no PropertyChangedAction is pushed; the memento pushed before
            // the change already covers undo.
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Observes the collection changed event.
        /// </summary>
        /// <typeparam name="T">The type of items in the collection.</typeparam>
        /// <param name="collection">The current collection.</param>
        protected override void ObserveCollection<T>(CustomObservableCollection<T> collection)
        {
            if (collection == null)
            {
                throw new System.ArgumentNullException(nameof(collection));
            }

            // Removing first keeps a collection observed twice from getting a second handler and
            // pushing duplicate mementos.
            collection.CollectionChanging -= Collection_CollectionChanging;
            collection.CollectionChanging += Collection_CollectionChanging;
        }

        /// <summary>
        /// Handles CollectionChanging rather than CollectionChanged so the snapshot is taken before
        /// the items change.
        /// </summary>
        private void Collection_CollectionChanging(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (UndoManager != null && UndoManager.CanPushMementoActions && UndoEnabled)
            {
                IMemento memento = UndoManager.Owner.SaveState();

                var action = new MementoAction(UndoManager.Owner, memento);

                UndoManager.PushAction(action);
            }
        }

        #endregion

    }
}
