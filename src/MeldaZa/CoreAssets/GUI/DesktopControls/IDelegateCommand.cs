using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// A command run by delegates whose CanExecute state can be re-queried on demand.
    /// </summary>
    public interface IDelegateCommand : ICommand
    {
        void Execute();

        bool CanExecute();

        void InvalidateCanExecute();
    }
}
