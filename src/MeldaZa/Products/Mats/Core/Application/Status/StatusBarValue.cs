/*
 * A bindable status bar entry that holds display text, a position index and an alignment, or else
 * marks itself as a separator.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using System.Windows;

namespace MeldaZa.Products.Mats.Core.Application.Status
{
    public sealed class StatusBarValue : NotifyPropertyChangedObjectBase
    {
        private string value;
        private int index;

        /// <summary>
        /// This returns a new instance on every access, never a shared one.
        /// </summary>
        public static StatusBarValue Separator => new StatusBarValue
        {
            IsSeparator = true
        };

        /// <summary>
        /// Setting this raises no change notification, so it is meant to be set before the entry is
        /// shown.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; set; }

        public string Value
        {
            get => value;
            set
            {
                // Assigning an equal string raises no event, which avoids needless refreshes.
                if (this.value != value)
                {
                    this.value = value;
                    RaisePropertyChanged(nameof(Value));
                }
            }
        }

        /// <summary>
        /// The private setter means an entry can only become a separator through the Separator
        /// factory.
        /// </summary>
        public bool IsSeparator { get; private set; }

        public int Index
        {
            get => index;
            set
            {
                if (index != value)
                {
                    index = value;
                    RaisePropertyChanged(nameof(Index));
                }
            }
        }
    }
}
