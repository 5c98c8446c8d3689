/*
 * Holds one ribbon button's values, all fixed at construction: icon, text, a large-size flag, a
 * command with its parameter, and the enabled state.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Ribbon
{
    /// <summary>
    /// A button of the ribbon: icon, text and command.
    /// </summary>
    public class RibbonButton
    {
        public RibbonButton(ImageSource icon, string text, bool isLarge, ICommand command, object commandParameter, bool isEnabled)
        {
            Icon = icon;
            Text = text;
            IsLarge = isLarge;
            Command = command;
            CommandParameter = commandParameter;
            // IsEnabled is stored as given; nothing here ties it to the command's CanExecute.
            IsEnabled = isEnabled;
        }

        public ImageSource Icon { get; }

        public string Text { get; }

        public bool IsLarge { get; }

        public ICommand Command { get; }

        public object CommandParameter { get; }

        public bool IsEnabled { get; }
    }
}
