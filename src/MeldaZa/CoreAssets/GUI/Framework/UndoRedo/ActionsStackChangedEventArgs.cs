using System;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo
{
    /// <summary>
    /// Tells how the undo stack changed: an action added, removed (undone or discarded) or all cleared.
    /// </summary>
    public sealed class ActionsStackChangedEventArgs : EventArgs
    {
        public enum ActionType
        {
            Add,
            Remove,
            Clear
        }

        public ActionsStackChangedEventArgs(ActionType type, IEditingAction action, bool discard = false)
        {
            Type = type;
            Action = action;
            Discard = discard;
        }

        public ActionType Type { get; }

        public IEditingAction Action { get; }

        /// <summary>
        /// True when the removed action was dropped without being undone.
        /// </summary>
        public bool Discard { get; }
    }
}
