using System;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo
{
    /// <summary>
    /// Disables an undo manager until disposed, then gives it back its former state.
    /// </summary>
    public sealed class DisabledUndoManagerScope : IDisposable
    {
        private readonly IUndoManager undoManager;
        private readonly bool wasEnabled;

        public DisabledUndoManagerScope(IUndoManager undoManager)
        {
            this.undoManager = undoManager ?? throw new ArgumentNullException(nameof(undoManager));
            wasEnabled = undoManager.IsEnabled;
            undoManager.IsEnabled = false;
        }

        public void Dispose() => undoManager.IsEnabled = wasEnabled;
    }
}
