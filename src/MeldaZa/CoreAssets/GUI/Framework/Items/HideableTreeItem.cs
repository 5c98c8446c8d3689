// ReSharper disable once CheckNamespace
namespace MeldaZa.CoreAssets.GUI.Framework.Items
{
    using MeldaZa.CoreAssets.GUI.DesktopControls.Tree;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents a tree item with visibility flag.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Hideable")]
    public sealed class HideableTreeItem : TreeItem, INotifyPropertyChanged, IHideableTreeItemData
    {
        /// <summary>
        /// Both flags start false, so a new item is hidden and disabled until set.
        /// </summary>
        private bool isVisible;
        private bool isEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                // Setting the same value raises neither event; notifications mean a real change.
                if (this.isVisible != value)
                {
                    // Changing is raised before the field is written and Changed after it, so
                    // handlers of the first see the old value and handlers of the second see the
                    // new one.
                    this.RaisePropertyChanging(nameof(this.IsVisible));
                    this.isVisible = value;
                    this.RaisePropertyChanged(nameof(this.IsVisible));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                if (this.isEnabled != value)
                {
                    // Same order as IsVisible: Changing with the old value, Changed with the new.
                    this.RaisePropertyChanging(nameof(this.IsEnabled));
                    this.isEnabled = value;
                    this.RaisePropertyChanged(nameof(this.IsEnabled));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HideableTreeItem"/> class.
        /// </summary>
        /// <param name="header">The header.</param>
        public HideableTreeItem(string header)
            : base(header)
        {
        }
    }
}
