// ReSharper disable once CheckNamespace
namespace MeldaZa.CoreAssets.GUI.Framework.Items
{
    using MeldaZa.CoreAssets.GUI.DesktopControls;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represent invalidatable context menu item.
    /// Items that can be reattached to tree view item invalidated
    /// because of tree view item refesh.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "DataBase", Justification = "It is not database")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Invalidatable")]
    public sealed class InvalidatableContextMenuItem : ContextMenuItemBase, IInvalidatableContextMenuItemData
    {
        /// <summary>
        /// Typed as IDelegateCommand rather than ICommand. It is a plain field, so setting it
        /// raises no property change notification.
        /// </summary>
        private IDelegateCommand command;

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        public IDelegateCommand Command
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
