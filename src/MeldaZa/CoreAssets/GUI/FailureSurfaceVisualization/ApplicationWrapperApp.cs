using System.Windows;

namespace MeldaZa.CoreAssets.GUI.FailureSurfaceVisualization
{
    /// <summary>
    /// The WPF application that <see cref="Framework.ApplicationWrapper"/> runs on its own thread
    /// when no application exists yet.
    /// </summary>
    public class ApplicationWrapperApp : Application
    {
    }
}
