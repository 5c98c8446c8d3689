// ReSharper disable once CheckNamespace
namespace MeldaZa.CoreAssets.GUI.Framework.Items
{
    using MeldaZa.CoreAssets.GUI.DesktopControls;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Input;

    /// <summary>
    /// Represents context menu item.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "DataBase", Justification = "It is not database")]
    public sealed class ContextMenuItem : ContextMenuItemBase, IContextMenuItemData
    {
        /// <summary>
        /// A plain field: setting Command raises no property change notification, unlike the
        /// notifying items in this namespace.
        /// </summary>
        private ICommand command;

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return this.command;
            }

            set
            {
                this.command = value;
            }
        }
    }
}
