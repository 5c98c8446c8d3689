using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model
{
    /// <summary>
    /// Provides a base implementation of an undoable object which uses one of the undo/redo managers
    /// from the <see cref="UndoManagerProvider.Provide(System.Type)"/> manager provider.
    /// When a change of a property takes place in the derived type,
    /// a <see cref="PropertyChangedAction"/> instance is created and Pushed
    /// to the stack of the undo manager to which this <see cref="UndoableBaseEx"/> refers.
    /// </summary>
    public class UndoableBaseEx : NotifyPropertyChangedObjectBase, IUndoable
    {
        #region Base

        /// <summary>
        /// Determines whether the undo/redo actions history
        /// is enabled when the properties are changed.
        /// </summary>
        public bool UndoEnabled { get; set; }

        /// <summary>
        /// Gets the undo/redo manager of the object that is actually derived from
        /// a type that inherits the <see cref="UndoableBaseEx"/>
        /// and is provided by the associated <see cref="UndoManagerAttribute.Provider"/>instance.
        /// </summary>
        [JsonIgnore]
        public IUndoManager UndoManager
        {
            get
            {
                // Resolved on every access from the runtime type, never cached; each access may
                // return the manager the provider gives at that time.
                return UndoManagerProvider.Provide(GetType());
            }
        }

        #region Protected Methods

        /// <summary>
        /// Indicates that one of the properties is about to
        /// change from an old value to a new value without
        /// a check of the equality.
        /// </summary>
        /// <param name="oldValue">The old property value.</param>
        /// <param name="newValue">The new property value.</param>
        /// <param name="propertyName">The name of the undoable property.</param>
        protected virtual void RaiseUndoablePropertyChanging(object oldValue, object newValue, [CallerMemberName]string propertyName = null)
        {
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
        protected virtual void RaiseUndoablePropertyChanged(object oldValue, object newValue, [CallerMemberName]string propertyName = null)
        {
            // Unlike the memento override, this base does not check UndoManager for null, so
            // enabling undo without a resolvable manager throws.
            if (UndoEnabled)
            {
                // The action is pushed after the field has changed, carrying both the old and the
                // new value so it can go either way.
                UndoManager.PushAction(new PropertyChangedAction(this, propertyName, oldValue, newValue));
            }

            // Notifies only after the undo action is recorded.
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Obseres the collection changed event.
        /// </summary>
        /// <typeparam name="T">The type of items in the collection.</typeparam>
        /// <param name="collection">The current collection.</param>
        protected virtual void ObserveCollection<T>(Collections.CustomObservableCollection<T> collection)
            where T : class
        {
            ValidationHelper.IsNotNull(collection, nameof(collection), Component.GUIFramework, "{BF0E2B29-5318-40CE-96C8-77AA9D2B08E1}");

            // Unsubscribing before subscribing keeps repeated calls from adding duplicate
            // handlers.
            collection.CollectionChanged -= Collection_CollectionChanged<T>;
            collection.CollectionChanged += Collection_CollectionChanged<T>;
        }

        /// <summary>
        /// Clears the collection changed event handlers.
        /// </summary>
        /// <typeparam name="T">The type of items in the collection.</typeparam>
        /// <param name="collection">The current collection.</param>
        protected virtual void ClearHandlers<T>(Collections.CustomObservableCollection<T> collection)
            where T : class
        {
            ValidationHelper.IsNotNull(collection, nameof(collection), Component.GUIFramework, "{5CC26C52-B618-4E62-A487-6085E4560901}");

            // Detaches the handler so later collection changes are no longer recorded.
            collection.CollectionChanged -= Collection_CollectionChanged<T>;
        }

        private void Collection_CollectionChanged<T>(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            where T : class
        {
            if (UndoEnabled)
            {
                // The sender is passed through an "as" cast, so a sender that is not a
                // Collection<T> reaches the action as null.
                var action = new Actions.CollectionChangedAction<T>(this, sender as System.Collections.ObjectModel.Collection<T>, e);
                UndoManager.PushAction(action);
            }
        }

        #endregion 

        #endregion
    }
}
