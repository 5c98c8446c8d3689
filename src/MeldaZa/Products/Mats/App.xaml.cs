using System.Linq;
using System.Windows;
using MeldaZa.Products.Mats.Core.Application;

namespace MeldaZa.Products.Mats
{
    /// <summary>
    /// The WPF application of the windowed program; its resources hold the styles the windows
    /// look up by name.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Starts the program: licence, registrations, main window and the project file given on
        /// the command line, if any.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            GuiStartupHandler.ConfigureLogging();
            new GuiStartupHandler().StartApplication(e.Args.FirstOrDefault());
        }
    }
}
