using System;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// A command created before its handlers are known; SetCommand gives them later. Until then
    /// it cannot execute.
    /// </summary>
    public interface IDelegateCommandProxy : IDelegateCommand
    {
        void SetCommand(Action execute);

        void SetCommand(Action execute, Func<bool> canExecute);

        void SetCommand(Action<object> execute);

        void SetCommand(Action<object> execute, Func<object, bool> canExecute);
    }
}
