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
