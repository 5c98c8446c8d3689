namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// Finds the windows that dialogs are shown over.
    /// </summary>
    internal interface IWindowLocator
    {
        object FindMainWindow();

        System.Windows.Window GetActiveWindow();
    }
}
