using System.Threading;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions
{
    /// <summary>
    /// Gives every action a sequence number, increasing in the order the actions are created.
    /// </summary>
    public abstract class EditingActionBase : IEditingAction
    {
        private static long lastSequence;

        protected EditingActionBase()
        {
            Sequence = Interlocked.Increment(ref lastSequence);
        }

        public long Sequence { get; }

        public abstract void Redo();

        public abstract void Undo(UndoManagerFlags flags);
    }
}
