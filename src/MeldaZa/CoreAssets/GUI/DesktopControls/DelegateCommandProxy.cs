/*
 * Holds one execute delegate and one CanExecute delegate, both taking the command parameter. The
 * parameterless overloads wrap their delegates into that form, so every call goes through the same
 * pair. Each SetCommand raises CanExecuteChanged and asks WPF's CommandManager to requery.
 */
using System;
using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// Runs the delegates it is given (at creation or later through SetCommand). Without an
    /// execute delegate it cannot execute; without a CanExecute delegate it always can.
    /// </summary>
    public sealed class DelegateCommandProxy : IDelegateCommandProxy
    {
        private Action<object> execute;
        private Func<object, bool> canExecute;

        public event EventHandler CanExecuteChanged;

        public void SetCommand(Action execute) => SetCommand(execute, null);

        /// <summary>
        /// A null delegate stays null instead of being wrapped, so a missing execute still means
        /// the command cannot run, and a missing canExecute still means it always can.
        /// </summary>
        public void SetCommand(Action execute, Func<bool> canExecute) =>
            SetCommand(execute == null ? null : _ => execute(), canExecute == null ? null : _ => canExecute());

        public void SetCommand(Action<object> execute) => SetCommand(execute, null);

        public void SetCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
            InvalidateCanExecute();
        }

        public bool CanExecute(object parameter) => execute != null && (canExecute == null || canExecute(parameter));

        public bool CanExecute() => CanExecute(null);

        public void Execute(object parameter)
        {
            // Checking first means an unset or disabled command does nothing here instead of
            // calling a null or refused delegate.
            if (CanExecute(parameter))
            {
                execute(parameter);
            }
        }

        public void Execute() => Execute(null);

        public void InvalidateCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
