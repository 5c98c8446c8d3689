using System.ComponentModel;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow
{
    /// <summary>
    /// Interaction logic for SolverProcessingWindowView.xaml
    /// </summary>
    public sealed partial class SolverProcessingWindowView : BaseWindow, ISolverProcessingWindowView
    {
        public SolverProcessingWindowView()
        {
            InitializeComponent();
            Setup();
        }

        /// <summary>
        /// The window's own close button (the red X) runs the view model's HandleCloseButtonCommand,
        /// which cancels an unfinished solve; the base window then hides instead of closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            (DataContext as SolverProcessingWindowViewModel)?.HandleCloseButtonCommand.Execute(null);
            base.OnClosing(e);
        }

        /// <summary>
        /// Escape and minimize are disabled so the dialog can close only through its commands,
        /// which cancel an unfinished solve.
        /// </summary>
        private void Setup()
        {
            CanMaximize = false;
            CanMinimize = false;
            CloseWithEscape = false;
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            ResizeMode = System.Windows.ResizeMode.NoResize;
        }
    }
}
