using System;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model
{
    /// <summary>
    /// An undoable object bound to the undo manager it is given: before a property or an observed
    /// collection changes, the state of the manager's owner is pushed as a <see cref="MementoAction"/>.
    /// </summary>
    public abstract class MementoUndoableBase : NotifyPropertyChangedObjectBase, IUndoable
    {
        protected MementoUndoableBase(IUndoManager undoManager)
        {
            UndoManager = undoManager;
            UndoEnabled = true;
        }

        public bool UndoEnabled { get; set; }

        public IUndoManager UndoManager { get; }

        protected void RaiseUndoablePropertyChanging(object oldValue, object newValue, [CallerMemberName] string propertyName = null)
        {
            PushMemento();
            RaisePropertyChanging(propertyName);
        }

        protected void RaiseUndoablePropertyChanged(object oldValue, object newValue, [CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }

        protected void ObserveCollection<T>(CustomObservableCollection<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            collection.CollectionChanging -= Collection_CollectionChanging;
            collection.CollectionChanging += Collection_CollectionChanging;
        }

        private void Collection_CollectionChanging(object sender, NotifyCollectionChangedEventArgs e) => PushMemento();

        private void PushMemento()
        {
            if (UndoManager != null && UndoManager.CanPushMementoActions && UndoEnabled)
            {
                UndoManager.PushAction(new MementoAction(UndoManager.Owner, UndoManager.Owner.SaveState()));
            }
        }
    }

    /// <summary>
    /// A model object recorded through the memento actions of its undo manager.
    /// </summary>
    public abstract class MementoUndoableObject : MementoUndoableBase
    {
        protected MementoUndoableObject(IUndoManager undoManager) : base(undoManager)
        {
        }
    }
}
