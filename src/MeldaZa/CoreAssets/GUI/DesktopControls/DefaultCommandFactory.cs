/*
 * Each Create overload makes a new DelegateCommandProxy and passes its delegates to SetCommand
 * before returning it. CreateProxy returns a proxy with no delegates, which cannot execute until
 * SetCommand is called on it.
 */
using System;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// Creates <see cref="DelegateCommandProxy"/> commands.
    /// </summary>
    public sealed class DefaultCommandFactory : ICommandFactory
    {
        /// <summary>
        /// A null canExecute makes the command always executable, because DelegateCommandProxy
        /// treats a missing CanExecute delegate as true.
        /// </summary>
        public IDelegateCommand Create(Action execute) => Create(execute, null);

        public IDelegateCommand Create(Action execute, Func<bool> canExecute) => Proxy(p => p.SetCommand(execute, canExecute));

        public IDelegateCommand Create(Action<object> execute) => Create(execute, null);

        public IDelegateCommand Create(Action<object> execute, Func<object, bool> canExecute) => Proxy(p => p.SetCommand(execute, canExecute));

        public IDelegateCommandProxy CreateProxy() => new DelegateCommandProxy();

        private static IDelegateCommandProxy Proxy(Action<IDelegateCommandProxy> setUp)
        {
            var proxy = new DelegateCommandProxy();
            setUp(proxy);
            return proxy;
        }
    }
}
