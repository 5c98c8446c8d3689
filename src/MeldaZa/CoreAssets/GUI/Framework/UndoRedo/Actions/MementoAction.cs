/*
 * Undoes a change by handing a saved memento back to its owner. When the undo allows redo, it
 * first saves the state being replaced so that Redo can return to it.
 */
using System;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions
{
    /// <summary>
    /// Restores the owner's state saved before a change; the state replaced by the undo is kept for redo.
    /// </summary>
    public sealed class MementoAction : EditingActionBase
    {
        private readonly IMementoOwner owner;
        private readonly IMemento memento;
        private IMemento redoMemento;

        public MementoAction(IMementoOwner owner, IMemento memento)
        {
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
            this.memento = memento;
        }

        public override void Undo(UndoManagerFlags flags)
        {
            if ((flags & UndoManagerFlags.EnableRedo) != 0)
            {
                // Only with EnableRedo is the current state captured; without it redoMemento stays
                // null and Redo does nothing.
                redoMemento = owner.SaveState();
            }

            owner.RestoreState(memento, flags);
        }

        public override void Redo()
        {
            if (redoMemento != null)
            {
                owner.RestoreState(redoMemento, UndoManagerFlags.ExecutingRedoAction);
            }
        }
    }
}
