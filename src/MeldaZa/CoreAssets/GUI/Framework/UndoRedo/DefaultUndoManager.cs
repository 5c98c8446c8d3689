/*
 * Keeps the undo and redo stacks as linked lists whose head is the latest action, and groups edits
 * into composite steps. BeginCompositeMementoAction opens a composite holding the owner's saved
 * state, PushAction adds to it while it is open, and the matching CompleteCompositeMementoAction
 * pushes it as one undo step. Undo and Redo move actions between the two stacks and run them under
 * an executing flag. That flag makes PushAction and CanPushMementoActions refuse new records, so
 * restoring state doesn't record itself. Each Begin needs one Complete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo
{
    /// <summary>
    /// The undo manager of the application. A composite memento action saves the owner's state
    /// when the outermost one begins and becomes one undo step when it completes; actions pushed
    /// meanwhile join it. While an action is undone or redone nothing new is recorded.
    /// </summary>
    public sealed class DefaultUndoManager : IUndoManager
    {
        private readonly LinkedList<IEditingAction> undoActions = new LinkedList<IEditingAction>();
        private readonly LinkedList<IEditingAction> redoActions = new LinkedList<IEditingAction>();
        /// <summary>
        /// Non-null only between the outermost Begin and its Complete; nested Begins reuse it.
        /// </summary>
        private CompositeAction openComposite;
        private bool isEnabled = true;
        /// <summary>
        /// Set only by Execute, while an action undoes or redoes.
        /// </summary>
        private bool isExecuting;
        private int transactionDepth;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ActionsStackChangedEventArgs> UndoStackChanged;

        public event EventHandler CompositeActionCompleted;

        public IMementoOwner Owner { get; set; }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Requires depth zero, so MementoUndoableBase pushes nothing inside a composite; the
        /// composite's own saved state already covers those changes.
        /// </summary>
        public bool CanPushMementoActions => IsEnabled && !isExecuting && Owner != null && transactionDepth == 0;

        public bool CanUndo => undoActions.Count > 0;

        public bool CanRedo => redoActions.Count > 0;

        public int TransactionDepth => transactionDepth;

        public IReadOnlyCollection<IEditingAction> UndoActions => undoActions;

        public IReadOnlyCollection<IEditingAction> RedoActions => redoActions;

        public void PushAction(IEditingAction action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            // Ignored while an action executes; a disabled manager still adds actions to an open
            // composite.
            if (isExecuting || !IsEnabled && openComposite == null)
            {
                return;
            }

            if (openComposite != null)
            {
                openComposite.Children.Add(action);
                return;
            }

            AddUndoAction(action);
        }

        public void BeginCompositeMementoAction()
        {
            // Only the outermost Begin creates the composite, so Begin, Begin, Complete, Complete
            // takes the depth 1, 2, 1, 0 and pushes one step at the last Complete. Without an
            // owner, or while executing, no state is saved and the composite holds only its
            // children.
            if (transactionDepth++ == 0)
            {
                openComposite = new CompositeAction(Owner, Owner != null && !isExecuting ? Owner.SaveState() : null);
                RaisePropertyChanged(nameof(TransactionDepth));
            }
        }

        public void CompleteCompositeMementoAction()
        {
            // An unmatched Complete is ignored, so the depth never goes below zero.
            if (transactionDepth == 0)
            {
                return;
            }

            if (--transactionDepth == 0)
            {
                var composite = openComposite;
                openComposite = null;
                // A composite dropped by Undo or DiscardLastCompositeUndoAction is thrown away,
                // yet CompositeActionCompleted is still raised.
                if (composite != null && !composite.IsDropped)
                {
                    AddUndoAction(composite);
                }

                RaisePropertyChanged(nameof(TransactionDepth));
                CompositeActionCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        public void DiscardLastCompositeUndoAction()
        {
            // With a composite open, this only marks it dropped; the depth is unchanged and the
            // Complete calls must still follow.
            if (openComposite != null)
            {
                openComposite.IsDropped = true;
                return;
            }

            if (undoActions.Count > 0)
            {
                // Removes the latest undo action without running it and leaves the redo stack as
                // it is.
                var action = undoActions.First.Value;
                undoActions.RemoveFirst();
                UndoStackChanged?.Invoke(this, new ActionsStackChangedEventArgs(ActionsStackChangedEventArgs.ActionType.Remove, action, true));
                RaiseStacksChanged();
            }
        }

        public void Undo(bool enableRedo) => Undo(enableRedo ? UndoManagerFlags.EnableRedo : UndoManagerFlags.None);

        public void Undo(UndoManagerFlags flags = UndoManagerFlags.Default)
        {
            if (openComposite != null)
            {
                // Undo inside an open composite goes back to the state it began with; the
                // composite leaves no step.
                openComposite.IsDropped = true;
                // EnableRedo is masked off because the dropped composite never reaches the redo
                // stack.
                Execute(() => openComposite.Undo(flags & ~UndoManagerFlags.EnableRedo));
                return;
            }

            if (undoActions.Count == 0)
            {
                return;
            }

            var action = undoActions.First.Value;
            undoActions.RemoveFirst();
            Execute(() => action.Undo(flags));
            // Without EnableRedo the undone action is kept nowhere and can't be redone.
            if ((flags & UndoManagerFlags.EnableRedo) != 0)
            {
                redoActions.AddFirst(action);
            }

            UndoStackChanged?.Invoke(this, new ActionsStackChangedEventArgs(ActionsStackChangedEventArgs.ActionType.Remove, action));
            RaiseStacksChanged();
        }

        public void Redo()
        {
            if (redoActions.Count == 0)
            {
                return;
            }

            var action = redoActions.First.Value;
            redoActions.RemoveFirst();
            // The action goes back onto the undo stack directly, not through AddUndoAction, so the
            // remaining redo actions survive: after undoing C and then B, redoing B leaves C
            // redoable.
            Execute(action.Redo);
            undoActions.AddFirst(action);
            UndoStackChanged?.Invoke(this, new ActionsStackChangedEventArgs(ActionsStackChangedEventArgs.ActionType.Add, action));
            RaiseStacksChanged();
        }

        public void Clear()
        {
            undoActions.Clear();
            redoActions.Clear();
            UndoStackChanged?.Invoke(this, new ActionsStackChangedEventArgs(ActionsStackChangedEventArgs.ActionType.Clear, null));
            RaiseStacksChanged();
        }

        public IDisposable Disable() => new DisabledUndoManagerScope(this);

        private void AddUndoAction(IEditingAction action)
        {
            undoActions.AddFirst(action);
            // A new action makes the redo history invalid, so it is cleared.
            redoActions.Clear();
            UndoStackChanged?.Invoke(this, new ActionsStackChangedEventArgs(ActionsStackChangedEventArgs.ActionType.Add, action));
            RaiseStacksChanged();
        }

        private void Execute(Action action)
        {
            // The flag is reset in finally, so an exception from the action doesn't leave
            // recording blocked.
            isExecuting = true;
            try
            {
                action();
            }
            finally
            {
                isExecuting = false;
            }
        }

        private void RaiseStacksChanged()
        {
            RaisePropertyChanged(nameof(CanUndo));
            RaisePropertyChanged(nameof(CanRedo));
        }

        private void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// One undo step: the owner's state saved at its beginning and the actions pushed while it was open.
        /// </summary>
        private sealed class CompositeAction : EditingActionBase
        {
            private readonly MementoAction memento;

            public CompositeAction(IMementoOwner owner, IMemento state)
            {
                memento = owner != null && state != null ? new MementoAction(owner, state) : null;
            }

            public List<IEditingAction> Children { get; } = new List<IEditingAction>();

            public bool IsDropped { get; set; }

            /// <summary>
            /// Children are undone newest first, then the state saved at the beginning is restored
            /// last, so the owner ends at that state whatever the children did.
            /// </summary>
            public override void Undo(UndoManagerFlags flags)
            {
                for (int i = Children.Count - 1; i >= 0; i--)
                {
                    Children[i].Undo(flags);
                }

                memento?.Undo(flags);
            }

            public override void Redo()
            {
                // Restores the state the memento saw at undo time, after the children were undone,
                // then replays the children oldest first.
                memento?.Redo();
                foreach (var child in Children)
                {
                    child.Redo();
                }
            }
        }
    }
}
