/*
 * Views get their commands here: from a plain or parameter-taking execute delegate, with or
 * without a can-execute test, or as a proxy filled in later.
 */
using System;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// Creates the commands bound by the views.
    /// </summary>
    public interface ICommandFactory
    {
        IDelegateCommand Create(Action execute);

        IDelegateCommand Create(Action execute, Func<bool> canExecute);

        IDelegateCommand Create(Action<object> execute);

        IDelegateCommand Create(Action<object> execute, Func<object, bool> canExecute);

        IDelegateCommandProxy CreateProxy();
    }
}
