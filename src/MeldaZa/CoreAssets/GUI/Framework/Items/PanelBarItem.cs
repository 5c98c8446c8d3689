// ReSharper disable once CheckNamespace
namespace MeldaZa.CoreAssets.GUI.Framework.Items
{
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.DesktopControls.PanelBar;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Input;

    /// <summary>
    /// Represents panel bar item.
    /// </summary>
    public sealed class PanelBarItem : NotifyPropertyChangedObjectBase, IPanelBarControlItem
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so Items is never null and raises no
        /// property change. Callers add and remove through the ICollection, and the observable
        /// collection reports those changes.
        /// </summary>
        private readonly ObservableCollection<IPanelBarControlItem> items;
        private string header;
        private ICommand command;
        private object commandParameter;
        private bool isSelected;
        private bool isExpanded;

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelBarItem"/> class.
        /// </summary>
        public PanelBarItem()
        {
            this.items = new ObservableCollection<IPanelBarControlItem>();
        }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        public string Header
        {
            get { return this.header; }

            set
            {
                // Strings compare by value here, so assigning an equal string raises no events.
                if (this.header != value)
                {
                    // Changing is raised before the field is written and Changed after it, the
                    // same order as every setter in this class.
                    this.RaisePropertyChanging(nameof(this.Header));
                    this.header = value;
                    this.RaisePropertyChanged(nameof(this.Header));
                }
            }
        }

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>
        /// The command.
        /// </value>
        public ICommand Command
        {
            get
            {
                return this.command;
            }

            set
            {
                // Commands compare by reference, so only a different instance raises the events.
                if (this.command != value)
                {
                    this.RaisePropertyChanging(nameof(this.Command));
                    this.command = value;
                    this.RaisePropertyChanged(nameof(this.Command));
                }
            }
        }

        /// <summary>
        /// Gets or sets the command parameter.
        /// </summary>
        /// <value>
        /// The command parameter.
        /// </value>
        public object CommandParameter
        {
            get
            {
                return this.commandParameter;
            }

            set
            {
                // Object comparison is by reference. Two separately boxed equal values, such as 5
                // and 5, count as different and raise both events.
                if (this.commandParameter != value)
                {
                    this.RaisePropertyChanging(nameof(this.CommandParameter));
                    this.commandParameter = value;
                    this.RaisePropertyChanged(nameof(this.CommandParameter));
                }
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public ICollection<IPanelBarControlItem> Items
        {
            get { return this.items; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                // isExpanded and isSelected start false; the events fire only on a real change.
                if (this.isExpanded != value)
                {
                    this.RaisePropertyChanging(nameof(this.IsExpanded));
                    this.isExpanded = value;
                    this.RaisePropertyChanged(nameof(this.IsExpanded));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                if (this.isSelected != value)
                {
                    this.RaisePropertyChanging(nameof(this.IsSelected));
                    this.isSelected = value;
                    this.RaisePropertyChanged(nameof(this.IsSelected));
                }
            }
        }
    }
}
