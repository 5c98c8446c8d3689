namespace MeldaZa.Products.Mats
{
    /// <summary>
    /// The WPF application of the command-line program: it is never run, but it holds the
    /// resources that drawing the report images needs.
    /// </summary>
    public partial class ConsoleApp : System.Windows.Application
    {
    }
}
