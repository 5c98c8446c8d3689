using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Menu
{
    /// <summary>
    /// An item of a menu: its text and command, or a separator.
    /// </summary>
    public class MenuItem
    {
        public string Text { get; set; }

        public ICommand Command { get; set; }

        public bool IsSeparator { get; set; }
    }
}
