/*
 * A WPF user control whose code-behind declares three dependency properties that a host can set or
 * bind: a flag that is checked once during initialization, a Telerik DelegateCommand, and a second
 * flag. The XAML content is built in the constructor. In EndInit, after the base initialization,
 * the first flag decides whether the ExpanderButton element from the markup is enabled. The
 * code-behind never reads the command or the second flag.
 */
#nullable disable
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;


namespace MeldaZa.Products.Mats.Views.ProjectData
{
    public sealed partial class DataGridControlBar : UserControl
    {
        public DataGridControlBar()
        {
            this.InitializeComponent();
        }

        #region Properties
        #region IsExpanderActive
        public bool IsExpanderActive
        {
            get => (bool)this.GetValue(IsExpanderActiveProperty);
            set => this.SetValue(IsExpanderActiveProperty, value);
        }
        /// <summary>
        /// The default is false, so ExpanderButton keeps the state set in the markup unless the
        /// flag is true when initialization ends.
        /// </summary>
        public static readonly DependencyProperty IsExpanderActiveProperty = DependencyProperty
            .Register(nameof(IsExpanderActive), typeof(bool), typeof(DataGridControlBar), new PropertyMetadata(false));
        #endregion

        #region GenerateCombinationsCommand
        public DelegateCommand GenerateCombinationsCommand
        {
            get => (DelegateCommand)this.GetValue(GenerateCombinationsCommandProperty);
            set => this.SetValue(GenerateCombinationsCommandProperty, value);
        }
        public static readonly DependencyProperty GenerateCombinationsCommandProperty = DependencyProperty
            .Register(nameof(GenerateCombinationsCommand), typeof(DelegateCommand), typeof(DataGridControlBar), new PropertyMetadata(null));
        #endregion

        #region IsFormExpanded
        public bool IsFormExpanded
        {
            get => (bool)this.GetValue(IsFormExpandedProperty);
            set => this.SetValue(IsFormExpandedProperty, value);
        }
        /// <summary>
        /// The default is true, unlike IsExpanderActive, so the form counts as expanded until a
        /// host sets this to false.
        /// </summary>
        public static readonly DependencyProperty IsFormExpandedProperty = DependencyProperty
            .Register(nameof(IsFormExpanded), typeof(bool), typeof(DataGridControlBar), new PropertyMetadata(true));
        #endregion
        #endregion

        #region Overrides
        public override void EndInit()
        {
            base.EndInit();

            // EndInit runs once the element's attribute values have been applied, so a value set
            // in XAML is seen here. Later changes to the flag are not reflected on the button, and
            // a false value never disables it.
            if (this.IsExpanderActive)
                this.ExpanderButton.IsEnabled = true;
        }
        #endregion
    }
}
