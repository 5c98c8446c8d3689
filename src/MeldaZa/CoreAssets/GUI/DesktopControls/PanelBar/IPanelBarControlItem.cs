/*
 * Describes a panel bar entry with a header, a command and its parameter, child entries that form
 * a tree, and expanded and selected states.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.PanelBar
{
    public interface IPanelBarControlItem
    {
        string Header { get; set; }

        ICommand Command { get; set; }

        object CommandParameter { get; set; }

        ICollection<IPanelBarControlItem> Items { get; }

        bool IsExpanded { get; set; }

        bool IsSelected { get; set; }
    }
}
