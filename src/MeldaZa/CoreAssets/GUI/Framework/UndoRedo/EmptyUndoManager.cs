/*
 * Implements the undo manager contract with no state: every operation is empty, every query
 * reports nothing to do, and subscribers are never stored, so no event fires.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo
{
    /// <summary>
    /// An undo manager that records nothing (for editors whose changes are never undone, such as the
    /// off-screen editors that render report images).
    /// </summary>
    public sealed class EmptyUndoManager : IUndoManager
    {
        /// <summary>
        /// One shared empty array serves as both stacks.
        /// </summary>
        private static readonly IReadOnlyCollection<IEditingAction> NoActions = new IEditingAction[0];

        /// <summary>
        /// Handlers are dropped on add, so subscribing keeps no reference to the subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }

        public event EventHandler<ActionsStackChangedEventArgs> UndoStackChanged
        {
            add { }
            remove { }
        }

        public event EventHandler CompositeActionCompleted
        {
            add { }
            remove { }
        }

        public IMementoOwner Owner { get; set; }

        /// <summary>
        /// Kept as set, with no effect on the other members; Disable sets it false, and the scope's
        /// Dispose sets the earlier value back.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Always false, so MementoUndoableBase never asks the owner to save its state under this
        /// manager.
        /// </summary>
        public bool CanPushMementoActions => false;

        public bool CanUndo => false;

        public bool CanRedo => false;

        public int TransactionDepth => 0;

        public IReadOnlyCollection<IEditingAction> UndoActions => NoActions;

        public IReadOnlyCollection<IEditingAction> RedoActions => NoActions;

        public void PushAction(IEditingAction action)
        {
        }

        public void BeginCompositeMementoAction()
        {
        }

        public void CompleteCompositeMementoAction()
        {
        }

        public void DiscardLastCompositeUndoAction()
        {
        }

        public void Undo(UndoManagerFlags flags = UndoManagerFlags.Default)
        {
        }

        public void Undo(bool enableRedo)
        {
        }

        public void Redo()
        {
        }

        public void Clear()
        {
        }

        public IDisposable Disable() => new DisabledUndoManagerScope(this);
    }
}
