using System;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo
{
    /// <summary>
    /// Runs a change as one composite memento action, so it is undone as one step.
    /// </summary>
    public static class UndoAction
    {
        public static void Run(this IUndoManager undoManager, Action action)
        {
            Run(undoManager, () =>
            {
                action();
                return true;
            });
        }

        /// <summary>
        /// Returns what the action returns.
        /// </summary>
        public static bool Run(this IUndoManager undoManager, Func<bool> action)
        {
            if (undoManager == null)
            {
                throw new ArgumentNullException(nameof(undoManager));
            }

            undoManager.BeginCompositeMementoAction();
            try
            {
                return action();
            }
            finally
            {
                undoManager.CompleteCompositeMementoAction();
            }
        }
    }
}
